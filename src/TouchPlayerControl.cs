/*
 * Turns swipes of the first touch into lane changes, jumps and slides for a runner object. Update
 * keeps the dominant axis of each frame's touch movement as a unit vector in direction, then acts
 * on it once the touch ends. Every swipe sets an animator flag. Sideways swipes also call
 * SwitchLine, which tracks the lane in _currentLine and shifts the transform by _offsetX. An
 * upward swipe also pushes the Rigidbody up.
 */
using UnityEngine;

/// <summary>
/// Легкая модификация PlayerControl для мобильной версии.
/// </summary>
public class TouchPlayerControl : MonoBehaviour
{
    private enum Line
    {
        left,
        mid,
        right
    }

    /// <summary>
    /// Starts at mid, and SwitchLine moves relative to the current x, so the object must begin on
    /// the middle lane. Example at the default _offsetX of 3: mid at x 0, a left swipe gives x -3
    /// and left, and a second left swipe changes nothing.
    /// </summary>
    private Line _currentLine;
    public float _offsetX = 3f;
    private Vector2 startPos;
    private Vector2 direction;
    private Animator _anim;

    void Start()
    {
        _currentLine = Line.mid;
        _anim = GetComponent<Animator>();
        _anim.applyRootMotion = false;
        _anim.SetBool("Run", true);
    }

    void Update()
    {
        if (Input.touchCount > 0) {
            var touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                // deltaPosition is the movement since the previous frame, so every Moved frame
                // overwrites direction and the last move before release wins. A delta of (5, -2)
                // gives (1, 0), and equal axes leave direction as it was.
                case TouchPhase.Moved:
                    //https://forum.unity3d.com/threads/detemine-swipe-direction.361479/
                    if (Mathf.Abs(touch.deltaPosition.x) > Mathf.Abs(touch.deltaPosition.y)) {
                        if (touch.deltaPosition.x > 0)
                            direction.x = 1;
                        else
                            direction.x = -1;
                        direction.y = 0;
                    }
                    else if (Mathf.Abs(touch.deltaPosition.x) < Mathf.Abs(touch.deltaPosition.y)) {
                        if (touch.deltaPosition.y > 0)
                            direction.y = 1;
                        else
                            direction.y = -1;
                        direction.x = 0;
                    }
                    break;
                case TouchPhase.Ended:

                    // Only exact unit vectors match, so a touch with no Moved frame keeps
                    // direction at zero and does nothing.
                    if (direction == -Vector2.right) {
                        
                        SwitchLine(-1);
                        _anim.SetBool("JumpLeft", true);
                    }

                    if (direction == Vector2.right) {
                        
                        SwitchLine(1);
                        _anim.SetBool("JumpRight", true);
                    }

                    if (direction == Vector2.up) {

                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 2000);
                        _anim.SetBool("Jump", true);
                    }

                    if (direction == -Vector2.up) {
                        _anim.SetBool("Down", true);
                    }
                    // A swipe acts once; a later plain tap has no direction.
                    direction = Vector2.zero;
                    break;
            }

        }
    }

    /// <summary>
    /// A negative value steps one lane left and a positive one steps one lane right. Zero, or a
    /// step past an outer lane, leaves both position and lane unchanged.
    /// </summary>
    void SwitchLine(int __direction)
    {
        if (__direction < 0) {
            if (_currentLine == Line.left) {
                // Во время проверки в Update()
            }
            if (_currentLine == Line.mid) {
                transform.position = new Vector3(transform.position.x - _offsetX, transform.position.y, transform.position.z);
                _currentLine = Line.left;
                return;
            }
            else if (_currentLine == Line.right) {
                transform.position = new Vector3(transform.position.x - _offsetX, transform.position.y, transform.position.z);
                _currentLine = Line.mid;
                return;
            }
        }

        else if (__direction > 0) {
            if (_currentLine == Line.left) {
                transform.position = new Vector3(transform.position.x + _offsetX, transform.position.y, transform.position.z);
                _currentLine = Line.mid;
                return;
            }
            else if (_currentLine == Line.mid) {
                transform.position = new Vector3(transform.position.x + _offsetX, transform.position.y, transform.position.z);
                _currentLine = Line.right;
                return;
            }
            else if (_currentLine == Line.right) {
                // Во время проверки в Update()
            }
        }
        // Reached only when no lane change happened; Update clears the direction after every swipe.
        direction = Vector2.zero;
    }
}
