using UnityEngine;

public class MoveTexture : MonoBehaviour {
    public float moveSpeed = 0.004f;
    private float width = 860;

	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update() {
        // The step is per frame, not scaled by Time.deltaTime, so speed follows the frame rate.
        transform.Translate(Vector3.left * moveSpeed);


        if(transform.localPosition.x <= -width)
        {
            // Overshoot is carried over: x = −860.004 restarts at 285.996.
            float overPosition = width + transform.localPosition.x ;
            transform.localPosition = new Vector3(286 + overPosition, 0, 0);
        }
        
    }
}
