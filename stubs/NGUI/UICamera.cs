// Replacement for NGUI written for this project: UICamera, which delivers interface events to objects by message.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub reads no input and casts no rays, so it sends no events itself; NGUI's UICamera does.
/// </summary>
public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    public Camera camera { get { return GetComponent<Camera>(); } }

    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera cam in list)
                if (cam != null && cam.camera != null) return cam.camera;
            return Camera.main;
        }
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnEnable() { list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }
}
