/*
 * Looks up a key in an inspector-set table and plays the paired state on the assigned Animator.
 */
using UnityEngine;

public class AnimatorSimplerController : MonoBehaviour 
{
	[System.Serializable]
	private struct ClipConfig
	{
		public string m_keyName;
		public string m_clipName;
	}

	[SerializeField] private Animator m_animator;
	[SerializeField] private ClipConfig[] m_clipConfigs;

	public void Play(string clipKey)
	{
		if(null == m_animator)
			return;

		// Every entry whose key matches is played, in array order.
		for(int i = 0; i < m_clipConfigs.Length; ++i)
		{
			if(m_clipConfigs[i].m_keyName == clipKey)
			{
				m_animator.Play(m_clipConfigs[i].m_clipName);
			}
		}
	}
}
