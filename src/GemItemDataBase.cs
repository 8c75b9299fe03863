/*
 * Serializable gem record: an entity id plus encrypted ID and Stack values.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security.Cryptography;

[Serializable]
public class GemItemDataBase : PropertiesBase
{
    public TypeEntityID EntityID;
    public EncryptInt32 ID;
    public EncryptInt32 Stack;
}
