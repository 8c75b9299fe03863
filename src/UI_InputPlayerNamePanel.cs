/*
 * Lets a new player pick a name, prefilled with a random one, and moves on to the next scene once
 * the name passes checks. Start wires the buttons, logs a statistics event and rolls the first
 * name. OK rejects an empty name or one containing blocked words with a hint; otherwise it saves
 * the name and changes scene.
 */
using UnityEngine;

public class UI_InputPlayerNamePanel : UI_BasePanel
{
	public UIButton m_randButton;
	public UIButton m_okButton;
	public UIInput m_lbName;

	private void Start()
	{
		EventDelegate.Add(m_randButton.onClick, new EventDelegate.Callback(this.OnRandClick));
		EventDelegate.Add(m_okButton.onClick, new EventDelegate.Callback(this.OnOKClick));
		StatisticsManager.onEvent("ShowInputPlayerName");
		this.OnRandClick();
	}

	private void OnCloseClick()
	{
		this.Hide();
	}

	private void OnRandClick()
	{
		SheetManager.RandNameXinRow[] all = SheetManager.RandNameXin.GetAll();
		SheetManager.RandNameMingRow[] all2 = SheetManager.RandNameMing.GetAll();
		// Takes one random row from each of the two name tables and joins them. The int overload
		// of Range excludes its upper bound, so indices stay in 0..Length-1.
		string value = all[UnityEngine.Random.Range(0, all.Length)].names + all2[UnityEngine.Random.Range(0, all2.Length)].names;
		this.m_lbName.value = value;
	}

	private void OnOKClick()
	{
		string value = this.m_lbName.value;
		// Only the empty string is rejected here; whitespace goes on to the blocked-word check.
		if (value.Length == 0)
		{
			UI_Hint.Show(CommonFunc.getCN("InputNameEmpty"), UI_Hint.IconType.Exclamation);
		}
		else if (ForbiddenNameManager.Instance().HasBlockWords(value))
		{
			UI_Hint.Show(CommonFunc.getCN("InputNameForbidden"), UI_Hint.IconType.Exclamation);
		}
		else
		{
			DataPool.Player.SetPlayerName(value);
			StatisticsManager.onEvent("ClickInputPlayerName");
			SingletonBehaviour<SceneSwitch>.Instance.ChangeScene(new PreloadSceneData(4, null, false, 0), false);
		}
	}

	public override void Show()
	{
		this.Refresh();
		UI_Manager.CreatePanelAlphaFade(this.gameObject, 0f, 1f, 0.25f, 0f, SingletonBehaviour<UI_Manager>.Instance.m_panelIn_0, null);
		this.gameObject.SetActive(true);
	}

	public override void Hide()
	{
		// Unlike the other panels' Hide, this passes no completion callback, so the object stays
		// active after the fade.
		UI_Manager.CreatePanelAlphaFade(this.gameObject, 1f, 0f, 0.25f, 0f, SingletonBehaviour<UI_Manager>.Instance.m_panelOut_0, null);
	}

	public override void Refresh()
	{
	}
}
