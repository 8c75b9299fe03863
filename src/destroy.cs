using UnityEngine;

public class destroy : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
		// Seven is seconds; the object is removed that long after Start.
		Destroy(gameObject, 7);
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void Main () {
	}
}
