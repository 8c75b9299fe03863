// Stand-in written for this project: the camera's mobile bloom effect; it draws nothing, scripts only toggle enabled.
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
}
