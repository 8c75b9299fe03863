// Replacement written for this project: the Xft affector base class; each affector works on one node.
namespace Xft
{
	public abstract class Affector
	{
		protected EffectNode EffectNode;
		protected AFFECTORTYPE Type;

		public Affector(EffectNode node, AFFECTORTYPE type)
		{
			EffectNode = node;
			Type = type;
		}

		public virtual void Reset()
		{
		}

		public abstract void Update(float deltaTime);
	}
}
