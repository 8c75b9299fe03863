/*
 * Sizes this object's UITexture to fill the screen in UIRoot units: scale is activeHeight /
 * Screen.height, so activeHeight 540 on 1920x1080 gives 960x540.
 */
using UnityEngine;

public class SetTextureSize : MonoBehaviour
{
    void Start()
    {
        UITexture texture = GetComponent<UITexture>();
        if (texture != null)
        {
            UIRoot uiRoot = GameObject.FindObjectOfType<UIRoot>();
            if (uiRoot != null)
            {
                float _scale = (float)uiRoot.activeHeight / (float)Screen.height;
                int _pixelHeight = Mathf.CeilToInt(Screen.height * _scale);
                int _pixelWidth = Mathf.CeilToInt(Screen.width * _scale);
                texture.width = _pixelWidth;
                texture.height = _pixelHeight;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
