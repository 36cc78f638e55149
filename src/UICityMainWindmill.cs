/*
 * Speeds up a particle windmill on click and lets it slow back down. Each click adds
 * speedIncrement to playbackSpeed, caps it at speedMax and restarts the timer. Update lowers the
 * speed by the same step every intervalDecreasing seconds.
 */
using UnityEngine;

public class UICityMainWindmill : MonoBehaviour {

    public ParticleSystem windmill;
    private float timer = 0;


    public float speedMax = 8f;
    public float speedIncrement = 1.5f;
    public float intervalDecreasing = 0.5f;


    void OnClick()
    {
        timer = 0f;
        windmill.playbackSpeed += speedIncrement;

        if (windmill.playbackSpeed > speedMax)
        {
            windmill.playbackSpeed = speedMax;
        }
    }
    void Update()
    {
        timer += Time.deltaTime;

        // E.g. from 8 with step 1.5: 6.5, 5, 3.5, 2, then 0.5 is raised to the floor of 1.
        if (timer > intervalDecreasing && windmill.playbackSpeed > 1)
        {
            timer = 0;
            windmill.playbackSpeed -= speedIncrement;

            if (windmill.playbackSpeed < 1)
            {
                windmill.playbackSpeed = 1;
            }
        }
    }
}
