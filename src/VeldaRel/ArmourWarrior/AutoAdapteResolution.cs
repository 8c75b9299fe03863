/*
 * At Start, moves this object to the local position of one of the Aspectratios transforms, chosen
 * from the screen's width-to-height ratio.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VeldaRel.ArmourWarrior
{
	public class AutoAdapteResolution : MonoBehaviour 
	{
		public List<Transform> Aspectratios;
		// Use this for initialization
		void Start () 
		{
			float tempAspect=((float)Screen.width) / ((float)Screen.height);
			// Each band spans plus or minus 0.01 around a ratio. For example, 1920x1080 gives
			// 1.7778, which falls in the first band. Any ratio outside every band keeps AR16T9.
			ASPECTRATIO tempAr =ASPECTRATIO.AR16T9;
			if(tempAspect<=1.7877777910232544f&&tempAspect>=1.7677777910232544f)
			{
				tempAr=ASPECTRATIO.AR16T9;
			}
			else if(tempAspect<=1.6100000238418579f&&tempAspect>=1.5900000238418579f)
			{
				tempAr=ASPECTRATIO.AR16T10;
			}
			else if(tempAspect<=1.3433333730697632f&&tempAspect>=1.3233333730697632f)
			{
				tempAr=ASPECTRATIO.AR4T3;
			}
			else if(tempAspect<=1.26&&tempAspect>=1.24)
			{
				tempAr=ASPECTRATIO.AR5T4;
			}
			else if(tempAspect<=1.51&&tempAspect>=1.49)
			{
				tempAr=ASPECTRATIO.AR3T2;
			}
			
			// The enum's numeric value is used as the list index, so the list must be ordered to
			// match ASPECTRATIO.
			transform.localPosition=Aspectratios[((int)tempAr)].localPosition;
		}
	}
}
