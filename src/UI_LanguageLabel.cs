/*
 * Sets the label once in Awake to the text CommonFunc.getCN returns for key, plus the optional
 * ending; an empty key leaves the label's own text untouched.
 */
using UnityEngine;

/// <summary>
/// 使用多国语言系统的脚本
/// 会根据系统语言或者用户设置的语言选择对应的文字
/// </summary>
[RequireComponent(typeof(UILabel))]
public sealed class UI_LanguageLabel : MonoBehaviour {
    [SerializeField]
    private string key;

    /// <summary>
    /// 文字后面给出的符号
    /// </summary>
    [SerializeField]
    private string ending;

    [SerializeField]
	private UILabel label;

    void Reset()
    {
        label = GetComponent<UILabel>();
    }

	void Awake()
	{
		if (string.IsNullOrEmpty (key))
		{
			return;
		}

        label.text = CommonFunc.getCN(key);

        if (!string.IsNullOrEmpty(ending))
        {
            label.text += ending;
        }

	}
}
