/*
 * Fills the diamond and gold labels with the online amounts read from the Others sheet when Init
 * is called; Start and Update do nothing.
 */
using UnityEngine;

public class MianFeiLingQuNode : MonoBehaviour 
{
    public UILabel m_diamondLabel;
    public UILabel m_goldLabel;

    void Start()
    {
      
    }

    void Update()
    {
      
    }

    public void Init()
    {
        m_diamondLabel.text = SheetManager.Others.FindByName("OnlineDiamondNum").BaseValueNum.ToString();
        m_goldLabel.text = SheetManager.Others.FindByName("OnlineGoldNum").BaseValueNum.ToString();
    }
}
