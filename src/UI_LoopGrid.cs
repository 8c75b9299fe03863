/*
 * At Start, instantiates m_cacheCount copies of the element prefab under this object and stacks
 * them downward by m_cellSize; in the editor it draws a gizmo line marking the head and end limits
 * along the chosen arrangement.
 */
using UnityEngine;

/// <summary>
/// 无尽的表格-一种实现的效果。
/// 非通用，仅供参考
/// </summary>
public class UI_LoopGrid : MonoBehaviour {
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

	public GameObject m_elementPrefab;

    public Arrangement m_arrangement;

    public float m_cellSize;

    public int m_cacheCount = 10;

    public int m_outerCount = 2;

    public float m_headLimit;

    public float m_endLimit;

    private GameObject[] m_caches;

    /// <summary>
    /// Receives each element's index and instance during Init, before the element is parented and
    /// positioned, so it has to be assigned before Start to be called.
    /// </summary>
    public UnityEngine.Events.UnityAction<int, GameObject> onDrawElement;

	// Use this for initialization
	void Start () 
    {
        Init();
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    private void Init()
    {
        m_caches = new GameObject[m_cacheCount];
        for (int i = 0; i < m_cacheCount; i++)
        {
            m_caches[i] = Instantiate(m_elementPrefab) as GameObject;
            if (onDrawElement != null)
                onDrawElement(i, m_caches[i]);
            m_caches[i].transform.SetParent(transform);
            m_caches[i].transform.localScale = m_elementPrefab.transform.localScale;
            // Element i sits at local y = -i * m_cellSize; a cell size of 80 puts element 3 at
            // -240.
            m_caches[i].transform.localPosition = Vector3.down * i * m_cellSize;
        }
    }

    void OnDrawGizmos()
    {
        Vector3 headPoint;
        Vector3 endPoint;

        switch (m_arrangement)
        {
            case Arrangement.Horizontal:
                headPoint = Vector3.left * m_headLimit;
                endPoint = Vector3.right * m_endLimit;
                break;
            case Arrangement.Vertical:
                headPoint = Vector3.up * m_headLimit;
                endPoint = Vector3.down * m_endLimit;
                break;
            default:
                headPoint = endPoint = Vector3.zero;
                break;
        }

        // Limits are measured from the parent's origin rather than this object's, and converted to
        // world space with the parent's transform.
        Gizmos.DrawLine(transform.parent.TransformPoint(headPoint), transform.parent.TransformPoint(endPoint));
    }
}
