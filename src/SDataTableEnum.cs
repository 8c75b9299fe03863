/// <summary>
/// Positions of the loaded tables inside SDataMgr.arrSdata, matching load order.
/// </summary>
public enum SDataTableEnum
{
    SDataTable_PlayerAniEvent = 0,
    SDataTable_PlayerProp = 1,
    SDataTable_ShockCameraProp = 2,

    SDataTable_MAX = 3
};
