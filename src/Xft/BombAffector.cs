using System;
using UnityEngine;

namespace Xft
{
	//
	// This affector is designed to simulate the bomb force.
	// Usage:
	//	BombAffector attacher = new BombAffector(...);
	//	effectClient.AddAffector(attacher);
	//
	public class BombAffector : Affector
	{
		// the type of the bomb ( Spherical, Planar or Cylindrical )
		protected BOMBTYPE bombType;
		// the type of the bomb speed (Fix or Curve)
		protected MAGTYPE speedType;
		// the action type when the particles are over the range of the bomb
		protected BOMBDECAYTYPE decayApplyType;
		// the speed when MAGTYPE.Fix
		protected float fixedSpeed;
		// the speed when MAGTYPE.Curve
		protected AnimationCurve curveSpeed;
		// the range of the bomb
		protected float bombRange;
		// the up normal of the bomb
		protected Vector3 bombUpNormal;
		//the effect client bond to the bomb
		protected Transform tranBombEffectClient;
		
		// the current speed
		protected float speed;
		

		//
		// Constructor: the up normal is normalized
		//
		public BombAffector (Transform bomb, 
		                     BOMBTYPE type, 
		                     MAGTYPE SpeedType, 
		                     BOMBDECAYTYPE applyType, 
		                     float fixedMag, 
		                     AnimationCurve kMagCurve, 
		                     float range, 
		                     Vector3 vUp, EffectNode effectNode) : 
			base (effectNode,AFFECTORTYPE.BombAffector)
		{
			this.bombType = type;
			this.speedType = SpeedType;
			this.decayApplyType = applyType;
			this.fixedSpeed = fixedMag;
			this.curveSpeed = kMagCurve;
			this.bombRange = range;
			
			this.bombUpNormal = vUp;
			bombUpNormal.Normalize ();
			
			this.tranBombEffectClient = bomb;
		}
		
		//
		// Reset the affector when the EffectClient is onEnable
		//
		public override void Reset ()
		{
			speed = 0f;
		}
		
		//
		// Update uses this method to move particles away from bomb
		//
		public override void Update (float deltaTime)
		{
			float speedTmp = 0f;
			//getMag
			if (speedType == MAGTYPE.Fix) {
				speedTmp = fixedSpeed;
			} else {
				speedTmp = curveSpeed.Evaluate (EffectNode.GetElapsedTime ());
			}
			
			//bomb normal
			Vector3 bombNormal = tranBombEffectClient.rotation * bombUpNormal;
			
			//get vector from effect client to bomb
			Vector3 vecEffectClient = EffectNode.GetRealPosition () - tranBombEffectClient.position;
			
			float distance = vecEffectClient.magnitude;
			Vector3 direction = Vector3.zero;
			// Once acts at any distance. Linear and Exponential act only inside the range.
			if (decayApplyType == BOMBDECAYTYPE.Once || distance <= bombRange) {
				switch (bombType) {
				default:
					{
						Debug.LogError ("wrong bomb type!");
					}
					break;
				case BOMBTYPE.Spherical:
					{
						//get direction
						direction = vecEffectClient / distance;
					}
					break;
				case BOMBTYPE.Planar:
					{
						//get dir
						distance = Vector3.Dot (bombNormal, vecEffectClient);
						if (distance < 0) {
							distance = -distance;
							direction = -bombNormal;
						} else {
							direction = bombNormal;
						}
						
					}
					break;
				case BOMBTYPE.Cylindrical:
					{
						// For Cylindrical, the component along the axis is removed to leave the
						// radial offset. A node on the axis keeps a zero direction.
						distance = Vector3.Dot (bombNormal, vecEffectClient);
						direction = vecEffectClient - distance * bombNormal;
						distance = direction.magnitude;
						if (distance != 0) {
							direction /= distance;
						}
					}
					break;
				}
				
				//decay
				float attenuation = 1f;
				if (decayApplyType == BOMBDECAYTYPE.Linear) {
					// For example, range 10 and distance 4 give 0.6.
					attenuation = (bombRange - distance) / bombRange;
				} else if (decayApplyType == BOMBDECAYTYPE.Exponential) {
					// At a distance equal to the range this gives e^-1, about 0.37.
					attenuation = Mathf.Exp (-distance / bombRange);
				}
				
				// speed holds the time since Reset, and the magnitude is divided by its square.
				// After 0.5 s the magnitude is multiplied by 4; after 2 s it is divided by 4.
				speed += deltaTime;
				speedTmp /= speed * speed;
				
				EffectNode.norVelocity += attenuation * speedTmp * deltaTime * direction;
			}
		}
	}
}
