/*
 * Scrolls the main camera up and down through the 3D level select. Each frame, DetectTouches turns
 * a one-finger vertical drag into a direction of -1, 0 or 1 and sets the drag speed. MoveCam then
 * moves the camera by speed times deltaTime in that direction, clamped to minY..maxY. _direction
 * carries over between frames, so the camera keeps moving until a stationary, ended or cancelled
 * touch sets it to 0. DetectMouse offers the same direction from the scroll wheel at its own
 * speed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelect3DCamera : MonoBehaviour
{
    public List<Text> textFields;
    public Text fieldCount;

    public float speedMouseScroll = 500f;
    public float speedMobileDrag = 25f;
    public float minY = -3.3f, maxY = 1.5f;

    private Camera _camera;
    /// <summary>
    /// An off-screen point that marks "no active touch" in _touchLast.
    /// </summary>
    private Vector2 _nullZone = new Vector2(-10, -10);
    private int _direction;
    private Vector2 _touchLast;
    private float _touchInitialTime;
    private float _scrollSpeed;
    public Text header;

    private void Awake()
    {
        _camera = Camera.main;
    }

    private void Update()
    {
        DetectTouches();
        MoveCam();       
    }

    private void DetectTouches()
    {
        _scrollSpeed = speedMobileDrag;
        // Only the first touch is read.
        int touchCount = Input.touchCount;
        if (touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                _touchLast = t.position;
                _touchInitialTime = 0f;
            }
            else if (t.phase == TouchPhase.Moved)
            {
                _touchInitialTime += Time.deltaTime;
                // A drag is acted on only after 0.2 seconds of moving or holding since the touch
                // began, and only while a touch is active.
                if (_touchInitialTime >= 0.2f && _touchLast != _nullZone)
                {
                    // The drag counts once it has moved a tenth of the screen height either way.
                    if (Mathf.Abs(t.position.y - _touchLast.y) / Screen.height > 0.1f)
                    {
                        // The rounded pixel delta is clamped to its sign, then flipped, so an
                        // upward drag lowers the camera. A finger that moves up 150 px on a 1000
                        // px screen gives 0.15 > 0.1, so 150 becomes 1 and then -1.
                        _direction = Mathf.Clamp(Mathf.RoundToInt(t.position.y - _touchLast.y), -1, 1);
                        // The reference point is moved so the next tenth of the screen is measured
                        // from here.
                        _touchLast = t.position;
                        _direction *= -1;
                    }

                }
            }
            else if (t.phase == TouchPhase.Stationary)
            {
                _touchInitialTime += Time.deltaTime;
                // Holding the finger still stops the scroll and moves the reference point to where
                // the finger is.
                _touchLast = t.position;
                _direction = 0;
            }
            else if ((t.phase == TouchPhase.Canceled) || (t.phase == TouchPhase.Ended))
            {
                _direction = 0;
                _touchLast = _nullZone;
            }
        }
    }

    private void DetectMouse()
    {
        // Wheel scrolling uses its own speed, which is much faster than the drag speed by default.
        _scrollSpeed = speedMouseScroll;
        if (Input.mouseScrollDelta.y > 0f)
        {
            _direction = 1;
        }
        else if (Input.mouseScrollDelta.y < 0f)
        {
            _direction = -1;
        }
        else
        {
            _direction = 0;
        }
    }

    /// <summary>
    /// Moves the camera _scrollSpeed units a second, clamped to minY..maxY.
    /// </summary>
    private void MoveCam()
    {
        Vector3 position = _camera.transform.position;
        if (_direction == 1)
        {
            position.y += _scrollSpeed * Time.deltaTime;
            position.y = Mathf.Clamp(position.y, minY, maxY);
            _camera.transform.position = position;
        }
        else if (_direction == -1)
        {
            position.y -= _scrollSpeed * Time.deltaTime;
            position.y = Mathf.Clamp(position.y, minY, maxY);
            _camera.transform.position = position;
        }
    }
}
