/*
 * Drives one avatar card on the level detail panel. Init fills the photo, rank frame,
 * recommended-level text and combat power for an avatar ID, and the card then keeps its bottom
 * buttons, price and recommendation effects in step with the player's data. Button clicks go to
 * the owning UI_LevelDetailPanel, which shares its buttonDisabled flag with every card to block
 * overlapping actions. The panel calls back into SetBottomButtons, SetRecommendTag,
 * ShowOrHideRecommendTag and OnLevelUpSuccess as the team changes. SetBottomButtons always ends in
 * UpdatePrice, so the price matches whichever button is visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AvatarViewComponent : MonoBehaviour
{
    private const string KAPO_PHOTO_SPRITE_NAME = "PicKapo";
    private const string ALUOYI_PHOTO_SPRITE_NAME = "PicAluoyi";
    private const string AIGESHI_PHOTO_SPRITE_NAME = "PicAigeshi";
    private const string RUIFU_PHOTO_SPRITE_NAME = "PicRuifu";
    private const string ZHANSHUAI_PHOTO_SPRITE_NAME = "PicZhanshuai";
    private const string GOLD_PRICE_TYPE_SPRITE_NAME = "IconGold";
    private const string DIAMOND_PRICE_TYPE_SPRITE_NAME = "IconDiamond";

    public UI_LevelDetailPanel panel;

    public UISprite photoSprite;
    public UISprite maxLevelSprite;
    public UISprite rankSprite;
    public UISprite rankBackgroundSprite;
    public UISprite priceTypeSprite;
    public UILabel priceLabel;
    public UILabel recommendLevelLabel;
    public WeaponPropertyItem battlePointLabel;
    public UIButton levelupBtn;
    public UIButton useBtn;
    public GameObject recommendEffect;
    public GameObject recommendEffectLoop;

    /// <summary>
    /// Seconds the one-shot recommend effect plays before WaitAndPlayRecommendLoopEffect swaps it
    /// for the looping one.
    /// </summary>
    public float waitPlayRecommendLoopEffectTime;

    /// <summary>
    /// Avatar ID this card shows; the panel matches cards to avatars by comparing against this
    /// field.
    /// </summary>
    public int curID;

    void Awake()
    {
        EventDelegate.Add(levelupBtn.onClick, OnLevelupClick);
        EventDelegate.Add(useBtn.onClick, OnUseClick);
    }

    void OnDestroy()
    {
        // Stops a pending WaitAndPlayRecommendLoopEffect so it cannot touch the effect objects
        // after the card is destroyed.
        StopAllCoroutines();
    }

    public void Init(int id, int level)
    {
        curID = id;
        SetPhoto();
        SetRank();
        // A freshly initialised card starts in the not-in-team state; the panel's InitUsedAvatar
        // later flips cards whose avatar sits in a team slot.
        SetBottomButtons(false);
        SetRecommendTag(false);
        SetBattlePoint();
        recommendLevelLabel.text = level.ToString() + "级";
    }

    public void SetBattlePoint(bool animation = true)
    {
        var data = DataPool.Player.GetAvatar(curID);
        if(data == null)
        {
            // Avatars the player does not own have no stored data, so a fresh AvatarData for the
            // ID is built just to read a combat power to display.
            data = new AvatarData(curID);
        }
        battlePointLabel.SetValue(data.GetCombatPower(), animation);
    }

    private void SetPhoto()
    {
        string photoName = null;
        // IDs 1 to 5 each map to one photo; any other ID leaves photoName null, and that null is
        // assigned to the sprite.
        switch (curID)
        {
            case 1:
                photoName = KAPO_PHOTO_SPRITE_NAME;
                break;
            case 2:
                photoName = ALUOYI_PHOTO_SPRITE_NAME;
                break;
            case 3:
                photoName = AIGESHI_PHOTO_SPRITE_NAME;
                break;
            case 4:
                photoName = RUIFU_PHOTO_SPRITE_NAME;
                break;
            case 5:
                photoName = ZHANSHUAI_PHOTO_SPRITE_NAME;
                break;
        }
        photoSprite.spriteName = photoName;
    }

    /// <summary>
    /// The isUnlocked argument is true when the panel has just put this avatar into a team slot and
    /// false when it leaves one. Separately, isUnlock asks DataPool whether the player owns the
    /// avatar. Use shows unless the card is in the team and owned. Levelup shows only when it is in
    /// the team, owned and below max level. Max-level shows only when it is in the team, owned and
    /// at max. Example: an owned in-team avatar at max level shows only maxLevelSprite.
    /// </summary>
    public void SetBottomButtons(bool isUnlocked)
    {
        bool canLevelup = false;
        bool isUnlock = DataPool.IsAvatarUnlocked(curID);

        if (isUnlocked)
        {
            var avatarData = DataPool.Player.GetAvatar(curID);
            if(avatarData != null)
            {
                // canLevelup stays false when the avatar has no data or the isUnlocked argument is
                // false, so the levelup button cannot appear in those cases.
                canLevelup = (int)avatarData.Level < AvatarData.GetMaxLevel();
            }
        }
        useBtn.gameObject.SetActive(!isUnlocked || !isUnlock);
        levelupBtn.gameObject.SetActive(isUnlocked && canLevelup && isUnlock);
        maxLevelSprite.gameObject.SetActive(isUnlocked && !canLevelup && isUnlock);

        UpdatePrice(isUnlocked);
    }

    public void SetRecommendTag(bool enabled)
    {
        recommendEffect.SetActive(enabled);
        // The loop effect is always hidden first; when enabled, the coroutine turns it on only
        // after the one-shot effect has had its wait time.
        recommendEffectLoop.SetActive(false);
        if(enabled)
        {
            StartCoroutine(WaitAndPlayRecommendLoopEffect());
        }
    }

    IEnumerator WaitAndPlayRecommendLoopEffect()
    {
        yield return new WaitForSeconds(waitPlayRecommendLoopEffectTime);
        recommendEffect.SetActive(false);
        recommendEffectLoop.SetActive(true);
    }

    private void SetRank()
    {
        var basicRow = SheetManager.AvatarBasic.FindByID(curID);
        // Assumes the sheet has a row for curID; the Evaluate value picks both the rank icon and
        // its background.
        rankSprite.spriteName = CommonFunc.GetEvaluateSpriteName(basicRow.Evaluate);
        rankBackgroundSprite.spriteName = CommonFunc.GetEvaluateBgSpriteName(basicRow.Evaluate);
    }

    public void OnLevelUpSuccess()
    {
        SetBattlePoint(false);
        // Passes true because only in-team cards show the levelup button; this re-checks whether
        // the new level has reached the max and refreshes the upgrade price.
        SetBottomButtons(true);
    }

    void OnLevelupClick()
    {
        if (panel.buttonDisabled)
        {
            return;
        }
        panel.buttonDisabled = true;
        // Registers this same handler as the buy action on the avatar choice panel before the
        // level-up request is made.
        UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).SetBuyAction(OnLevelupClick);
        panel.LevelUpAvatar(curID);
    }

    void OnUseClick()
    {
        if (panel.buttonDisabled)
        {
            return;
        }
        panel.buttonDisabled = true;
        panel.BuyAndUseAvatar(curID);
    }

    /// <summary>
    /// Picks which price to show. Out of the team and not owned shows the buy price from
    /// AvatarBasic. Out of the team and owned shows none. In the team below max level shows the
    /// upgrade cost for the current level from AvatarUpgrade. In the team at max level shows none.
    /// </summary>
    private void UpdatePrice(bool isUnlocked)
    {
        bool visiable = false;
        int price = 0;
        int priceType = 0;
        if (!isUnlocked)
        {
            bool unlock = DataPool.IsAvatarUnlocked(curID);
            if (unlock)
            {
                visiable = false;
            }
            else
            {
                price = SheetManager.AvatarBasic.FindByID(curID).BuyPrice;
                priceType = SheetManager.AvatarBasic.FindByID(curID).BuyType;
                visiable = true;
            }
        }
        else
        {
            var avatarData = DataPool.Player.GetAvatar(curID);
            if (avatarData == null)
            {
                // With no avatar data the method returns before touching the label or icon, so
                // whatever they showed before stays on screen.
                return;
            }

            if ((int)avatarData.Level >= AvatarData.GetMaxLevel())
            {
                visiable = false;
            }
            else
            {
                price = SheetManager.AvatarUpgrade.FindByAvatarID_Level(curID, (int)avatarData.Level).UpgradeCost;
                priceType = SheetManager.AvatarUpgrade.FindByAvatarID_Level(curID, (int)avatarData.Level).UpgradeCostType;
                visiable = true;
            }
        }

        priceLabel.gameObject.SetActive(visiable);
        // The type icon appears only for visible prices whose type is not 2; type 2 prices carry a
        // unit character in the text instead.
        priceTypeSprite.gameObject.SetActive(priceType != 2 && visiable);
        if (!visiable)
        {
            return;
        }

        // Example: price 500 of type 1 renders as "x500" at font size 30 with the diamond icon;
        // type 0 would use the gold icon.
        if (priceType == 2)
        {
            priceLabel.text = string.Format("{0}元", price);
            priceLabel.fontSize = 42;
        }
        else
        {
            priceLabel.text = string.Format("x{0}", price);
            priceLabel.fontSize = 30;
        }

        if (priceType != 2)
        {
            priceTypeSprite.spriteName = (priceType == 0) ? GOLD_PRICE_TYPE_SPRITE_NAME : DIAMOND_PRICE_TYPE_SPRITE_NAME;

        }
    }

    /// <summary>
    /// Used by the panel while dialogs or reward presses are active. Stopping coroutines cancels
    /// any pending one-shot-to-loop swap, so it cannot override the state set here.
    /// </summary>
    public void ShowOrHideRecommendTag(bool showRecommendTag)
    {
        StopAllCoroutines();
        recommendEffect.SetActive(false);
        recommendEffectLoop.SetActive(showRecommendTag);
    }
}
