// Replacement written for this project: an Xft particle node, the state its affectors read and write.
using UnityEngine;

namespace Xft
{
	public class EffectNode
	{
		public EffectLayer mClientInfo;
		public Vector3 Position;
		public Vector3 norVelocity;
		public Vector3 bornVelocity;
		public Color color = Color.white;
		public float jetForce;
		public float LifeTime;
		public float ElapsedTime;

		public EffectNode(EffectLayer owner, float lifeTime)
		{
			mClientInfo = owner;
			LifeTime = lifeTime;
		}

		public float GetElapsedTime()
		{
			return ElapsedTime;
		}

		public float GetLifeTime()
		{
			return LifeTime;
		}

		public Vector3 GetRealPosition()
		{
			return Position;
		}

		public void Update(float deltaTime)
		{
			ElapsedTime += deltaTime;
			Position += (norVelocity + bornVelocity) * deltaTime;
		}
	}
}
