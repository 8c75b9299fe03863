/*
 * Slides an NGUI scroll view horizontally by a given distance. MoveDis records the distance, the
 * clamp limits and a callback, and disables the UIScrollView. LateUpdate then moves the transform
 * and sets the panel's clipOffset to the opposite value, so the content slides under a fixed clip
 * window. When the distance is used up or a limit is hit, it re-enables the scroll view and calls
 * the callback. SetPosition jumps directly to an offset.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScrollViewHandler : MonoBehaviour {
	public bool isMove;
	public float speed=5000;
	Vector3 localPosition;
	float distance;
	UIScrollView scrollView;
	UIPanel panel;

	Vector2 clipOffset;
	Vector2 limitMoveDistance;
	UnityAction acion;

	float tempClipRange;
	public void MoveDis(float dis,Vector2 limitMoveDistance,UnityAction acion){
	

		
		this.limitMoveDistance = limitMoveDistance;
		this.acion =acion;
		distance = Mathf.Abs(dis);
		// The sign of dis sets the direction; the size of speed is kept.
		this.speed = dis>0? Mathf.Abs(speed) : -Mathf.Abs(speed);
		localPosition = transform.localPosition;
		scrollView = transform.GetComponent<UIScrollView>();
		panel = transform.GetComponent<UIPanel>();
		clipOffset = panel. clipOffset;
		// Snap target for the end: starting at x 100 with dis -300 gives -200.
		tempClipRange = transform.localPosition.x + dis;
		isMove = true;
		scrollView.enabled = false;
	}
	//设置偏移位置
	public void SetPosition(float x){
	
		scrollView = transform.GetComponent<UIScrollView>();
		panel = transform.GetComponent<UIPanel>();
		
		
		transform.localPosition = new Vector3(-x,0,0);
		panel.clipOffset =  new Vector2(x,0);
		scrollView. UpdatePosition();
	}
	void LateUpdate () {
		if(isMove){

			float temp = speed * Time.deltaTime;
		
			
			localPosition.x += temp;
			distance -= Mathf.Abs(temp);
			if(localPosition.x <= limitMoveDistance.x)
				localPosition.x = limitMoveDistance.x;
			
			if(localPosition.x >= limitMoveDistance.y) 
				localPosition.x = limitMoveDistance.y;
			
			if(distance<0){
			
				localPosition.x = tempClipRange;
			}
			// Negating the position keeps the clipping area fixed on screen while the content
			// moves.
			clipOffset.x = -localPosition.x;
			
			transform.localPosition = localPosition;
			panel. clipOffset = clipOffset;
			
			// The limit cases stop only when the move is heading into that limit.
			if(distance <= 0 ||(localPosition.x <= limitMoveDistance.x && temp <0)||(localPosition.x >= limitMoveDistance.y && temp >0)){
				scrollView.enabled = true;
				isMove = false;
				acion();
			}
		}
	}
}
