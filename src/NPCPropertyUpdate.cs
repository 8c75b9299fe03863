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
    /// Only attack calls do anything; other call types are ignored.
    /// </summary>
    public void CallOnce()
    {
        if (CallIn.CallType == CDataIn_Update.CallType.Atack)
        {
            FunctionCombat.CallAtack(CallIn, CallOut,m_props);
        }
    }
}
