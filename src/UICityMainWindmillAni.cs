/*
 * Applies the same click-to-accelerate rule to an Animator's speed. Clicks add speedIncrement up
 * to speedMax and reset the timer. Update steps the speed back down every intervalDecreasing
 * seconds, never below 1.
 */
using UnityEngine;
public class UICityMainWindmillAni : MonoBehaviour
{

    public Animator windmill;
    private float timer = 0;

    public float speedMax = 8f;
    public float speedIncrement = 1.5f;
    public float intervalDecreasing = 0.5f;


    void OnClick()
    {
        timer = 0f;

        windmill.speed += speedIncrement;

        if (windmill.speed > speedMax)
        {
            windmill.speed = speedMax;
        }
    }
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > intervalDecreasing && windmill.speed > 1)
        {
            timer = 0;
            windmill.speed -= speedIncrement;

            if (windmill.speed < 1)
            {
                windmill.speed = 1;
            }
        }
    }
}
