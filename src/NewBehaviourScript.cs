/*
 * Unity component whose Start sets a local variable and whose Update does nothing.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
	void Start ()
	{
		int a = 1;
	}
	void Update(){}
}
