using UnityEngine;

namespace VeldaRel.ArmourWarrior
{
    /// <summary>
    /// The scene's one object of type T, found as SingletonBehaviour finds it.
    /// </summary>
    public class SingletonEx<T> : SingletonBehaviour<T> where T : MonoBehaviour
    {
    }
}
