/*
 * Serializable fields of a foe point: ID, an integer State, honor flags and a list of ints.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class FoePointBase : PropertiesBase
{
    public int ID;
    public int State;
    public List<bool> ArmorMoneyState;
    public List<int> DropedFirstList;
};
