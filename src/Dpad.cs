/*
 * On-screen drag pad. A press moves the pad to the press point, raised 160 units. Holding longer
 * than MAX_TIME_CLICK shows the pad, raises the static noFireTongue flag, and slides the knob
 * horizontally by the drag. Release hides the pad and recentres the knob at x 8.
 */
using UnityEngine;

public class Dpad : MonoBehaviour
{
    private const float MAX_TIME_CLICK = 0.15f;
    public tk2dSprite dPad;
    public tk2dSprite dPadBg;
    private Vector3 mBeginPosition;
    private Vector3 mCurrenPosition;
    private float mClickTime;
    public static bool noFireTongue;
    private float mNewPosX;

    public Dpad()
    {
    }

    // Use this for initialization
    void Start()
    {
        setVisible(false);
        mClickTime = 0;
        noFireTongue = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Press is checked before hold, so the press frame adds no hold time. Both positions pass
        // the mouse position through Camera.main.WorldToScreenPoint at z -100.
        if (Input.GetMouseButtonDown(0))
        {
            mBeginPosition = Camera.main.WorldToScreenPoint(new Vector3(Input.mousePosition.x,
                Input.mousePosition.y, -100));
            transform.localPosition = new Vector3(mBeginPosition.x, mBeginPosition.y + 160, mBeginPosition.z);
            dPad.transform.localPosition = new Vector3(8.0f, dPad.transform.localPosition.y,
                dPad.transform.localPosition.z);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            mClickTime = 0;
            setVisible(false);
            dPad.transform.localPosition = new Vector3(8.0f, dPad.transform.localPosition.y,
                dPad.transform.localPosition.z);
        }
        else if (Input.GetMouseButton(0))
        {
            // Reset every held frame, so a tap shorter than 0.15 s never leaves the flag set.
            noFireTongue = false;
            mClickTime += Time.deltaTime;
            if (mClickTime > MAX_TIME_CLICK)
            {
                noFireTongue = true;
                setVisible(true);
                mCurrenPosition = Camera.main.WorldToScreenPoint(new Vector3(Input.mousePosition.x,
                    Input.mousePosition.y, -100));

                // The begin position is reset after each move, so the offset is the drag since the
                // last frame. Example: knob at 90 dragged +20 gives 110, clamped to 98. The lower
                // bound is -82.
                mNewPosX = dPad.transform.localPosition.x + getOffsetX();
                if (mNewPosX >= 98)
                {
                    mNewPosX = 98;
                }
                else if (mNewPosX < -82)
                {
                    mNewPosX = -82;
                }

                dPad.transform.localPosition = new Vector3(mNewPosX,
                    dPad.transform.localPosition.y, dPad.transform.localPosition.z);

                mBeginPosition = mCurrenPosition;
            }
        }
    }


    private float getOffsetX()
    {
        return (mCurrenPosition.x) - (mBeginPosition.x);
    }

    private void setVisible(bool status)
    {
        dPad.renderer.enabled = status;
        dPadBg.renderer.enabled = status;
    }

    /// <summary>
    /// Starting a game also sets Time.timeScale back to 1.
    /// </summary>
    void OnStartGame()
    {
        Time.timeScale = 1;
        setVisible(false);
        mClickTime = 0;
        noFireTongue = false;
    }
}
