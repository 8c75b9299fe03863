/*
 * Wraps an integer ID with value equality, implicit int conversions and a small JSON string form.
 * CreateInstance hands out increasing IDs from a static counter. The counter is read once from the
 * player unit's stored string and written back after each allocation.
 */
using UnityEngine;
using System;
[System.Serializable]
public class TypeEntityID : PropertiesBase {
    private int intID;
    public TypeEntityID()
    {
        ID = 0;
    }
    public TypeEntityID(int id)
    {
        ID = id;
    }
    private static int LastID = -1;

    public int ID {
        get{return intID;}
    private set{intID = value;}
    }

    public override string WriteToString ()
    {
        // ID 42 gives {"ID":42}.
        string jsonStr = "{\"ID\":";
        jsonStr += ID.ToString();
        jsonStr += "}";
        return jsonStr;
    }
    
    private static void InitLastID()
    {
        // LastID starts at -1, so the stored value is read only once per run; a failed parse makes
        // TryParse set LastID to 0.
        if (LastID < 0)
        {
            string tlastId = DataPool.Instance.playerUnit.TypeEntityIDLastID;
            LastID = 1;
            int.TryParse(tlastId,out LastID);
        }
    }
    
    private static void SaveLastID()
    {
        DataPool.Instance.playerUnit.TypeEntityIDLastID = LastID.ToString();
    }
    
    public static TypeEntityID CreateInstance ()
    {
        InitLastID();
        TypeEntityID instance = new TypeEntityID();
        // Pre-increment, so a stored "7" yields ID 8, which is saved at once.
        instance.ID = ++LastID;
        SaveLastID();
        return instance;
    }
    
    public override bool Equals (object obj)
    {
        if(!(obj is TypeEntityID))
        {
        return false;
        }
        
        TypeEntityID e = obj as TypeEntityID;
        return (e.ID == ID) ;
    }
    
    public override int GetHashCode ()
    {
        return ID.GetHashCode ();
    }
    
    public static implicit operator TypeEntityID (int id)
    {
        return new TypeEntityID (id);
    }

    public static implicit operator int (TypeEntityID ctype)
    {
        return ctype.ID;
    }
    
    public static bool operator == (TypeEntityID t1 , TypeEntityID t2)
    {
        // ReferenceEquals avoids calling this operator again; two nulls compare equal.
        if (ReferenceEquals(t1, null))
        {
            return ReferenceEquals(t2, null);
        }
        return  t1.Equals(t2);
    }
    
    public static bool operator != (TypeEntityID t1 , TypeEntityID t2)
    {
        return  !(t1 == t2);
    }
}
