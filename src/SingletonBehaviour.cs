/*
 * Gives each type T one scene instance, found with FindObjectOfType on first access and cached
 * after that.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (null == m_instance)
            {
                m_instance = FindObjectOfType<T>();
            }

            return m_instance;
        }
    }
}
