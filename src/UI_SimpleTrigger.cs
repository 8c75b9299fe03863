/*
 * Runs the EventDelegate lists assigned in the inspector from the matching Unity callbacks; Unity
 * calls Awake, then OnEnable, then Start, and calls OnEnable/OnDisable again on each activation
 * change.
 */
using UnityEngine;

/// <summary>
/// 当MonoBehaviour调用Awake，Start，OnEnable，OnDisable时
/// 可以调用不同的delegate函数组
/// </summary>
public class UI_SimpleTrigger : MonoBehaviour {
    public EventDelegate[] m_onAwake;

    public EventDelegate[] m_onStart;

    public EventDelegate[] m_onEnable;

    public EventDelegate[] m_onDisable;

    void Awake()
    {
        DoDelegate(m_onAwake);
    }    

    void Start()
    {
        DoDelegate(m_onStart);
    }

    void OnEnable()
    {
        DoDelegate(m_onEnable);
    }

    void OnDisable()
    {
        DoDelegate(m_onDisable);
    }

    void DoDelegate(EventDelegate[] _del)
    {
        // Null entries are skipped; the arrays themselves are expected to exist.
        for (int i = 0; i < _del.Length; i++)
        {
            if (_del[i] != null)
                _del[i].Execute();
        }
    }
}
