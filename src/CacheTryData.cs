/*
 * Holds the state of one trial play: wallet counts, the trial player level, a cost value, whether
 * the start button was clicked, the trial skill list, and values saved before the trial began.
 */
using System.Collections.Generic;

public class CacheTryData
{
    public int WalletJewelNumber = 0;
    public int WalletSkillPointNumber = 0;
    public int WalletTryGoldNumber = 0;
    public int TryPlayerLevel = 0;
    public int NewStageBall3PrizeCost = 0;
    public bool isClickedBeginTryBtn = false;
    public List<SkillData> m_trialSkillList = new List<SkillData>();
    public int m_avatarID = 0;          // 试玩的捕将
    public int m_tryLeaveTimes = 0;     // 剩余试玩次数
    public int m_wingsLv = 0;           // 试玩前的翅膀等级
    public int m_normalWeapon = 0;      // 试玩前的普通武器等级
    public int m_moneyWeapon = 0;       // 试玩前的金币武器等级
}
