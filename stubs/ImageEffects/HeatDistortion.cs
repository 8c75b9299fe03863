// Stand-in written for this project: the camera's heat distortion effect; it draws nothing, scripts only toggle enabled.
using UnityEngine;

public class HeatDistortion : MonoBehaviour
{
}
