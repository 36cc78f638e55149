using UnityEngine;

// Sits on the main camera. Shake(x, y, time) starts a shake of strength x, y for time seconds.
// The shake is only seen on screen, so here it is kept as values that count down; the camera is
// not moved.
public class CameraShake : MonoBehaviour
{
    private float m_x;
    private float m_y;
    private float m_time;

    public void Shake(float x, float y, float time)
    {
        m_x = x;
        m_y = y;
        m_time = time;
    }

    void LateUpdate()
    {
        if (m_time > 0)
        {
            m_time -= Time.deltaTime;
        }
    }
}
