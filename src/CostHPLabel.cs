using UnityEngine;

/// <summary>
/// One pooled damage label; while isWork is set it follows its target and rises until it has moved
/// the pool's DistenceY.
/// </summary>
public class CostHPLabel : MonoBehaviour {
    public Camera uiCamera;
    /// <summary>
    /// 掉血目标
    /// </summary>
    public Transform target;
    /// <summary>
    /// 是否正在使用
    /// </summary>
    public bool isWork;
    private float distenceY;
	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        if (isWork)
        {
            HPLabelMove();
        }
    }

    /// <summary>
    /// 掉血数字ui位置来回
    /// </summary>
    void HPLabelMove()
    {
        // Moves by moveSpeed every frame, so the rise speed depends on frame rate.
        distenceY += CostHPFloat.Instance.moveSpeed;
        //捕获目标位置
        if (target == null)
        {
            ResetHPLabel();
            return;
        }
        Vector3 postion = Camera.main.WorldToScreenPoint(target.position);
        postion = uiCamera.ScreenToWorldPoint(postion);
        //移动ui位置
        transform.position = new Vector3(postion.x, postion.y + 0.2f + distenceY, 0);
        //达到位移值返回init位置
        if (distenceY >= CostHPFloat.Instance.DistenceY)
        {
            ResetHPLabel();
        }
    }

    /// <summary>
    /// 重置掉血数字位置
    /// </summary>
    void ResetHPLabel()
    {
        transform.position = Vector3.up * 1000;
        isWork = false;
        distenceY = 0;
    }
}
