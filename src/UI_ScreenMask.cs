using UnityEngine;

/// <summary>
/// 屏幕蒙板.
/// </summary>
public class UI_ScreenMask : SingletonBehaviour<UI_ScreenMask> {
}
