/*
 * Turns on one star header chosen by num and names its sprites from a prefix plus newbieIndex.
 */
using UnityEngine;

public class UI_SolationStar : MonoBehaviour
{
    public UISprite[] m_starHeader;
    public UISprite m_star2_1;
    public UISprite m_star3_1;
    public UISprite m_star3_2;
    public UISprite m_star4_1;

    public void ShowStar(int num,int newbieIndex)
    {
        // All headers are hidden first, so at most one stays active.
        for (int i = 0; i < m_starHeader.Length; i++)
        {
            m_starHeader[i].gameObject.SetActive(false);
        }
        // A num of 0 leaves every header hidden. Any other value indexes num - 1, so it must lie
        // between 1 and m_starHeader.Length.
        if (num != 0)
        {
            m_starHeader[num - 1].gameObject.SetActive(true);
            // Headers 1 to 4 use the Star_1 prefix, and header 5 uses Star_5.
            if (num != 5)
            {
                m_starHeader[num - 1].spriteName = "Salutation_Star_1_" + newbieIndex.ToString();
                // For num 3 with newbieIndex 2, header index 2, m_star3_1 and m_star3_2 are all
                // set to "Salutation_Star_1_2". For num 4, m_star4_1 takes the Star_5 prefix
                // instead.
                if (num == 2)
                {
                    m_star2_1.spriteName = "Salutation_Star_1_" + newbieIndex.ToString();
                }
                else if (num == 3)
                {
                    m_star3_1.spriteName = "Salutation_Star_1_" + newbieIndex.ToString();
                    m_star3_2.spriteName = "Salutation_Star_1_" + newbieIndex.ToString();
                }
                else if (num == 4)
                {
                    m_star4_1.spriteName = "Salutation_Star_5_" + newbieIndex.ToString();
                }
            }
            else
            {
                m_starHeader[num - 1].spriteName = "Salutation_Star_5_" + newbieIndex.ToString();
            }
        }
    }
}
