using UnityEngine;

/// <summary>
/// Empty component; adding it has no effect.
/// </summary>
public class FreeMovementMotor_Actions1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
