/*
 * Abstract base giving every panel a Show, Hide and Refresh contract.
 */
using UnityEngine;

public abstract class UI_BasePanel : MonoBehaviour
{
    public abstract void Show();

    public abstract void Hide();

    public abstract void Refresh();
}
