/*
 * Drives an inspector-assigned array of UITweener components as one unit, forwarding capture,
 * reset, play and delay calls to each element in array order. SetAsFrom and SetAsTo record each
 * tweener's current value as its start or end, before PlayForward or PlayReverse runs.
 */
using UnityEngine;

public class UI_TweenGroup : MonoBehaviour
{
    [SerializeField] private UITweener[] m_tweeners;
    
    public UITweener GetTweener(int index)
    {
        // Out-of-range indices, including any index into an empty array, return null instead of
        // throwing.
        if(index < 0 || index >= m_tweeners.Length)
            return null;
        
        return m_tweeners[index];
    }
    
    public void SetAsFrom()
    {
        for(int i = 0; i < m_tweeners.Length; ++i)
        {
            m_tweeners[i].SetStartToCurrentValue();
        }
    }
    
    public void SetAsTo()
    {
        for(int i = 0; i < m_tweeners.Length; ++i)
        {
            m_tweeners[i].SetEndToCurrentValue();
        }
    }
    
    /// <summary>
    /// Null slots are skipped here and in both play methods.
    /// </summary>
    public void ResetToBeginning()
    {
        for(int i = 0; i < m_tweeners.Length; ++i)
        {
            if(null == m_tweeners[i])
                continue;
            
            m_tweeners[i].ResetToBeginning();
        }
    }
    
    public void PlayForward()
    {
        for(int i = 0; i < m_tweeners.Length; ++i)
        {
            if(null == m_tweeners[i])
                continue;
            
            m_tweeners[i].PlayForward();
        }
    }
    
    public void PlayReverse()
    {
        for(int i = 0; i < m_tweeners.Length; ++i)
        {
            if(null == m_tweeners[i])
                continue;
            
            m_tweeners[i].PlayReverse();
        }
    }


    /// <summary>
    /// The parameter is written to each tweener's delay field.
    /// </summary>
    public void SetAllDelay(float duration)
    {
        for(int i = 0; i < m_tweeners.Length; ++i)
        {
            m_tweeners[i].delay = duration;
        }
    }
    
    // Use this for initialization
    void Start ()
    {
    
    }
}
