/*
 * Keeps a fixed pool of floating damage-number labels as children of this object. Start
 * instantiates CreateCount copies of HPLabelPrefab and parks them far above the scene. UseHPLabel
 * hands the first idle child a target and a value. Each CostHPLabel then moves itself and clears
 * its own isWork flag, which puts it back in the pool. When every child is busy, the request is
 * dropped.
 */
using UnityEngine;

public class CostHPFloat : SingletonBehaviour<CostHPFloat>
{
    public GameObject HPLabelPrefab;
    public int CreateCount;
    public float DistenceY;
    public float moveSpeed;
    // Use this for initialization
    void Start()
    {
        InitCostHPLabel();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始化掉血数字
    /// </summary>
    void InitCostHPLabel()
    {
        for (int i = 0; i < CreateCount; i++)
        {
            GameObject go = Instantiate(HPLabelPrefab) as GameObject;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            go.transform.position = Vector3.up * 1000;
        }
    }
    /// <summary>
    /// 使用掉血数字
    /// </summary>
    /// <param name="target">掉血目标transform</param>
    /// <param name="value">血量</param>
    public void UseHPLabel(Transform target, int value)
    {
        CostHPLabel cost = GetUnuseHPLabel();
        if (cost == null)
        {
            return;
        }
        cost.isWork = true;
        cost.target = target;
        UILabel costLabel = cost.transform.GetComponent<UILabel>();
        // Only the magnitude is shown, so -35 and 35 both display as 35.
        costLabel.text = Mathf.Abs( value).ToString();
    }

    /// <summary>
    /// 寻找未使用的数字
    /// </summary>
    /// <returns></returns>
    CostHPLabel GetUnuseHPLabel()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            CostHPLabel cost = transform.GetChild(i).GetComponent<CostHPLabel>();
            // A child is free while isWork is false; UseHPLabel sets the flag right after this
            // returns.
            if (!cost.isWork)
            {
                return cost;
            }
        }
        return null;
    }
}
