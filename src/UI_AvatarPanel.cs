/*
 * Two components for an avatar screen. AvatarChallenge is one card: it starts masked with its
 * combat-power view hidden. setName loads the card's background image and price, and for card 0 it
 * also reveals that view. A lock-button click reveals the view too. UI_AvatarProperty.Set fills
 * base stat labels from the level table, and fills addition labels with how far an owned avatar's
 * total attributes exceed that base.
 */
using UnityEngine;

public class AvatarChallenge : MonoBehaviour
{
    public UIButton m_OneBtn;
    public UIButton m_LockBtn;
    public GameObject m_MaskMode;
    public GameObject m_FightPower;
    public UITexture m_AvatarImg;
    public UILabel m_price;
    public UILabel m_AvatarLv;
    public UILabel m_power;
    /// <summary>
    /// Position of this card among its parent's children, written by OnKapoButtonClick.
    /// </summary>
    public int index;
    public bool isActive1;
    public bool isActive2;

    void Awake()
    {
        // Every card starts masked with the power view hidden; setName(0) or a lock-button click
        // flips both.
        m_MaskMode.SetActive(true);
        m_FightPower.SetActive(false);
        EventDelegate.Add(m_LockBtn.onClick, OnLockButtonClick);
        EventDelegate.Add(m_OneBtn.onClick, OnKapoButtonClick);
    }

    void Update()
    {
    }

    public void setName(int i)
    {
        // Sheet IDs are one higher than the card index, so card 0 reads avatar row 1.
        SheetManager.AvatarBasicRow row = SheetManager.AvatarBasic.FindByID(i + 1);
        // The image suffix comes from charpterNameShow rather than from i directly, so card 4
        // loads the image ending in 03.
        Texture texture = Resources.Load<Texture>("UI/Assets/Global/Images/AvatarBG/" + charpterNameShow(i));
        m_AvatarImg.mainTexture = texture;
        switch (i)
        {
            // Only the first card is unmasked and shows the player's total avatar combat power;
            // the other cards only get a price, and an index outside 0 to 4 sets neither.
            case 0:
                m_price.text = row.BuyPrice.ToString();
                m_MaskMode.SetActive(false);
                m_FightPower.SetActive(true);
                m_power.text = DataPool.Player.GetTotalAvatarCombatPower().ToString();
                break;
            case 1:
                m_price.text = row.BuyPrice.ToString();
                break;
            case 2:
                m_price.text = row.BuyPrice.ToString();
                break;
            case 3:
                m_price.text = row.BuyPrice.ToString();
                break;
            case 4:
                m_price.text = row.BuyPrice.ToString();
                break;
        }
    }

    public void showAlreadyUnLock(int level)
    {
    }

    /// <summary>
    /// Maps a card index to a two-digit image suffix in a non-sequential order; an index outside 0
    /// to 4 returns the initial value.
    /// </summary>
    string charpterNameShow(int i)
    {
        string text = string.Empty;
        switch (i)
        {
            case 0:
                text = "01";
                break;
            case 1:
                text = "02";
                break;
            case 2:
                text = "04";
                break;
            case 3:
                text = "05";
                break;
            case 4:
                text = "03";
                break;
        }
        return text;
    }

    void OnLockButtonClick()
    {
        m_MaskMode.SetActive(false);
        m_FightPower.SetActive(true);
    }

    void OnKapoButtonClick()
    {
        // Finds this card's position by scanning the parent's children and stopping at the first
        // one equal to this transform.
        for (int i = 0; i < transform.parent.childCount; ++i)
        {
            if (transform.parent.GetChild(i) == transform)
            {
                index = i;
                break;
            }
        }
        if (!isActive1)
        {
        }
        else if (!isActive2)
        {
        }
    }
}

public class UI_AvatarProperty : MonoBehaviour
{
    [Header("Base")]
    public UILabel m_attBase;   // 攻击力
    public UILabel m_defBase;   // 防御力
    public UILabel m_heaBase;   // HP
    public UILabel m_criBase;   // 暴击
    
    [Header("Addition")]
    public UILabel m_attAddition;
    public UILabel m_defAddition;
    public UILabel m_heaAddition;
    public UILabel m_criAddition;

    public void Set(int id)
    {
        // Avatars the player does not own are shown at level 1.
        int level = 0;
        if (DataPool.Player.ContainAvatar(id))
        {
            level = DataPool.Player.GetAvatar(id).Level;
        }
        else
        {
            level = 1;
        }

        var row = SheetManager.AvatarLevelProp.FindByID_Level(id, level);
        float att = row.AP;
        float def = row.CP;
        float hea = row.HP;
        float cri = row.CRT;

        // 刷新基础数值
        m_attBase.text = att.ToString();
        m_defBase.text = def.ToString();
        m_heaBase.text = hea.ToString();
        // Crit is stored in hundredths of a percent, so a CRT of 500 prints as 5%.
        m_criBase.text = string.Format("{0}%", cri / 100);

        if (DataPool.Player.ContainAvatar(id))
        {
            var addition = DataPool.Player.GetAvatar(id).GetTotalAttribute();
            // Each addition is the total attribute minus the level base, so a total attack of 150
            // over a base of 120 shows +30; a difference of exactly zero leaves the label blank.
            att = addition.Attack - att;
            def = addition.Defence - def;
            hea = addition.Hp - hea;
            cri = addition.Crit - cri;

            m_attAddition.text = att == 0f ? string.Empty : string.Format("+{0}", att);
            m_defAddition.text = def == 0f ? string.Empty : string.Format("+{0}", def);
            m_heaAddition.text = hea == 0f ? string.Empty : string.Format("+{0}", hea);
            m_criAddition.text = cri == 0f ? string.Empty : string.Format("+{0}%", cri / 100);
        }
        else
        {
            // An unowned avatar has no extra attributes, so every addition label is cleared.
            m_attAddition.text = string.Empty;
            m_defAddition.text = string.Empty;
            m_heaAddition.text = string.Empty;
            m_criAddition.text = string.Empty;
        }
    }
}
