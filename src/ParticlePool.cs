/*
 * Pools particle system clones made from one or more prefabs and hands them out for playback.
 * Every clone stays in ps until Release destroys it, while it moves between pt, the idle list, and
 * used, the handed-out list. GetInstance first moves finished systems from used back to pt, then,
 * if reuse is on and none are idle, takes a used one. Until Init fills the pool, Play returns
 * null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ParticlePool
{
	public ParticleSystem templete;
	public ArrayList ps = new ArrayList ();
	public ArrayList pt = new ArrayList ();
	public ArrayList used = new ArrayList ();

	public bool reuse = true;

	void Start ()
	{
	}

	void Update ()
	{

	}

	public void Init (ParticleSystem t, int num, bool r = true)
	{
		templete = t;

		if (templete) {

			for (int i = 0; i < num; i ++) {
				ParticleSystem p = (ParticleSystem)MonoBehaviour.Instantiate (templete);

				p.Stop ();
				p.active = false;

				ps.Add (p);
				pt.Add (p);
			}
		}
		reuse = r;
	}

	public void Init (ParticleSystem[] t, int prefabNum, int num, bool r = true)
	{
		templete = t [0];

		if (templete) {
			int tnum = 0;

			for (int i = 0; i < num; i ++) {
				// Clones cycle through the prefabs: with prefabNum 2 and num 5, the prefab indices
				// are 0, 1, 0, 1, 0.
				tnum = i % prefabNum;
				ParticleSystem p = (ParticleSystem)MonoBehaviour.Instantiate (t [tnum]);

				p.Stop ();
				p.active = false;

				ps.Add (p);
				pt.Add (p);
			}
		}
		reuse = r;
	}

	public ParticleSystem GetInstance ()
	{
		ParticleSystem ret;

		int usedNUm = used.Count;
		for (int i=0; i<usedNUm; i ++) {
			ParticleSystem p = (ParticleSystem)used [i];
			if (!p.isPlaying) {
				p.Stop ();
				p.active = false;		

				used.RemoveAt (i);
				usedNUm--;
				// Stepping back makes the element that shifted into slot i get checked next.
				i--;

				pt.Add (p);
			}
		}
		
		int unused = pt.Count;

		if (unused == 0 && reuse) {
			// Index 0 holds the earliest handed-out system still in use.
			if (usedNUm > 0) {
				//再生終了していなくても再利用
				ParticleSystem p = (ParticleSystem)used [0];
				p.Stop ();
				p.active = false;
				
				used.RemoveAt (0);
				usedNUm--;		

				pt.Add (p);
			}
		}

		unused = pt.Count;

		if (unused > 0) {
			int idx = 0;
			ret = (ParticleSystem)pt [idx];
			pt.RemoveAt (idx);
			
			used.Add (ret);
			
			ret.active = true;
			
			return ret;
		}
		return null;
	}



	public ParticleSystem Play (Vector3 pos, Quaternion rot)
	{
		ParticleSystem p = GetInstance ();

		if (p) {
			p.transform.position = pos;
			p.transform.rotation = rot;

			p.Play ();
		}
		return p;
	}
	public ParticleSystem Play (Transform target)
	{
		ParticleSystem p = GetInstance ();
		
		if (p) {
			p.transform.position = target.position;
			p.transform.rotation = target.rotation;
			
			p.Play ();
		}
		return p;
	}

	public void ToUnused (ParticleSystem ps)
	{
		if (ps != null) {
			used.Remove (ps);
			// This check keeps a system from being listed twice as idle.
			if (!pt.Contains (ps))
				pt.Add (ps);

			ps.Stop ();
			ps.active = false;
		}
	}

	public void AllToUnused ()
	{
		foreach (ParticleSystem p in used) {
			pt.Add (p);

			p.Stop ();
			p.active = false;
		}
		used.Clear ();
	}


	public void Release ()
	{
		int num = ps.Count;
		pt.Clear ();
		used.Clear ();
		
		for (int i = 0; i < num; i ++) {
			// Removing from the end keeps the remaining indices valid.
			int idx = ps.Count - 1;
			ParticleSystem p = (ParticleSystem)ps [idx];
			ps.RemoveAt (idx);
			
			MonoBehaviour.Destroy (p.gameObject);
		}

	}
}
