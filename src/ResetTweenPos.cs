using UnityEngine;

// On a floating battle label. After the label has been placed, resetPos makes its TweenPosition
// run from where it now stands to _offsetX, _offsetY further on (local units).
public class ResetTweenPos : MonoBehaviour
{
    public float _offsetX;
    public float _offsetY;

    public void resetPos()
    {
        TweenPosition tween = GetComponent<TweenPosition>();
        if (tween)
        {
            tween.from = transform.localPosition;
            tween.to = transform.localPosition + new Vector3(_offsetX, _offsetY, 0);
        }
    }
}
