/*
 * Turns the first child of tran about its parent's Y axis while the NGUI drag moves horizontally,
 * by -0.5° per pixel times speed, and suppresses the click for that touch.
 */
using UnityEngine;

public class PvpSpinWithMouse : MonoBehaviour {
    public Transform tran;
    public float speed = 1.0f;
    private Transform drag;
    // Use this for initialization
    void Start () {
        drag = tran.GetChild(0);
    }

    // Update is called once per frame
    void Update () {
    
    }

    void OnDrag(Vector2 delta)
    {
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
        if (drag)
        {
            drag.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * drag.localRotation;
        }
        else
        {
            // A missing child is looked up again, and that drag event turns nothing.
            drag = tran.GetChild(0);
        }
    }
}
