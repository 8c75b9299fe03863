/*
 * Returns the Description attribute text of an enum value by reflecting on the field that matches
 * the value's ToString name. The statistics code uses it to build currency labels.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using UnityEngine;

namespace VeldaRel.ArmourWarrior
{
    public  class EnumUtility
    {
        public static string GetDescription(Enum en)
        {
            string name = en.ToString();
            Type type = en.GetType();   //获取类型
            FieldInfo fieldInfo = type.GetField(name);   //获取成员
            DescriptionAttribute[] attrs = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // The member must carry a DescriptionAttribute; without one the array is empty and
            // indexing it throws.
            return attrs[0].Description;    //返回当前描述
        }
    }

}
