/*
 * Drives the skill panel's visuals. Its close button is forwarded as ClickCloseButtonEvent, and
 * Show and Hide replay their tweens from the start. OnHideEnd deactivates the panel, returns to
 * the avatar choice panel and clears its mask, while OnShowEnd only clears the mask. BuySkillPopup
 * opens an unlock dialog for one skill and unlocks that cell when the purchase succeeds.
 */
using System;
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;


namespace VeldaRel.ArmourWarrior.UI
{
public class SkillView : MonoBehaviour
{

	public UIButton CloseButton;				//关闭按钮
	public TweenPosition ShowAnimation;			//播放显示动画
	public TweenPosition HideAnimatioin;		//动画
	

	#region event
	public event EventHandler ClickCloseButtonEvent;	//click close button
	#endregion
	

	private void Start()
	{
		// Added in Start and removed in OnDestroy, so the handler lives as long as the view.
		EventDelegate.Add(CloseButton.onClick, OnClickeCloseButton);
	}

	private void OnDestroy()
	{
		EventDelegate.Remove(CloseButton.onClick, OnClickeCloseButton);
	}
	
	public void Reset()
	{
		ShowAnimation.enabled = false;
		HideAnimatioin.enabled = false;
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		// Turning the tween off and on and resetting it makes it replay from its start on every
		// call, even mid-play.
		ShowAnimation.enabled = false;
		ShowAnimation.enabled = true;
		ShowAnimation.ResetToBeginning();
		
	}
	
	public void Hide()
	{
		
		HideAnimatioin.enabled = false;
		HideAnimatioin.enabled = true;
		HideAnimatioin.ResetToBeginning();
	}

	public void OnHideEnd()
	{
		gameObject.SetActive(false);

		
		UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).BackToAvatarChoicePanel();
		UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).ShowBigMask2(false);
	}

	public void OnShowEnd()
	{
		UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).ShowBigMask2(false);
	}



	private void OnClickeCloseButton()
	{
		if(ClickCloseButtonEvent != null)
		{
			ClickCloseButtonEvent(this, new EventArgs());
		}
	}

	public void BuySkillPopup(int skillId , SkillCellViewModel skillCell)
	{
		int skillID = skillId; 
		SkillCellViewModel viewModel = skillCell;
		UI_Dialog ui_dialog = UI_Dialog.Show(string.Empty, UI_Dialog.ButtonType.UnLockSkill, false, skillID);
		CPlayerPropValues playerProp = new CPlayerPropValues();
		playerProp.ID = SheetManager.SkillProp.FindByID(skillID).AvatarID;
		// The skill's cell is selected while the dialog is open.
		viewModel.View.SkillToggle.isChecked = true;
		ui_dialog.AvatarBuyCallBack = () =>
		{
			// If BuySkill returns true, the cell unlocks at once. The lambda passed to it buys
			// again with no further callback and then unlocks. Both paths pass false, so no
			// navigate statistic is logged.
			bool isSuccess = CommonFunc.BuySkill (playerProp, skillID, -9999, ()=>{CommonFunc.BuySkill (playerProp, skillID, -9999, null); viewModel.SkillUnlock(false);});
			if(isSuccess)
			{
				viewModel.SkillUnlock(false);
			}
		};
		ui_dialog.CloseCallback = () =>
		{
		};
	}


	
}

}//end namespace
