/*
 * Moves an object in random right-angle directions and wraps it to the opposite edge when it
 * leaves the screen. Start computes the wrap bounds once from the main camera and picks a first
 * direction. Update wraps the object and, after a random 1 to 5 seconds, picks a new direction,
 * which may be the same one.
 */
using UnityEngine;

public class TrailsScript : MonoBehaviour
{

    private float count, turn;
    public float speed;

    private Vector2 up, left, right, down;
    private Vector2[] directions = new Vector2[4];
    private float buffer = 1f;

    private float leftConstraint, rightConstraint, topConstraint, bottomConstraint;

    // Use this for initialization
    void Start()
    {
        // Bounds sit 1 unit beyond the visible edges, so the object is off screen before it wraps.
        leftConstraint = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x - buffer;
        rightConstraint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + buffer;
        bottomConstraint = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y - buffer;
        topConstraint = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y + buffer;

        up = new Vector2(0, 1);
        down = new Vector2(0, -1);
        left = new Vector2(-1, 0);
        right = new Vector2(1, 0);

        directions[0] = up;
        directions[1] = down;
        directions[2] = left;
        directions[3] = right;

        // The velocity is a unit vector, giving 1 world unit per second. The int overload of
        // Random.Range excludes 4, so the index is 0 to 3.
        gameObject.transform.GetComponent<Rigidbody2D>().velocity = directions[Random.Range(0, 4)];
        turn = Random.Range(1.0f, 5.0f);
    }

    // Update is called once per frame
    void Update()
    {

        if (transform.position.x > rightConstraint)
        {
            // The trail is cleared before the jump so that no line is drawn across the screen
            // between the two edges.
            GetComponent<TrailRenderer>().Clear();
            transform.position = new Vector3(leftConstraint, transform.position.y, 0);
        }

        if (transform.position.x < leftConstraint)
        {
            GetComponent<TrailRenderer>().Clear();
            transform.position = new Vector3(rightConstraint, transform.position.y, 0);
        }

        if (transform.position.y > topConstraint)
        {
            GetComponent<TrailRenderer>().Clear();
            transform.position = new Vector3(transform.position.x, bottomConstraint, 0);
        }

        if (transform.position.y < bottomConstraint)
        {
            GetComponent<TrailRenderer>().Clear();
            transform.position = new Vector3(transform.position.x, topConstraint, 0);
        }

        if (count > turn)
        {
            gameObject.transform.GetComponent<Rigidbody2D>().velocity = directions[Random.Range(0, 4)];
            count = 0;
            turn = Random.Range(1.0f, 5.0f);
        }

        else
        {
            count += Time.deltaTime;
        }
    }
}
