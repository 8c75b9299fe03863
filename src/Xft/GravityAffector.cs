using System;
using UnityEngine;

namespace Xft
{
	//
	// This affector is designed to simulate the gravity force.
	// Usage:
	//	GravityAffector attacher = new GravityAffector(...);
	//	effectClient.AddAffector(attacher);
	//
	
	public class GravityAffector : Affector
	{
		// the gravity type while simulate the gravity (Earth,Moon or Special)
		protected GAFTTYPE gravityType;
		// the speed magnitude type (Fix or Curve)
		protected MAGTYPE speedType;
		// the fixedSpeed while MAGTYPE is Fix
		protected float fixedSpeed;
		// the combined curveSpeed while MAGTYPE is Curve
		protected AnimationCurve curveSpeed;
		// the combined gravity direction
		protected Vector3 direction;
		// transform that used to control the gravity direction
		protected Transform attraction;
		

		protected bool mForceUpdate = true;

		//
		// the direction is rotated by the attraction transform and normalized
		//
		public GravityAffector(Transform Attraction,
			GAFTTYPE type, MAGTYPE SpeedType, bool bForceUpdate,
			Vector3 Direction, float fixedMag, AnimationCurve kMagCurve, EffectNode effectNode) : 
			base(effectNode, AFFECTORTYPE.GravityAffector)
		{
			this.gravityType = type;
			this.speedType = SpeedType;
			this.fixedSpeed = fixedMag;
			this.curveSpeed = kMagCurve;
			
			// The direction is fixed here from the transform's rotation at construction. Later
			// rotation of the transform does not change it.
			this.direction = Attraction.rotation * Direction;
			direction.Normalize();
			
			this.attraction = Attraction;
			
			this.mForceUpdate = bForceUpdate;
		}
		
		// method to set the attraction transform
		public void SetAttraction(Transform newAttraction)
		{
			// Only the stored transform is replaced. The direction computed in the constructor
			// stays as it was.
			this.attraction = newAttraction;
		}
		
		//
		// Update does nothing for this affector
		//
		public override void Update(float deltaTime)
		{
		}
	}
	
}
