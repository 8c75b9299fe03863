using UnityEngine;

/// <summary>
/// VVIP panel component, with no behaviour of its own yet.
/// </summary>
public class UI_VVIP : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
