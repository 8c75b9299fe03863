/*
 * Activates the RoleModel object picked by a one-based index and deactivates all the others.
 */
using UnityEngine;

public class WeaponModel : MonoBehaviour {

	public GameObject[] RoleModel;
	
	//传入信的职业1，2，3，4，5
	
	public WeaponModel()
    {
    }
	public void ShowRole( int a )
	{
		for( int i = 0; i < RoleModel.Length; i ++ )
		{
			// For a = 3, only RoleModel[2] stays active.
			if( i == a - 1 )
			{
				RoleModel[i].SetActive( true );
			}
			else
			{
				RoleModel[i].SetActive( false );
			}
		}
	}
	
}
