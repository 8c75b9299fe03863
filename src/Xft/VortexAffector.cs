using System;
using UnityEngine;

namespace Xft
{
	//
	// The VortexAffector class is used to provide a vortex which moves particles
	// around an axis.
	// Usage:
	//	VortexAffector attacher = new VortexAffector(...);
	//	effectClient.AddAffector(attacher);
	//
	public class VortexAffector : Affector
	{
		// the animation curve while type is MAGTYPE.Curve
		private AnimationCurve curveMag;
		// normalized direction of the vortex(in local space)
		protected Vector3 normalizedDir;
		// the transform used to receive the vortex effect
		protected Transform tranVortexFieldEffectClient;
		// the mag type use to control the vortex effect
		protected MAGTYPE realMagType;
		// whether the normalized direction is rotated by the client transform
		protected bool isInWorld;
		
		// the fixedSpeed of particles while magType is Fix
		private float fixedMag;
		
		//
		// the direction is randomized when the client info asks for it, then normalized
		//
		public VortexAffector (Transform vortex, 
		                       MAGTYPE magType, float fixedValue, AnimationCurve _curve, 
		                       Vector3 dir, 
		                       bool bInWorld, EffectNode effectNode) : base (effectNode,AFFECTORTYPE.VortexAffector)
		{
			curveMag = _curve;
			normalizedDir = dir;
			isInWorld = bInWorld;
			this.tranVortexFieldEffectClient = vortex;
			this.realMagType = magType;
			fixedMag = fixedValue;
			
			// The random axis is drawn once per node at construction, so each node keeps its own
			// vortex axis.
			if (effectNode.mClientInfo.IsRandomVortexDir) {
				normalizedDir.x = UnityEngine.Random.Range (-1f, 1f);
				normalizedDir.y = UnityEngine.Random.Range (-1f, 1f);
				normalizedDir.z = UnityEngine.Random.Range (-1f, 1f);
			}
			normalizedDir.Normalize ();
		}
		
		//
		// update when each frame
		//
		public override void Update (float deltaTime)
		{
			Vector3 currentDir = EffectNode.GetRealPosition () - tranVortexFieldEffectClient.position;
			float powerDistance = currentDir.sqrMagnitude;
			
			
			// A node at the vortex centre has no defined direction, so it is skipped.
			if (Mathf.Abs (powerDistance - 0) < 0.000001f) {
				return;
			}
			
			//distance attenuation is effective?
			if (!EffectNode.mClientInfo.UseVortexMaxDistance || powerDistance <= EffectNode.mClientInfo.VortexMaxDistance * EffectNode.mClientInfo.VortexMaxDistance) {
				
				// rotate the axis by the client transform if needed
				Vector3 norDir = normalizedDir;
				if (isInWorld) {
					norDir = EffectNode.mClientInfo.ClientTransform.rotation * norDir;
					
				}
				
				//dot product
				float coeff = Vector3.Dot (norDir, currentDir);
				
				// remove the component along the axis
				currentDir -= coeff * norDir;
				
				
				Vector3 surroundingVec = Vector3.zero;
				//Cross product
				if (currentDir == Vector3.zero) {
					// A node on the axis gets a zero push.
					surroundingVec = currentDir;
				} else {
					// The cross product of the axis and the radial offset gives the tangent around
					// the axis.
					surroundingVec = Vector3.Cross (norDir, currentDir).normalized;
				}		
				
				float local_t  = EffectNode.GetElapsedTime();
				float final_mag;
				if (realMagType == MAGTYPE.Curve) {
					final_mag = curveMag.Evaluate (local_t);
					
				} else {
					final_mag = fixedMag;
					
				}
				
				
				if ( EffectNode.mClientInfo.VortexAttenuation < 0.0001f)
				{
					surroundingVec *=  final_mag*deltaTime;			
				}
				else
				{
					// For example, attenuation 2 at distance 3 divides the push by 9.
					surroundingVec *=   final_mag*deltaTime/Mathf.Pow (Mathf.Sqrt (powerDistance),EffectNode.mClientInfo.VortexAttenuation);		
				}
				
				// Accelerate adds to norVelocity. Otherwise the push goes into bornVelocity.
				if (EffectNode.mClientInfo.IsVortexAccelerate) {
					EffectNode.norVelocity += surroundingVec;
				} else {
					EffectNode.bornVelocity += surroundingVec;
				}
			}
		}
	}
}
