/*
 * Turns touch input into game actions. Before a start square is chosen, a tap picks a square;
 * afterwards, quick drags are read as swipes and each queues one move on GameScript.
 * GameScript.seed selects the mode for every touch on each frame.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour
{
    /// <summary>
    /// One start position and time serve every touch in Input.touches, so with several fingers the
    /// latest Began overwrites them.
    /// </summary>
    private Vector2 fingerStartPos = Vector2.zero;
    private float fingerStartTime = 0.0f;
    
    private bool isSwipe = false;
    /// <summary>
    /// A swipe needs more than 50 screen pixels of travel within 0.5 seconds of its start.
    /// </summary>
    private float minSwipeDist = 50.0f;
    private float maxSwipeTime = 0.5f;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (!gameObject.GetComponent<GameScript>().seed)
                {
                    switch (touch.phase)
                    {

                        case TouchPhase.Began:
                            isSwipe = true;
                            fingerStartTime = Time.time;
                            fingerStartPos = touch.position;
                            break;

                        case TouchPhase.Moved:

                            float gestureTime = Time.time - fingerStartTime;
                            float gestureDist = (touch.position - fingerStartPos).magnitude;

                            // Tested on each Moved phase, so a swipe fires as soon as the finger
                            // has gone far enough, without waiting for release. Example: a start
                            // at (100, 100) and a position of (180, 130) after 0.3 s give a
                            // distance of about 85.4, which is over 50, and |80| > |30|, so a
                            // right move is queued.
                            if (isSwipe && gestureDist > minSwipeDist && gestureTime < maxSwipeTime)
                            {
                                Vector2 direction = touch.position - fingerStartPos;
                                Vector2 swipeType = Vector2.zero;

                                // A diagonal with equal |x| and |y| counts as vertical. swipeType
                                // has only one nonzero part, so exactly one of the two blocks
                                // below queues a move.
                                if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                                {
                                    swipeType = Vector2.right * Mathf.Sign(direction.x);
                                }
                                else
                                {
                                    swipeType = Vector2.up * Mathf.Sign(direction.y);
                                }

                                if (swipeType.x != 0.0f)
                                {
                                    if (swipeType.x > 0.0f)
                                    {
                                        gameObject.GetComponent<GameScript>().queueMove(gameObject.GetComponent<GameScript>().right);
                                        // Moving the start point here lets a continued drag queue
                                        // another move once it covers a further 50 pixels within
                                        // 0.5 s.
                                        fingerStartPos = touch.position;
                                        fingerStartTime = Time.time;
                                    }

                                    else
                                    {
                                        gameObject.GetComponent<GameScript>().queueMove(gameObject.GetComponent<GameScript>().left);
                                        fingerStartPos = touch.position;
                                        fingerStartTime = Time.time;
                                    }

                                }

                                if (swipeType.y != 0.0f)
                                {
                                    if (swipeType.y > 0.0f)
                                    {
                                        gameObject.GetComponent<GameScript>().queueMove(gameObject.GetComponent<GameScript>().up);
                                        fingerStartPos = touch.position;
                                        fingerStartTime = Time.time;
                                    }

                                    else
                                    {
                                        gameObject.GetComponent<GameScript>().queueMove(gameObject.GetComponent<GameScript>().down);
                                        fingerStartPos = touch.position;
                                        fingerStartTime = Time.time;
                                    }

                                }
                            }
                            break;
                        case TouchPhase.Canceled:
                            isSwipe = false;
                            break;
                        case TouchPhase.Ended:
                            isSwipe = false;
                            break;
                    }
                }
                else
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            RaycastHit hit;
                            Ray ray = Camera.main.ScreenPointToRay(touch.position);

                            // Physics.Raycast hits only 3D colliders, so a square is picked only
                            // if it has one and is tagged Square.
                            if (Physics.Raycast(ray, out hit))
                            {
                                GameObject select = hit.transform.gameObject;
                                if (select.tag == "Square")
                                {
                                    select.GetComponent<boardObject>().startTile();
                                }

                            }
                            // Only fingerStartPos is zeroed here; a Began in swipe mode sets it
                            // again, along with the time and isSwipe.
                            fingerStartPos = Vector2.zero;
                            break;
                        case TouchPhase.Ended:
                            fingerStartPos = Vector2.zero;
                            break;
                        case TouchPhase.Canceled:
                            fingerStartPos = Vector2.zero;
                            break;
                    }
                }
            }
        }
    }
}
