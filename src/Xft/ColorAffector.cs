using System;
using UnityEngine;

namespace Xft
{
	//
	// The ColorAffector class is used to change the color of an effect node
	// gradually through a list of key colors.
	// Usage:
	//	ColorAffector attacher = new ColorAffector(...);
	//	effectClient.AddAffector(attacher);
	//
	public class ColorAffector : Affector
	{
		// the original colors for the gradual change
		protected Color[] mColors;
		// the target colors for the gradual change
		protected Color[] mTargetColors;

		// 0 if color don't change, otherwise color change gradually
		// during this time
		protected float delTime;

		// the gradual type for color 
		protected COLOR_GRADUAL_TYPE mColorGradualType;

		protected float timeElapsed;

		//notify the color affector to update the "delTime"
		protected bool mUpdateDeltime;

		//
		// Constructor: a negative delTime makes the change last the node's life time
		//
		public ColorAffector (Color[] colors, float delTime, COLOR_GRADUAL_TYPE r, EffectNode effectNode)
			: base (effectNode,AFFECTORTYPE.ColorAffector)
		{
			mColors = colors;
			// A copy of the starting key order is kept so Reset can restore it after PINGPONG has
			// reversed mColors in place.
			mTargetColors = new Color[mColors.Length];
			mColors.CopyTo (mTargetColors, 0);
			mColorGradualType = r;
			this.delTime = delTime;
			//the change time is then taken from the node's life time each update
			if (this.delTime < 0) {
				mUpdateDeltime = true;
			}
		}		


		//
		// OnEnable uses this method to initialize the affector at the effect start
		//
		public override void Reset ()
		{
			timeElapsed = 0f;

			// This undoes any PINGPONG reversal, so every start runs the keys in their original
			// order.
			mTargetColors.CopyTo (mColors, 0);
		}
		
		//
		// Update uses this method to set the node's current color
		//
		public override void Update (float deltaTime)
		{
			timeElapsed += deltaTime;
			if (mUpdateDeltime) {
				// The node's life time is read again on every update, so a change to it takes
				// effect at once.
				delTime = EffectNode.GetLifeTime();
			}
			if (delTime <= 0f)
				return;


			// how long has elapsed per particle
			if (timeElapsed > delTime) {
				// With ONCE, timeElapsed keeps growing, so every later update returns here and the
				// colour stays at the last value set.
				if (mColorGradualType == COLOR_GRADUAL_TYPE.ONCE) {
					
				} else if (mColorGradualType == COLOR_GRADUAL_TYPE.LOOP) {
					timeElapsed -= delTime;
				} else { // PINGPONG  : alternate between color1 and color2

					// reverses the mColors array 
					Color[] tempArray = new Color[mColors.Length];
					mColors.CopyTo (tempArray, 0);
					// This swaps the two halves. With an odd number of keys, the middle key stays
					// where it is.
					for (int i = 0; i < tempArray.Length / 2; i++) {
						mColors [tempArray.Length - i - 1] = tempArray [i];
						mColors [i] = tempArray [tempArray.Length - i - 1];
					}
					timeElapsed -= delTime;
				}
				return;
			}
			
			// lerp between successive colors
			int firstIndex = (int)((mColors.Length - 1) * (timeElapsed / delTime));
			// make sure the prev index is within the range
			if (firstIndex == mColors.Length - 1) {
				// The index can only reach the last key when timeElapsed equals delTime exactly,
				// because a larger value has already returned.
				--firstIndex;
			}
			int SecondIndex = firstIndex + 1;
			
			// use to find how long each key's life time
			float onePerGraduateKeyLifetime = delTime / (mColors.Length - 1);
			
			// use Lerp
			float lerp = (timeElapsed - onePerGraduateKeyLifetime * firstIndex) / onePerGraduateKeyLifetime;;
			
			EffectNode.color = Color.Lerp (mColors [firstIndex], mColors [SecondIndex], lerp);
		}
	}
}
