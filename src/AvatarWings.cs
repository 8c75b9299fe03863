using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色展示翅膀
/// </summary>
public class AvatarWings : MonoBehaviour
{
    public Transform m_parent;

    // 翅膀预设表 <角色ID，翅膀预设>
    private Dictionary<int, GameObject> m_wings;

    // 当前展示的翅膀
    private GameObject m_currentWings;

    private void Awake()
    {
        m_wings = new Dictionary<int, GameObject>();
    }

    /// <summary>
    /// 展示翅膀 
    /// </summary>
    /// <param name="_avatarID">角色ID</param>
    /// <param name="_usePrefabTransformSetting">使用预设的动画面板的设定</param>
    public void ShowWings(int _avatarID, bool _usePrefabTransformSetting = true)
    {
        // disable the current wing ob
        if (m_currentWings != null)
        {
            m_currentWings.SetActive(false);
        }

        // create the target wing
        if (!m_wings.ContainsKey(_avatarID))
        {
            // The wings are built once per avatar, and later calls reuse them along with the
            // transform choice made at creation.
            CreateWings(_avatarID, _usePrefabTransformSetting);
        }

        // enable the target wing
        m_currentWings = m_wings[_avatarID];
        m_currentWings.SetActive(true);
    }

    /// <summary>
    /// 隐藏当前翅膀
    /// </summary>
    public void HideWings()
    {
        if (null != m_currentWings)
        {
            m_currentWings.SetActive(false);
        }
    }

    private void CreateWings(int _avatarID, bool _usePrefabTransformSetting)
    {
        // wing data
        SheetManager.WingsRow _avatarWings = SheetManager.Wings.FindByAvatarID_Level(_avatarID, 1);
        GameObject _wingPrefab = SingletonBehaviour<DataPool>.Instance.GetWingsPrefab(_avatarWings.sModelName1);

        // create wings ob
        GameObject _wings = Instantiate(_wingPrefab) as GameObject;

        // transform setting
        _wings.transform.SetParent(m_parent);

        // True copies the prefab's own transform, and false resets the local transform to identity.
        if (!_usePrefabTransformSetting)
        {
            _wings.transform.localPosition = Vector3.zero;
            _wings.transform.localScale = Vector3.one;
            _wings.transform.localRotation = Quaternion.identity;
        }
        else
        {
            _wings.transform.localPosition = _wingPrefab.transform.localPosition;
            _wings.transform.localScale = _wingPrefab.transform.localScale;
            _wings.transform.localRotation = _wingPrefab.transform.localRotation;
        }

        // store
        m_wings.Add(_avatarID, _wings);
    }
}
