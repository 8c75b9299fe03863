/*
 * Unity component. On Start it places its object by the scaled screen aspect ratio, and
 * handleResult turns a payment result string into a recharge success or failure on DataPool.
 */
using UnityEngine;

public class JavaInterfaceData : MonoBehaviour
{
    void Start()
    {
        UIRoot root = FindObjectOfType<UIRoot>();
        if (root != null)
        {
            float staticHeight = root.manualHeight;
            // The scale maps screen pixels to the UIRoot manual height. With manualHeight 720 on a
            // 2560x1440 screen, scale is 0.5, height is 720 and width is 1280.
            float scale = (float)staticHeight / (float)Screen.height;
            float height = Mathf.CeilToInt(Screen.height * scale);
            float width = Mathf.CeilToInt(Screen.width * scale);
            Debug.Log("height = " + height);
            Debug.Log("width = " + width);
            // The x coordinate is the aspect ratio, so on that screen the object sits at (1.778,
            // -1, 0). Without a UIRoot the position stays unchanged.
            transform.position = new Vector3((float)width / height, -1, 0);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// 支付结果回调
    /// </summary>
    /// <param name="details"></param>
    public void handleResult(string details)
    {
        // When GetHaveApkPay is false, the stored payment is completed whatever details contains.
        if (!DataPool.GetHaveApkPay())
        {

            DataPool.Instance.RechargeDone(DataPool.Instance.rmbPayArg);
        }
        else
        {
            // With no pending rmbPayArg the result is ignored. Only the string "1" counts as
            // success, and any other text, including an empty string, calls RechargeFailed.
            if (DataPool.Instance.rmbPayArg != null)
            {
                if (details == "1")
                {
                    DataPool.Instance.RechargeDone(DataPool.Instance.rmbPayArg);
                }
                else
                {
                    DataPool.Instance.RechargeFailed(DataPool.Instance.rmbPayArg);
                }
            }
        }
    }
}
