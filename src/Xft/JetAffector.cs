using System;
using UnityEngine;

namespace Xft
{
	//
	// The JetAffector class is used to provide air force to the particles
	// direction.The use of this class can simulate a water jet.
	// Usage:
	//	JetAffector attacher = new JetAffector(...);
	//	effectClient.AddAffector(attacher);
	//

	public class JetAffector : Affector
	{

		// the lower magnitude  
		protected float mMagnitudeLower;

		//the upper magnitanude
		protected float mMagnitudeUpper;

		/// <summary>
		/// The flag starts true, so the first update after construction also assigns a force.
		/// </summary>
		protected bool mbForceUpdate = true;

		public JetAffector ( float lower, float upper,  EffectNode effectNode)
			: base (effectNode,AFFECTORTYPE.JetAffector)
		{
			mMagnitudeLower = lower;
			mMagnitudeUpper = upper;
		}
		
		
		//
		// Reset Jet when effectClient is OnEnable.
		//
		public override void Reset ()
		{
			mbForceUpdate = true;
		}
		
		//
		// assigns a random jet force once, if the node has none yet
		//
		public override void Update (float deltaTime)
		{

			if (mbForceUpdate) {
				// A force already on the node is kept. Only a force that is effectively zero is
				// replaced.
				if (Mathf.Abs (EffectNode.jetForce) < 0.000001f) {
					float magnitude = UnityEngine.Random.Range (mMagnitudeLower, mMagnitudeUpper);
					EffectNode.jetForce = magnitude;
				}
				// The flag is cleared either way, so this check runs once per Reset.
				mbForceUpdate = false;
			}
		}
	}
}
