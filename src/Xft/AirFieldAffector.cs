using UnityEngine;

namespace Xft
{
	//
	// This affector is designed to simulate the air force.
	// Usage:
	//	AirFieldAffector attacher = new AirFieldAffector(...);
	//	effectClient.AddAffector(attacher);
	//
	public class AirFieldAffector : Affector
	{
		// the effect client bond to this air field
		protected Transform tranFieldEffectClient;
		// the direction of the air go
		protected Vector3 mDirection;
		// the type of the air field speed
		protected MAGTYPE speedType;
		// the speed when MAGTYPE.Fix
		protected float fixedSpeed;
		// the speed when MAGTYPE.Curve
		protected AnimationCurve curveSpeed;
		// [0,oo),extinction rate with respect to the field distance
		protected float attenuation;
		// whether to attenuate the field
		protected bool applyAttenuation;
		// the range of the air field
		protected float FieldRange;
		/// <summary>
		/// The range is squared once here, so it can be compared with sqrMagnitude without a square
		/// root each frame.
		/// </summary>
		protected float fieldRangeSqr;
		// whether to use the diffuse
		protected bool isUsingDiffuse;
		// [0,1]magnitization coefficient normally 1/2,linear diffuation
		protected float diffusePower;
		// the ratio to which effect space affect the Air Field 
		protected float fieldRatio;
		// whether the air direction follows the field's rotation
		protected bool applyOwner;
		// last position
		protected Vector3 mLastPosition;
		
		
		
		
		//
		// Constructor: the direction is normalized
		//
		public AirFieldAffector (Transform field, Vector3 direction, 
		                         MAGTYPE type, float fixedMag, AnimationCurve curveMag, 
		                         float attenu, bool bApplyAttenu, 
		                         float range, bool bDiffusion,
		                         float power,
		                         float ratio, bool bApplyOwner, EffectNode effectNode)
			: base (effectNode,AFFECTORTYPE.AirFieldAffector)
		{
			this.tranFieldEffectClient = field;
			this.mDirection = direction.normalized;
			this.speedType = type;
			this.fixedSpeed = fixedMag;
			this.curveSpeed = curveMag;
			
			this.attenuation = attenu;
			this.applyAttenuation = bApplyAttenu;
			
			this.FieldRange = range;
			this.fieldRangeSqr = FieldRange * FieldRange;
			
			this.isUsingDiffuse = bDiffusion;
			this.diffusePower = power;
			
			this.fieldRatio = ratio;
			this.applyOwner = bApplyOwner;
			
			// Reset sets this too, so the first frame after enabling does not read the field's
			// earlier movement as velocity.
			mLastPosition = tranFieldEffectClient.position;
		}
		
		//
		// reset this affector
		//
		public override void Reset ()
		{
			mLastPosition = tranFieldEffectClient.position;
		}
		//
		// update this affetor within Effectclient.Update
		//
		public override void Update (float deltaTime)
		{
			Vector3 curDirection;
			if (applyOwner) {
				curDirection = tranFieldEffectClient.rotation * mDirection;
			} else {
				curDirection = mDirection;
			}
			
			Vector3 forceWillAdd = Vector3.zero;
			// The field's own motion adds velocity. For example, moving 0.1 units in a 0.02 s
			// frame with ratio 1 adds 5 units/s.
			forceWillAdd = (tranFieldEffectClient.position - mLastPosition) * fieldRatio / deltaTime;
			
			// This must come after the motion term so the next frame measures only its own
			// movement.
			mLastPosition = tranFieldEffectClient.position;

			//get the magnitude
			float curMag = 0f;
			if (speedType == MAGTYPE.Fix) {
				curMag = fixedSpeed;
			} else {
				curMag = curveSpeed.Evaluate (EffectNode.GetElapsedTime ());
			}
			// calculate final magnitude value
			forceWillAdd += curDirection * curMag;
			// calculate final magnitude value
			float finalMag = forceWillAdd.magnitude;

			// diffuse
			float coneCos;
			if (isUsingDiffuse) {
				// diffusePower 1 gives cos(90°) = 0 and diffusePower 0 gives 1. This is the
				// threshold for the dot product below.
				coneCos = Mathf.Cos (Mathf.PI * 0.5f * diffusePower);
			} else {
				coneCos = 0f;
			}
			
			Vector3 vRdm = EffectNode.GetRealPosition() - tranFieldEffectClient.position;
			float distanceSqr = vRdm.sqrMagnitude;
			
			// only affect the node inside the field range when attenuation is applied
			if (!applyAttenuation || distanceSqr < fieldRangeSqr) {
				Vector3 appliedSpeed = forceWillAdd;
				if (isUsingDiffuse) {
					// With diffusion, the push points straight out from the field centre, scaled
					// to the field's total magnitude.
					appliedSpeed = vRdm.normalized;
					
					// is in cone? current speed vs cone normal
					if (Vector3.Dot (forceWillAdd.normalized, appliedSpeed) < coneCos) {
						return;
					}
					
					// scale currentAirValue to MagnitudeValue's length
					appliedSpeed *= finalMag;
				}
				
				//current speed 
				Vector3 CurrentSpeed;
				
				CurrentSpeed = EffectNode.norVelocity;
				
				// This holds while Dot(applied, current) < |applied|², so the push stops once the
				// node's speed along the field reaches the field's speed.
				if (Vector3.Dot (appliedSpeed, CurrentSpeed - appliedSpeed) < 0) {
					
					float speedValue = deltaTime;
					
					if (applyAttenuation && attenuation >= 0.000001f) {
						// For example, range 10, distance 5 and attenuation 2 give (1 - 0.5)^2 =
						// 0.25.
						speedValue *= Mathf.Pow (1f - Mathf.Sqrt (distanceSqr) / FieldRange, attenuation);
					}
					CurrentSpeed += appliedSpeed * speedValue;
					
					EffectNode.norVelocity = CurrentSpeed;
				}
			}
		}
	}
}
