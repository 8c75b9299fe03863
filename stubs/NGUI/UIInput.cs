// Replacement for NGUI written for this project: UIInput, an editable text value.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";

    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}
