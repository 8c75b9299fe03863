/*
 * Serializable set of integer fields for one equipment item: FitSite, stats such as HP, ATK and
 * DEF, stars and injectionTimes, each starting at zero.
 */
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;

[Serializable]
public class EquipmentDataBase : PropertiesBase
{
    public int FitSite = 0;
    public int HP = 0;
    public int MP = 0;
    public int ATK = 0;
    public int DEF = 0;
    public int hit = 0;
    public int dodge = 0;
    public int critical = 0;
    public int offset = 0;
    public int stars = 0;
    public int injectionTimes = 0;
}
