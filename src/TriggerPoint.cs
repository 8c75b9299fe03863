/*
 * Holds inspector settings only: a range shape with a float used for Area and a 2D size for
 * Rectangle, plus a trigger type and the list of objects it targets.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerPoint : MonoBehaviour {

	public enum RangeType : int 
	{
		Area = 0,
		Rectangle,
	}

	public enum TriggerType : int 
	{
		RushPoint=0,
		OpenDoor,
		CloseDoor,
		ShowAirWall,
		HideAirWall,
	}
	
	[Header("Range Parameter")]
	public RangeType rangeType;
	public float rangeAreaVal=2f;
	public Vector2 rangeRectangleVal=new Vector2(1f,1f);
	Transform trans;
	
	[Header("Trigger Parameter")]
	public TriggerType triggerType;
	public List<GameObject> triggerObjectVal;
	Transform transValue;
}
