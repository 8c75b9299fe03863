/*
 * Keeps one UI panel at a time in front of a full-screen input-blocking mask, with a stack for
 * nested requests. AddFocusPanel restores the current focused panel's depth, pushes it onto
 * focusPanelList, and raises the new one. DecFocusPanel restores the current one and raises the
 * last pushed panel again. focusCount tracks open requests, and the mask fades in when the count
 * becomes positive and out when it drops to zero or below.
 */
using System.Collections.Generic;
using UnityEngine;

// ボタン操作のキャンセル管理
public class InteractiveManager : SingletonBehaviour<InteractiveManager>
{
    /// <summary>
    /// The mask panel is set to depth 49, one below this, so only the focused panel draws above the
    /// mask and takes its input.
    /// </summary>
    private const int FOCUS_PANEL_DEPTH = 50;
    [SerializeField] private Color MaskColor;

    private UITexture maskTexture; // UIマスクのテクスチャ
    private UIPanel maskPanel; // UIマスクのパネル
    private bool maskIsActive = false; // マスク処理が有効か
    private int focusCount = 0; // フォーカス数(操作不可パネルの数)
    private UIPanel focusOldPanel; // 以前に操作不可だったパネル
    /// <summary>
    /// Only one depth is held, so the current panel is always restored before another panel is
    /// raised and overwrites it.
    /// </summary>
    private int focusPanelDepth = 0; // 以前に操作不可だったパネルのDepth
    private List<UIPanel> focusPanelList = new List<UIPanel>(); // フォーカスがあったパネルのリスト

    public static int Focus // 操作不可数
    {
        get { return Instance.focusCount; }
    }

    // フォーカスをパネルに与える
    public static void AddFocusPanel(UIPanel addPanel)
    {
        // A null panel returns before the count changes, so it needs no matching DecFocusPanel
        // call.
        if (addPanel == null)
        {
            return;
        }

        // Example: panel A at depth 10 is added, so it goes to 50 and the count is 1. Adding B at
        // depth 20 pushes A, restores A to 10 and raises B, and the count is 2.
        if (null != Instance.focusOldPanel)
        {
            Instance.focusPanelList.Add(Instance.focusOldPanel);
            Instance.RestorePanel(Instance.focusOldPanel);
        }

        Instance.FocusPanel(addPanel);

        Instance.focusCount++;
        if ((Focus > 0) && (false == Instance.maskIsActive))
        {
            Instance.SwitchMask(true);
        }
    }

    // フォーカスを解除
    public static void DecFocusPanel()
    {
        if (null != Instance.focusOldPanel)
        {
            Instance.RestorePanel(Instance.focusOldPanel);
        }

        // Continuing the example: B returns to 20, A is raised again with 10 recorded, and the
        // count drops to 1.
        int focusPanelCount = Instance.focusPanelList.Count;
        if (0 != focusPanelCount)
        {
            if (null != Instance.focusPanelList[focusPanelCount - 1])
            {
                Instance.FocusPanel(Instance.focusPanelList[focusPanelCount - 1]);
            }

            Instance.focusPanelList.RemoveAt(focusPanelCount - 1);
        }

        // The count drops on every call, even when no panel was focused.
        Instance.focusCount--;
        if ((Focus <= 0) && (true == Instance.maskIsActive))
        {
            Instance.SwitchMask(false);
        }
    }

    // パネルのDepthを操作
    private void FocusPanel(UIPanel panel)
    {
        focusPanelDepth = panel.depth;
        panel.depth = FOCUS_PANEL_DEPTH;

        focusOldPanel = panel;
    }

    // パネルのDepthを戻す
    private void RestorePanel(UIPanel panel)
    {
        panel.depth = focusPanelDepth;

        Instance.focusOldPanel = null;
    }

    // マスクのONOFF
    private void SwitchMask(bool _switch)
    {
        // UIマスク生成
        if (null == maskTexture)
        {
            // The mask is built lazily on first use and reused afterward.
            maskPanel = new GameObject("Mask Object").AddComponent<UIPanel>();
            maskPanel.transform.SetParent(UI_Manager.UIRoot.transform);
            maskPanel.transform.localScale = Vector3.one;
            maskPanel.gameObject.layer = GlobalDefine.uiLayer;

            maskTexture = new GameObject("Texture").AddComponent<UITexture>();
            maskTexture.transform.SetParent(maskPanel.transform);
            maskTexture.transform.localScale = Vector3.one;

            // A one-pixel texture in MaskColor is stretched by the anchors below to cover the
            // whole UI root.
            Texture2D _tex = new Texture2D(1, 1);
            _tex.name = "Mask Texture";
            _tex.SetPixel(0, 0, MaskColor);
            _tex.Apply();

            maskTexture.mainTexture = _tex;
            maskTexture.type = UIBasicSprite.Type.Sliced;

            maskTexture.SetAnchor(UI_Manager.UIRoot.gameObject, 0, 0, 0, 0);
            maskTexture.leftAnchor.Set(0f, 0f);
            maskTexture.rightAnchor.Set(1f, 0f);
            maskTexture.topAnchor.Set(1f, 0f);
            maskTexture.bottomAnchor.Set(0f, 0f);

            // The collider sized to the texture is what catches clicks meant for panels beneath
            // the mask.
            maskTexture.gameObject.AddComponent<BoxCollider>();
            maskTexture.ResizeCollider();
        }

        // マスクのフェード
        if (_switch)
        {
            maskPanel.depth = 49;
            maskPanel.gameObject.SetActive(true);
            UI_Manager.CreatePanelAlphaFade(maskPanel.gameObject, 0f, 1f, 0.25f, 0f, AnimationCurve.Linear(0f, 0f, 1f, 1f), null);
            maskIsActive = true;
        }
        else
        {
            UI_Manager.CreatePanelAlphaFade(maskPanel.gameObject, 1f, 0f, 0.25f, 0f, AnimationCurve.Linear(0f, 0f, 1f, 1f),
            () =>
            {
                // The object is hidden only after the fade finishes, so the fade-out stays
                // visible.
                maskPanel.gameObject.SetActive(false);
            });
            // The flag clears at once, so a new focus during the fade-out starts a fade-in again.
            maskIsActive = false;
        }
    }
}
