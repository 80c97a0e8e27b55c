/*
 * Slides a side menu in or out when the mouse or a touch flicks horizontally. On press, Update
 * records the start point and arms a flick only if the press begins within 40 pixels of the chosen
 * screen edge or the menu is already shown. A delayed FlickOff call disarms the flick after
 * flickTime seconds. On a release inside that window, the horizontal direction sets the animator's
 * isCenter flag and isShowMenu together.
 */
using UnityEngine;

[System.Obsolete]
public class TouchScript : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    private Vector3 touchStartPoint;
    private Vector3 touchEndPoint;
    private bool isFlick = false;
    private bool isShowMenu = false;
    /// <summary>
    /// Seconds a flick stays armed after the press; a release after this is ignored.
    /// </summary>
    private float flickTime = 0.3f;

    private FlickPosition flickPosition = FlickPosition.Left;

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // GameObject.Find returns only active objects, so flicks are accepted only while no
            // active object named MenuButton exists.
            if (!isFlickEnable())
            {
                return;
            }

            touchStartPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            if (isFlickField() || isShowMenu == true)
            {
                isFlick = true;
                CancelInvoke("FlickOff");
                Invoke("FlickOff", flickTime);
            }
        }

        if (Input.GetKeyUp(KeyCode.Mouse0) && isFlick == true)
        {
            if (animator == null)
            {
                GameObject cameraContainer = GameObject.Find("Container");
                animator = cameraContainer.GetComponent<Animator>();
            }

            touchEndPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

            float difX = touchEndPoint.x - touchStartPoint.x;
            float difY = touchEndPoint.y - touchStartPoint.y;

            // Only mostly horizontal drags count. Example with Left: pressing at x=30 and
            // releasing at x=200 after moving 50 up gives |difX|=170 > |difY|=50, so the menu
            // shows. A zero-length drag changes nothing.
            if (Mathf.Abs(difY) < Mathf.Abs(difX))
            {
                if (flickPosition == FlickPosition.Left)
                {
                    if (0 < difX)
                    {
                        isShowMenu = true;
                        animator.SetBool("isCenter", true);
                    }
                    if (0 > difX)
                    {
                        isShowMenu = false;
                        animator.SetBool("isCenter", false);
                    }
                }
                else if (flickPosition == FlickPosition.Right)
                {
                    // Right mirrors Left: a leftward flick shows the menu and a rightward flick
                    // hides it.
                    if (0 < difX)
                    {
                        isShowMenu = false;
                        animator.SetBool("isCenter", false);
                    }
                    if (0 > difX)
                    {
                        isShowMenu = true;
                        animator.SetBool("isCenter", true);
                    }
                }
            }
        }
    }

    private void FlickOff()
    {
        isFlick = false;
    }

    private bool isFlickField()
    {
        float flickField = 40f;

        if (flickPosition == FlickPosition.Left)
        {
            if (touchStartPoint.x <= flickField)
            {
                return true;
            }
        }
        else
        {
            if (touchStartPoint.x >= (Screen.width - flickField))
            {
                return true;
            }
        }
        return false;
    }

    private bool isFlickEnable()
    {
        GameObject menuButtonObj = GameObject.Find("MenuButton");
        if (menuButtonObj == null)
        {
            return true;
        }
        return false;
    }

    public void setFlickPosition(FlickPosition pos)
    {
        flickPosition = pos;
    }
}
