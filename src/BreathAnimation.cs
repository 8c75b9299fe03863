/*
 * Moves the object's local position up and down around the spot Start recorded, at speed units per
 * second, while audo was set at Start or Play was called.
 */
using UnityEngine;

public class BreathAnimation : MonoBehaviour {

	//是否开启
	public bool audo;
	//移动速度
    public float speed;
	//移动范围
	public float dis;
	//上下移动控制点
	private bool updown;
	//原来位置
	private Vector3 orispos;
	private Vector3 pos;

	//上下移动档位因子
	private int updownTag;

	void Start () 
	{
        updown = audo;
        updownTag = 1;
        orispos = gameObject.transform.localPosition;
        pos = orispos;

        
	}


    public void Play(float play_speed, float play_dis)
    {
        speed = play_speed;
        dis = play_dis;
        audo = true;
        // Start takes the current local position as the new center and makes the next step move
        // upward.
        Start();
    }

	void Update()
	{
		if (updown) {
			pos.y += updownTag * speed * Time.deltaTime;
			gameObject.transform.localPosition = pos;
			// Movement turns around once it passes the limit, so each peak can overshoot dis by
			// one frame's step.
			if (pos.y >= orispos.y + dis) {
				updownTag = -1;
			}
			if (pos.y <= orispos.y - dis) {
				updownTag = 1;
			}
		}
	}
}
