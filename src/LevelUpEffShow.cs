/*
 * Shows the level-up effect from the UI manager's prefab and keeps the current instance in a
 * static field. A repeated call destroys that instance and builds a new one. When the effect
 * reports Finished, an instance created with the sound flag is replaced by a second instance that
 * is offset and created without the flag; otherwise the instance destroys itself.
 */
using UnityEngine;

public class LevelUpEffShow : MonoBehaviour
{
    private static LevelUpEffShow m_instance = null;
    private bool needPlaySound = false;

    #region Static Method
    public static void Show(bool isNeedSound = true)
    {
        if (null == SingletonBehaviour<UI_Manager>.Instance.levelUpPrefab)
        {
            GlobalDebug.LogError("没有找到可用预设 HintPrefab");
            return;
        }

        if (null == m_instance)
        {
            GameObject _go = Object.Instantiate(SingletonBehaviour<UI_Manager>.Instance.levelUpPrefab) as GameObject;

            m_instance = _go.GetComponent<LevelUpEffShow>();

            // Without sound, the first child moves 400 left and 100 down, e.g. from (0,0,0) to
            // (-400,-100,0).
            if (!isNeedSound)
            {
                Vector3 scale = m_instance.transform.GetChild(0).localPosition;
                m_instance.transform.GetChild(0).localPosition = new Vector3(scale.x - 400, scale.y - 100, scale.z);
            }

            // Outside the avatar-choice panel the effect goes to the top root, and its first
            // child's subtree is set to layer 5; otherwise it goes to the base root.
            if (false == UI_Manager.IsPanelActive(UI_Manager.PanelType.ChoiceAvatarPanel))
            {
                SetGameObjectLayer(m_instance.transform.GetChild(0), 5);
                UI_Manager.AddToTopRoot(m_instance.transform);
            }
            else
            {
                UI_Manager.AddToBaseRoot(m_instance.transform);
            }
            m_instance.needPlaySound = isNeedSound;
        }
        else
        {
            // The recursive call finds m_instance null and takes the creation branch, so it
            // recurses only once.
            Object.Destroy(m_instance.gameObject);
            m_instance = null;
            Show(isNeedSound);
        }
    }

    private static void SetGameObjectLayer(Transform go, int layer)
    {
        go.gameObject.layer = (int)layer;

        int _count = go.childCount;
        // Recurses into each child that has children, so every descendant gets the layer.
        for (int _index = 0; _index < _count; _index++)
        {
            go.GetChild(_index).gameObject.layer = (int)layer;
            if (go.GetChild(_index).childCount != 0)
            {
                SetGameObjectLayer(go.GetChild(_index), (int)layer);
            }
        }
    }

    public void Finished()
    {
        if (needPlaySound)
        {
            Show(false);
        }
        else
        {
            Object.Destroy(gameObject);
        }
    }
    #endregion
}
