using System;
using UnityEngine;

namespace Xft
{
	//
	// This affector is designed to simulate the turbulence air force.
	// Usage:
	//	TurbulenceFieldAffector attacher = new TurbulenceFieldAffector(...);
	//	effectClient.AddAffector(attacher);
	//
	public class TurbulenceFieldAffector : Affector
	{
		// the type of the speed in turbulence field (Fix or Curve)
		protected MAGTYPE speedType;
		// the fixedSpeed of particles while magType is Fix
		protected float fixedSpeed;
		// the combined curveSpeed of the particles while magType is Curve
		protected AnimationCurve curveSpeed;
		// the transform used to receive the turbulence
		protected Transform tranTurbulence;
		// the decay coefficient
		protected float fadingDistance;
		// whether to apply attenuation
		protected bool applyDistanceAffect;
		// the max effecting distance of this field
		protected float effectMaxDistance;
		protected float effectMaxDistanceSqr;

		
		//
		// Constructor: Use this method to provide a simple turbulence
		//
		public TurbulenceFieldAffector (Transform turbulence, 
		                                MAGTYPE SpeedType, 
		                                float fixedMag, 
		                                AnimationCurve kMagCurve, 
		                                float distance,
		                                bool bDistance,
		                                float range, EffectNode effectNode) : 
			base (effectNode,AFFECTORTYPE.TurbulenceAffector)
		{
			this.tranTurbulence = turbulence;
			this.speedType = SpeedType;
			this.fixedSpeed = fixedMag;
			this.curveSpeed = kMagCurve;
			
			this.fadingDistance = distance;
			this.applyDistanceAffect = bDistance;
			this.effectMaxDistance = range;
			this.effectMaxDistanceSqr = effectMaxDistance * effectMaxDistance;
		}
		
		//
		// Update when fading dis set to zero.
		//
		protected void UpateNoAttenuation (float deltaTime)
		{
			Vector3 vTurbulenceCur_Dir = EffectNode.GetRealPosition () - tranTurbulence.position;
			
			// Squared distance is used here. This path has no fading, so no square root is needed.
			float disValueSqr = vTurbulenceCur_Dir.sqrMagnitude;
			
			Vector3 vTurbulence;
			float speedTmpValue = 0f;
			
			if (speedType == MAGTYPE.Fix) {
				speedTmpValue = fixedSpeed;
			} else {
				speedTmpValue = curveSpeed.Evaluate (EffectNode.GetElapsedTime ());
			}
			
			
			// With the distance limit on, nodes beyond the max distance get no turbulence.
			if (applyDistanceAffect && disValueSqr > effectMaxDistanceSqr) {
			} else {
				// assign a random speed value for the turbulence
				vTurbulence.x = UnityEngine.Random.Range (-1f, 1f);
				vTurbulence.y = UnityEngine.Random.Range (-1f, 1f);
				vTurbulence.z = UnityEngine.Random.Range (-1f, 1f);
				vTurbulence *= speedTmpValue;
				
				EffectNode.norVelocity += vTurbulence;
				return;
			}
		}
		//
		// update turbulence field with distance attenuation
		//
		public override void Update (float deltaTime)
		{
			// A fading distance near zero takes the path without attenuation.
			if (fadingDistance < 0.000001f) {
				UpateNoAttenuation (deltaTime);
				return;
			}
			
			float disValue = (EffectNode.GetRealPosition() - tranTurbulence.position).magnitude;
			
			
			Vector3 vTurbulence;
			float speedTmpValue = 0f;
			
			if (speedType == MAGTYPE.Fix) {
				speedTmpValue = fixedSpeed;
			} else {
				speedTmpValue = curveSpeed.Evaluate (EffectNode.GetElapsedTime ());
			}
			
			//distance decay
			if (applyDistanceAffect && disValue > effectMaxDistance) {
			} else {
				// assign a random turbulence vector
				vTurbulence.x = UnityEngine.Random.Range (-1f, 1f);
				vTurbulence.y = UnityEngine.Random.Range (-1f, 1f);
				vTurbulence.z = UnityEngine.Random.Range (-1f, 1f);
				// The push falls off as 1 / (1 + distance * fading). For example, distance 4 and
				// fading 0.5 divide it by 3.
				vTurbulence *= speedTmpValue / (1f + disValue * fadingDistance);
				
				
				EffectNode.norVelocity += vTurbulence;
			}
		}
	}
}
