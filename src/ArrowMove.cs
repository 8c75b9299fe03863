/*
 * Moves the object up and down each physics step: y changes by speed, and speed flips sign at the
 * Start height or at that height plus height.
 */
using UnityEngine;

public class ArrowMove : MonoBehaviour {
    public float speed;
    public float height;
    private float pos_y;
	// Use this for initialization
	void Start () {
        pos_y = transform.localPosition.y;
	}

	// Update is called once per frame
	void Update () {
        
    }

    void FixedUpdate()
    {
        transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + this.speed);
        if (transform.localPosition.y >= pos_y + height || transform.localPosition.y <= pos_y)
        {
            speed = -speed;
        }
    }
}
