// Replacement written for this project: the Xft layer settings a node's affectors read (the node's mClientInfo).
using UnityEngine;

namespace Xft
{
	public class EffectLayer
	{
		public Transform ClientTransform;
		public bool IsRandomVortexDir;
		public bool UseVortexMaxDistance;
		public float VortexMaxDistance;
		public float VortexAttenuation;
		public bool IsVortexAccelerate;
	}
}
