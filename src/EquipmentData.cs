/*
 * Holds one equipment entry: its id, count, strengthen level, equipped flag and four stats (hp,
 * atk, def, crit), and is marked [Serializable]. The copy constructor makes either an equipped
 * single piece or a full-count copy of another entry. AnalysisAtt maps a numeric type code onto
 * one of the four stats.
 */
using System;
using Table;

[Serializable]
public class EquipmentData
{
    public int id;
    public int count;
    public int strengthenLv; //强化等级
    public bool isEquiped;

    public int hp;
    public int atk;
    public int def;
    public int crit;

    public EquipmentData()
    {
    }

    /// <summary>
    /// Only the four identity fields come from the arguments. The stats are not set here and keep
    /// their default of zero unless AttInit assigns them.
    /// </summary>
    public EquipmentData(int id,int count,int strengthenLv = 0,bool isEquiped = false)
    {
        this.id = id;
        this.count = count;
        this.strengthenLv = strengthenLv;
        this.isEquiped = isEquiped;

        AttInit();
    }

    public EquipmentData(EquipmentData other,bool isEquiped = false)
    {
        id = other.id;
        // An equipped copy always has count 1. For example, equipping from a stack of 5 gives a
        // copy with count 1, while the source object still holds 5.
        if (isEquiped)
            count = 1;
        else
            count = other.count;
        strengthenLv = other.strengthenLv;
        this.isEquiped = isEquiped;
        hp = other.hp;
        atk = other.atk;
        def = other.def;
        crit = other.crit;
    }

    void AttInit()
    {
    }

    //属性叠加
    public void AttAdd()
    {

    }

    void AnalysisAtt(int type,float value)
    {
        // Type codes 1 to 4 select hp, atk, def and crit in that order. The float is truncated
        // toward zero, so 12.9 is stored as 12. Any other code leaves every stat unchanged.
        switch(type)
        {
            case 1:
                hp = (int)value;
                break;
            case 2:
                atk = (int)value;
                break;
            case 3:
                def = (int)value;
                break;
            case 4:
                crit = (int)value;
                break;
        }
    }

}
