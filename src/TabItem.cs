/*
 * Switches a tab between selected and unselected. Selected shows selectObj and selectView and
 * hides noSelectObj; unselected does the reverse. Start applies the isSelect value set in the
 * inspector.
 */
using UnityEngine;

public class TabItem : MonoBehaviour
{

	public GameObject selectObj;
	public GameObject noSelectObj;
	public GameObject selectView;
	public bool isSelect;

	// Use this for initialization
	void Start () {
		Init (isSelect);
	}

	public void Init(bool isUse)
	{
		if (!isUse) {
			isSelect = false;
			SetNoSelect ();
		} else {
			isSelect = true;
			SetSelect ();
		}
	}

	public void SetSelect()
	{
		selectObj.SetActive (true);
		selectView.SetActive (true);
		noSelectObj.SetActive (false);
	}

	public void SetNoSelect()
	{
		selectObj.SetActive (false);
		selectView.SetActive (false);
		noSelectObj.SetActive (true);
	}


}
