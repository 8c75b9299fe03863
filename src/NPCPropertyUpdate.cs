using Heluo;
using UnityEngine;
public class NPCPropertyUpdate
{
    public CNPCPropValues m_props;
    public CDataIn_Update CallIn = new CDataIn_Update();
    public CDataOut_Update CallOut = new CDataOut_Update();

    /// <summary>
    /// Always returns true; the output object is empty.
    /// </summary>
    public bool Init(CDataIn_Init input, out CDataOut_Init output)
    {
        m_props = FunctionCombat.InitNPC(input);
        output = new CDataOut_Init();
        return true;
    }
    /// <summary>
    /// Placeholder values for an enemy as it is registered, before its wave gives it its EnemyProp
    /// row: HP from the prop row's base plus its gain per level, e.g. 100 + 10 * 50 = 600 at level
    /// 50; without a row the enemy has 1 HP.
    /// </summary>
    public void Init(int level, SData_PlayerProp prop)
    {
        m_props = new CNPCPropValues();
        float hp = prop != null ? prop.m_HPMax + prop.m_HPAd * level : 1;
        m_props.MaxHP = Mathf.Max(1, (int)hp);
        m_props.HP = m_props.MaxHP;
        m_props.Hit = 1;
    }
    /// <summary>
    /// Changes the enemy's HP by delta (negative for damage), kept within 0 and its maximum;
    /// returns the new HP.
    /// </summary>
    public float AddHP(float delta)
    {
        if (m_props == null)
        {
            return 0;
        }
        m_props.HP = Mathf.Clamp(m_props.HP + (int)delta, 0, m_props.MaxHP);
        return m_props.HP;
    }
    /// <summary>
    /// Only attack calls do anything; other call types are ignored.
    /// </summary>
    public void CallOnce()
    {
        if (CallIn.m_Type == CDataIn_Update.CallType.Atack)
        {
            FunctionCombat.CallAtack(CallIn, CallOut,m_props);
        }
    }
}
