/*
 * Puts an effect under a given parent at a local position and unit scale, then destroys it after
 * destoryTime seconds. If it is disabled sooner, it stops its timer and destroys itself at once.
 */
using System.Collections;
using UnityEngine;

public class WeaponLevelUpEffect : MonoBehaviour
{
	private float m_destoryTime;
	public void ShowEffect ( Transform fatherTransform , Vector3 localPos , float destoryTime = 2) {
		m_destoryTime = destoryTime;
		transform.parent = fatherTransform;
		transform.localPosition = localPos;
		transform.localScale = Vector3.one;
		StartCoroutine (WattingDestory ());
	}

	private IEnumerator WattingDestory () {
		yield return new WaitForSeconds (m_destoryTime);
		Destroy (this.gameObject);
	}

	private void OnDisable () {
		StopAllCoroutines ();
		Destroy (gameObject);
	}
}
