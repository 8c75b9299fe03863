/*
 * Moves this object's local position every frame in LateUpdate, bouncing it inside moveRect and
 * away from each rect in limitRects, with the X and Y speeds redrawn from speedRange at every
 * bounce. Play draws speeds and starts motion. The timed Pause stops it until a set time.
 * PauseSpeed drops the overall speed scale to zero and ramps it back to one. Each frame,
 * RulerDirection first checks the predicted next position and flips the direction flags, then
 * SetChangePosition applies the step.
 */
using UnityEngine;

public class RandomMoveAnimation : MonoBehaviour {
	//随机移动范围
	public Rect moveRect;
	//限定移动范围
	public Rect[] limitRects;
	//速度范围的
	public Vector2 speedRange;
	bool isPlay;
	bool isPause;
	float pauseTime;
	float pauseSpeedSpeedTime;
	bool isPauseSpeed;

	
	public bool isAudo =true;
	
	int directinoX=1;//小于0向左。大于0向右
	int directinoY=1;//小于0向上。大于0向下
	float speedX=30;
	float speedY=30;
	float overallSpeedScale=1;
	void Start () {
	
		if(isAudo ==true){

			Play();
		}
	}
	
	public void Play(){
	
		RandomSpeed();
		isPlay = true;
	
	}

	public void Pause(){
		isPlay = false;
	}
	//暂停时间
	public void Pause(float pauseTime=1){
	
		this.pauseTime = Time.time + pauseTime;
		isPause = true;
		isPlay = false;
	}
	//暂停速度渐变
	public void PauseSpeed(float pauseSpeedSpeedTime = 0.5f){
		
		// Stored as a rate per second: an argument of 0.5 gives 2, so the scale climbs from 0 to 1
		// in half a second.
		this.pauseSpeedSpeedTime = 1 /pauseSpeedSpeedTime;
		overallSpeedScale = 0;
		isPauseSpeed = true;
		
	}
	//开始
	public void ReStart(){
		isPlay = true;
	}
	void LateUpdate () {
		if(isPlay ){
			//计算是超出范围
			float x = overallSpeedScale * speedX  * Time.deltaTime * directinoX;
			float y = overallSpeedScale * speedY  * Time.deltaTime * directinoY;
			
			RulerDirection(x,y);

			
			// The step is recomputed after RulerDirection, so a flipped direction already moves
			// the object back this frame.
			SetChangePosition(overallSpeedScale * speedX  * Time.deltaTime * directinoX,overallSpeedScale * speedY * Time.deltaTime * directinoY);
		}else if(isPause && !isPlay &&Time.time > pauseTime){
		
			// Only the timed Pause sets isPause, so after the parameterless Pause only ReStart or
			// Play resumes motion.
			isPlay = true;
			isPause=false;		
		}
		
		// The ramp sits outside the isPlay check, so the scale keeps rising even while paused.
		if(isPauseSpeed){
		
			overallSpeedScale += Time.deltaTime*pauseSpeedSpeedTime;
			if(overallSpeedScale >=1){
			
				overallSpeedScale =1;
				isPauseSpeed =false;
			}
		
		}
	
	}
	//随机速度
	void RandomSpeed(){
			
		// Each axis draws its own speed, so diagonal paths vary in slope after each bounce.
		speedX = Random.Range(speedRange.x,speedRange.y);
		speedY = Random.Range(speedRange.x,speedRange.y);
	}
	/// <summary>
	/// 设置修改位置
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	void SetChangePosition(float x, float y){
			
		//修改坐标值
		Vector3 vector = transform.localPosition;
		vector.x += x;
		vector.y +=y ;
		transform.localPosition = vector;
		
	}
	/// <summary>
	/// 规定方向
	///  
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	void RulerDirection(float x,float y){

		
		//修改坐标值
		Vector3 vector = transform.localPosition;
		vector.x += x;
		vector.y +=y ;
		//判断是否移动出范围外
		RulerDirection(moveRect,vector);
		if(limitRects!=null){
			for (int i = 0; i < limitRects.Length; i++) {
				RulerDirectionLimit(limitRects[i],vector);
			}
		}


			
	}
	/// <summary>
	/// An axis flips only when it is heading past that edge, so an object outside the rect and
	/// already moving inward is left alone.
	/// </summary>
	void RulerDirection(Rect rect,Vector3 vector3){
		
		// Right and top limits compare against xMax and yMax (x+width and y+height), so they
		// match the rect's edges wherever it sits.
		if(directinoX == 1 && vector3.x > rect.xMax ){
			directinoX =-1;
			RandomSpeed();

		}else if(directinoX == -1 && vector3.x < rect.x){
			directinoX=1;
			RandomSpeed();
			
			
		}
		
		if(directinoY == 1 && vector3.y > rect.yMax  ){
			directinoY = -1;
			RandomSpeed();
			
		}else if(directinoY == -1 && vector3.y < rect.y   ){
			directinoY= 1;
			RandomSpeed();
			
			
		}
	}
	void RulerDirectionLimit(Rect rect,Vector3 vector3){
		
		// Rect.Contains with a Vector3 tests only x and y.
		if(directinoX == 1 && rect.Contains(vector3) ){
			directinoX =-1;
			RandomSpeed();
			
		}else if(directinoX == -1 && rect.Contains(vector3)){
			directinoX=1;
			RandomSpeed();
			
			
		}
		
		if(directinoY == 1  &&  rect.Contains(vector3)){
			directinoY = -1;
			RandomSpeed();
			
		}else if(directinoY == -1 &&  rect.Contains(vector3)){
			directinoY= 1;
			RandomSpeed();
			
			
		}
	}
}
