/*
 * Serializable daily mission record made of three integers: m_id, m_number and m_getIndex.
 */
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;

[Serializable]
public class EverydayMissionDataBase : PropertiesBase
{
    public int m_id;
    public int m_number;
    public int m_getIndex;
}
