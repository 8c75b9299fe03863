using UnityEngine;

public class ItemIntr : MonoBehaviour {

	public UILabel item1Dis;
	public UILabel item2Dis;

	// Use this for initialization
	void Start () {

		item1Dis.text = SheetManager.Item.FindByID (1).Name;
		item2Dis.text = SheetManager.Item.FindByID (2).Name;
	}

	public void OnShowButtonClick()
	{
        // Opening the panel sets activeF true (the back key is ignored) and Hide sets it false.
        AndroidBackButtonClick.activeF = true;
		gameObject.SetActive (true);
	}

	public void Hide()
	{
		AndroidBackButtonClick.activeF = false;
		gameObject.SetActive (false);
	}



	
}
