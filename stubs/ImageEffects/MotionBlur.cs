// Stand-in written for this project: the camera's motion blur effect; it draws nothing, scripts only toggle enabled.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
