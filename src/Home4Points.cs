/*
 * Keeps four marker objects that bound the home scene and answers whether a camera pan may
 * continue. IsAllow projects the markers through the main camera and checks each one against the
 * screen centre, using the static Instance rather than the receiver, so Awake must have run first.
 * Gizmos draw green spheres on the markers in the editor.
 */
using UnityEngine;

public class Home4Points : MonoBehaviour
{
    public GameObject left;
    public GameObject right;
    public GameObject top;
    public GameObject bottom;

    //单例
    public static Home4Points Instance;
    void Awake()
    {
        Instance = this;
    }

    void Update2()
    {

    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(left.transform.position, 1.5f);
        Gizmos.DrawSphere(right.transform.position, 1.5f);
        Gizmos.DrawSphere(top.transform.position, 1.5f);
        Gizmos.DrawSphere(bottom.transform.position, 1.5f);
    }

    //传进相机以两个手指截点向量距离，返回的是是否可以继续移动场景
    public bool IsAllow(Vector3 dis)
    {
        Vector3 vLeft   = Camera.main.WorldToScreenPoint(Instance.left.transform.position);
        Vector3 vRight  = Camera.main.WorldToScreenPoint(Instance.right.transform.position);
        Vector3 vTop    = Camera.main.WorldToScreenPoint(Instance.top.transform.position);
        Vector3 vBottom = Camera.main.WorldToScreenPoint(Instance.bottom.transform.position);

        //这样写，Debug难一点，看着方便
        Vector3 vScreenCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // Each test refuses a pan only when its marker has already crossed the screen centre and
        // dis points the same way along that axis. Example: on a 1920-wide screen the centre is x
        // 960, so with the left marker at x 1000 and dis.x 5 the result is false.
        if(vLeft.x > vScreenCenter.x && dis.x > 0)
        {
            return false;
        }
        if (vTop.y < vScreenCenter.y && dis.y < 0)
        {
            return false;
        }
        if (vRight.x < vScreenCenter.x && dis.x < 0)
        {
            return false;
        }
        if (vBottom.y > vScreenCenter.y && dis.y > 0)
        {
            return false;
        }
        return true;
    }
}
