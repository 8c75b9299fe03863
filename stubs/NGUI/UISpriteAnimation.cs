// Replacement for NGUI written for this project: UISpriteAnimation; with no atlas frames here, it only restarts its frame count.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    int mIndex;

    public void ResetToBeginning() { mIndex = 0; }
}
