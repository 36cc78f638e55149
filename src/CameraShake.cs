using UnityEngine;

// Sits on the main camera. Shake(x, y, time) shakes the view for time seconds: each frame the
// camera turns off its resting angle by up to x degrees of yaw and y degrees of pitch, to
// alternate sides and less as the time runs out, and comes back to rest at the end. Only the
// rotation is shaken, so FollowCamera keeps placing the camera meanwhile.
public class CameraShake : MonoBehaviour
{
    private float m_x;
    private float m_y;
    private float m_time;
    private float m_left;
    private float m_side = 1;
    private Quaternion m_rest;

    public void Shake(float x, float y, float time)
    {
        if (m_left <= 0)
        {
            m_rest = transform.localRotation;
        }
        m_x = x;
        m_y = y;
        m_time = time;
        m_left = time;
    }

    void LateUpdate()
    {
        if (m_left <= 0)
        {
            return;
        }
        m_left -= Time.deltaTime;
        if (m_left <= 0)
        {
            transform.localRotation = m_rest;
            return;
        }
        float k = m_side * m_left / m_time;
        m_side = -m_side;
        transform.localRotation = m_rest * Quaternion.Euler(m_y * k, m_x * k, 0);
    }
}
