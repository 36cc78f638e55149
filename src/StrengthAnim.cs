using UnityEngine;

public class StrengthAnim : MonoBehaviour
{
    public float interval = 3.0f;
    private float timer = 0f;

    TweenScale tp;

	// Use this for initialization
    void Awake () {
        tp = this.GetComponent<TweenScale>();
    }
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        // Replays the TweenScale from the start every interval seconds. Subtracting rather than
        // zeroing keeps the timing from drifting.
        if(this.timer > this.interval)
        {
            timer -= this.interval;
            tp.ResetToBeginning();
            tp.PlayForward();
        }
	}
}
