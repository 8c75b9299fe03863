using UnityEngine;

public class ItemIntr : MonoBehaviour {

	public UILabel item1Dis;
	public UILabel item2Dis;

	// Use this for initialization
	void Start () {

		item1Dis.text = SheetManager.StaticTable.FindByID (1).Name;
		item2Dis.text = SheetManager.StaticTable.FindByID (2).Name;
	}

	public void OnShowButtonClick()
	{
        // Opening the panel sets canClick true and Hide sets it false.
        AndroidBackButtonClick.canClick = true;
		gameObject.SetActive (true);
	}

	public void Hide()
	{
		AndroidBackButtonClick.canClick = false;
		gameObject.SetActive (false);
	}



	
}
