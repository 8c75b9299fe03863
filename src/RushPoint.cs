/*
 * Holds inspector settings only: a RushType, a foe id and count, and height and gravity values
 * grouped under From Sky.
 */
using UnityEngine;

public class RushPoint : MonoBehaviour {
	
	public enum RushType : int 
	{
		FromSky=0,
		JumpRush,
	}
	
	[Header("Global Parameter")]
	public RushType rushType;
	
	[Header("Foe")]
	public int FoeID;
	public int FoeNum;
	GameObject thisFoe;
	GameObject thisFootShade;

	[Header("From Sky")]
	//出现点距地面多高
	public float SkyHight = 4;
	//重力值
	public float G = 30;
}
