/*
 * A value holding two integers, 주차 and 스탭; the == and != operators compare both fields.
 */
using UnityEngine;

public struct GuideStep
{
	public int 주차;
	public int 스탭;
	
	public GuideStep(int 주차, int 스탭)
	{
		this.주차 = 주차;
		this.스탭 = 스탭;
	}
	
	public override bool Equals(object 비교대상)
	{
		// Defers to ValueType.Equals, which compares the struct's fields by value.
		return base.Equals(비교대상);
	}
	
	public override int GetHashCode()
	{
		return base.GetHashCode();
	}
	
	public static bool operator ==(GuideStep 왼쪽, GuideStep 오른쪽)
	{
		return 왼쪽.주차 == 오른쪽.주차 && 왼쪽.스탭 == 오른쪽.스탭;
	}
	
	public static bool operator !=(GuideStep 왼쪽, GuideStep 오른쪽)
	{
		return 왼쪽.주차 != 오른쪽.주차 || 왼쪽.스탭 != 오른쪽.스탭;
	}
}
