/*
 * Fills a store tile for a gold, diamond or gift pack from the Store or Activity sheet row with
 * the given id, then wires its buy button. SetBoxConfig first hides every optional view, so only
 * the views chosen for that type show. It also stores the type and id for BuyButtonClick to use
 * later. Prices under ten (under six for gifts) build a Label_ sprite name from the number; higher
 * prices go through ReturnNumberIcon.
 */
using System;
using UnityEngine;

public class StoreBoxConfig : MonoBehaviour
{

	public UIButton buyButton;
	//礼包icon
	public UITexture giftIcon;

	public GameObject moneyView;
	//标题
	public UISprite titleText;
	//礼包物体icon
	public UISprite itemIcon;

	public GameObject rewardSingle;
	//奖励icon
	public UISprite rewardIcon;
	public UILabel rewardMoney;

	public GameObject rewardBoth;
	public UILabel goldText;
	public UILabel diamondText;

	//整数金额
	public UISprite sixYuan;
	//其他金额
	public UISprite othersYuan;


	private WealthData.Type _boxType;

	private int _id;
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	void InitGameObject()
	{
		giftIcon.gameObject.SetActive(false);
		moneyView.SetActive(false);
		rewardBoth.SetActive(false);
		rewardSingle.SetActive(false);
		sixYuan.gameObject.SetActive(false);
		othersYuan.gameObject.SetActive(false);
	}
	

	public void SetBoxConfig(WealthData.Type type, int id)
	{
		_id = id; _boxType = type;
		InitGameObject();

		if (type == WealthData.Type.Gold) {
			SheetManager.StoreRow _storeTable = SheetManager.Store.FindByID(id);
			GoldBox(_storeTable);
		} else if(type == WealthData.Type.Diamond){
			SheetManager.StoreRow _storeTable = SheetManager.Store.FindByID(id);
			DiamondBox(_storeTable);
		} else if(type == WealthData.Type.Gift){
			SheetManager.ActivityRow _storeTable = SheetManager.Activity.FindByID(id);
			GiftBox(_storeTable);
           
		}else{
			Debug.LogWarning("未处理类传型来了");
			return;
		}
		// Only the three handled types reach this line; an unknown type returns above without
		// adding a click handler.
		EventDelegate.Add(buyButton.onClick, BuyButtonClick);
	}
	





	void GoldBox(SheetManager.StoreRow row)
	{

		moneyView.SetActive (true);
		rewardSingle.SetActive (true);
		titleText.spriteName = row.Name;
		itemIcon.spriteName = row.Resource;
		rewardIcon.spriteName = "IconGold";
		rewardMoney.text = row.GoldCount.ToString ();
		// Example: an RMB of 6 gives the sprite Label_6, while an RMB of 30 gives Label_30 through
		// ReturnNumberIcon.
		if (row.RMB < 10) {
			sixYuan.gameObject.SetActive (true);
			sixYuan.spriteName = string.Format ("Label_{0}", row.RMB);
		} else {
			othersYuan.gameObject.SetActive (true);
			othersYuan.spriteName = ReturnNumberIcon (row.RMB);
		}
	}


	void DiamondBox(SheetManager.StoreRow row)
	{
		moneyView.SetActive (true);
		// A nonzero GoldCount means the pack gives both gold and diamonds, so the two-value view
		// is shown instead of the single icon.
		if (row.GoldCount != 0) {
			rewardBoth.SetActive (true);
			goldText.text = row.GoldCount.ToString ();
			diamondText.text = row.RMBCount.ToString ();
		} else {
			rewardSingle.SetActive (true);
			rewardIcon.spriteName = "IconDiamond";
			rewardMoney.text = row.RMBCount.ToString ();
		}

		titleText.spriteName = row.Name;
		itemIcon.spriteName = row.Resource;
		
		if (row.RMB < 10) {
			sixYuan.gameObject.SetActive (true);
			sixYuan.spriteName = string.Format ("Label_{0}", row.RMB);
		} else {
			othersYuan.gameObject.SetActive (true);
			othersYuan.spriteName = ReturnNumberIcon (row.RMB);
		}
	}


	void GiftBox(SheetManager.ActivityRow row)
	{
		giftIcon.gameObject.SetActive (true);
		string _iconText = string.Empty;
		_iconText = row.ImageName;
        
		
		giftIcon.mainTexture = Resources.Load<Texture> (string.Format ("UI/Assets/NewPic/{0}", _iconText));
		
		// ID 6 never takes the direct path, and below it gets the fixed sprite Label_0.1 in place
		// of ReturnNumberIcon's result.
		if (row.Price<6 && row.ID!=6) {
			sixYuan.gameObject.SetActive (true);
			sixYuan.spriteName = string.Format ("Label_{0}", row.Price);
		} else {
			othersYuan.gameObject.SetActive (true);
			othersYuan.spriteName = ReturnNumberIcon (row.Price);
			
			if(row.ID == 6)
			{
				othersYuan.spriteName = "Label_0.1";
			}
		}
	}


	public void BuyButtonClick()
	{
		if (_boxType == WealthData.Type.Gold) {
			BuyGold ();    
		} else if (_boxType == WealthData.Type.Diamond) {
			BuyDiamond ();
		}else{
			// Any type other than Gold or Diamond, Gift included, buys through CommonFunc by the
			// stored id.
			CommonFunc.BuyGiftByID(_id);
		}
	}





	void  BuyGold()
	{
		SheetManager.StoreRow _storeRow = SheetManager.Store.FindByID (_id);
		// Gold passes 2 as the first argument and diamond passes 1, each followed by the row's
		// commodity_idx and RMB price.
		SingletonBehaviour<DataPool>.Instance.RechargeBegin (2, _storeRow.commodity_idx, _storeRow.RMB, 0);
	}
	
	void BuyDiamond()
	{
		SheetManager.StoreRow _storeRow = SheetManager.Store.FindByID (_id);
		SingletonBehaviour<DataPool>.Instance.RechargeBegin (1, _storeRow.commodity_idx, _storeRow.RMB, 0);
	}
	
	void BuyGift(int id)
	{
		SheetManager.ActivityRow _giftRow = SheetManager.Activity.FindByID (id);
		SingletonBehaviour<DataPool>.Instance.RechargeBegin (4, _giftRow.ID, _giftRow.Price, 0);
	}

    //整数价格转成图标
	public static string ReturnNumberIcon(int num)
	{
		// Only 10, 15, 20, 25 and 30 have a sprite; any other value, such as 12, returns an empty
		// string.
		string _path = string.Empty;
		if (num == 10) {
			_path = "Label_10";
		}
		
		if (num == 15) {
			_path = "Label_15";
		}
		
		if (num == 20) {
			_path = "Label_20";
		}
		
		if (num == 25) {
			_path = "Label_25";
		}
		
		if (num == 30) {
			_path = "Label_30";
		}
		return _path;
	}


}
