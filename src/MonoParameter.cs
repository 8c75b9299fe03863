/*
 * Serializes an int and an int list as fields on a component.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// リストパラメータのためのMonoクラス
/// </summary>
public class MonoParameter : MonoBehaviour
{
	/*
	 * このクラスにパラメータを追加してはいけない！
	 */

	public int ParInt;
	public List<int> ParIntList;


}
