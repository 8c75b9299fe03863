/*
 * Adds list setup to the foe point record, plus helpers over the three honor flags in
 * ArmorMoneyState.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class FoePoint : FoePointBase
{
    public enum FoePointState
    {
        OpenEasy = 0,
        PassCommon = 1,
        PassHard = 2
    }

    /// <summary>
    /// Creates exactly three false flags, because both methods index 0 to 2.
    /// </summary>
    public FoePoint()
    {
        DropedFirstList = new List<int>();
        ArmorMoneyState = new List<bool>();
        for (int i = 0; i < 3; i++)
        {
            ArmorMoneyState.Add(false);
        }
    }

    /// <summary>
    /// Counts the true flags among the three, so [true,false,true] gives 2.
    /// </summary>
    public int GetAchievementHonorNumber()
    {
        int tempNum = 0;
        for (int i = 0; i < 3; i++)
        {
            if (ArmorMoneyState[i] == true)
            {
                tempNum++;
            }
        }
        return tempNum;
    }

    /// <summary>
    /// Sets a flag only once, and an index outside the list throws ArgumentOutOfRangeException.
    /// </summary>
    public void AchiveHonor(int index)
    {
        if (ArmorMoneyState[index] == false)
        {
            ArmorMoneyState[index] = true;
        }
    }
}
