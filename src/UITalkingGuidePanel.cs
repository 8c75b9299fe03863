/*
 * Exposes the last awakened instance statically and passes SetPanel indices to UI_GuideTalking,
 * which shows that Drama sheet row.
 */
using UnityEngine;

public class UITalkingGuidePanel : MonoBehaviour {

    private static UITalkingGuidePanel instance;

    public static UITalkingGuidePanel Instance
    {
        get { return instance; }
    }

    public UI_GuideTalking m_guideTalking;

    void Awake()
    {
        Debug.Log("Awake");
        instance = this;
    }

    public void SetPanel(int _index)
    {
        m_guideTalking.Set(_index);
    }
}
