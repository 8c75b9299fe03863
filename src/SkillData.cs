/*
 * Holds one skill's ID, level and unlock flag; the id constructor starts a skill at level 1 and
 * locked, the parameterless one at level 0.
 */
using UnityEngine;
using System;using System.Collections.Generic;

using UnityEngine;

using System.Xml.Serialization;

[System.Serializable]
public class SkillDataBase:PropertiesBase 
{
    public int skillID;
    public int skillLevel;
	public bool IsUnlock;
}

//技能数据类
public class SkillData : SkillDataBase
{

	public SkillData()
	{
		
	}
	
	public SkillData(int id)
    {
        skillID = id;
		skillLevel = 1;
		IsUnlock = false;
    }

	void Start () {
	
	}
	
	void Update () {
	
	}
}
