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
}
