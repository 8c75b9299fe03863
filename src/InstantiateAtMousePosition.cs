/*
 * On each left click, spawns eff_perfab as a child of this object at the pointer's world position,
 * with local z set to 0, and restarts this object's TweenAlpha. The pointer is converted every
 * frame through m_camera, or through the UI manager's camera when m_camera is null.
 */
using UnityEngine;

public class InstantiateAtMousePosition : MonoBehaviour
{

    Vector3 pos;
    Vector3 p;
    public GameObject eff_perfab;
    public UICamera m_camera;
    GameObject m_preGameObject;

    /// <summary>
    /// Depth from the camera given to ScreenToWorldPoint; only x and y of the result are used.
    /// </summary>
    float m_distance = 10.0f; //需要到 摄像机有多远（格子的z坐标）

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        pos = Input.mousePosition;
        if (m_camera == null)
        {
            pos = SingletonBehaviour<UI_Manager>.Instance.m_uiCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, m_distance));
        }
        else
        {
                pos = m_camera.camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, m_distance));
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Needs a TweenAlpha on this same object, or the next line throws.
            TweenAlpha ta = GetComponent<TweenAlpha>();
            ta.ResetToBeginning();
            m_preGameObject = Instantiate(eff_perfab) as GameObject;
            m_preGameObject.transform.parent = this.transform;
            m_preGameObject.transform.position = new Vector3(pos.x, pos.y, 0);
            // The world position sets x and y, and then the local z is forced to 0 so the effect
            // lies in the parent's plane.
            m_preGameObject.transform.localPosition = new Vector3(m_preGameObject.transform.localPosition.x, m_preGameObject.transform.localPosition.y, 0);
            m_preGameObject.transform.localScale = new Vector3(1, 1, 1);
            ta.PlayForward();
        }
    }

    public void OnDestory()
    {
        // Destroy is deferred to the end of the frame, so childCount does not shrink while this
        // loop runs.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Destroy(this.transform.GetChild(i).gameObject);
        }
    }

}
