/*
 * Anchors this object's UIWidget to the scene's UIRoot and sets a fixed absolute offset for each
 * of the four edges. Start applies the inspector values topA to rightA, and SetAnchor applies
 * values passed in at runtime.
 */
using UnityEngine;

public class AnchorsOption : MonoBehaviour
{
    public int topA;
    public int bottomA;
    public int leftA;
    public int rightA;

	// Use this for initialization
	void Start ()
	{
	    UIRoot uiRoot = FindObjectOfType<UIRoot>();
        UIWidget uiWidget = GetComponent<UIWidget>();
        // The target is set first, so the absolute offsets that follow are measured from the
        // root's edges. The code needs a UIRoot in the scene and a UIWidget on this object.
        uiWidget.SetAnchor(uiRoot.transform);
        uiWidget.topAnchor.absolute = topA;
        uiWidget.bottomAnchor.absolute = bottomA;
        uiWidget.leftAnchor.absolute = leftA;
        uiWidget.rightAnchor.absolute = rightA;
	}

    public void SetAnchor(int top, int bottom, int left, int right)
    {
        UIRoot uiRoot = FindObjectOfType<UIRoot>();
        UIWidget uiWidget = GetComponent<UIWidget>();
        uiWidget.SetAnchor(uiRoot.transform);
        // The arguments go straight onto the anchors and are not copied into topA to rightA.
        uiWidget.topAnchor.absolute = top;
        uiWidget.bottomAnchor.absolute = bottom;
        uiWidget.leftAnchor.absolute = left;
        uiWidget.rightAnchor.absolute = right;
    }
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
