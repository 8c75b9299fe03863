/*
 * Lists item kinds; None is the sixth value, not the first.
 */
using UnityEngine;
public class ItemData
{
	public enum Type
	{
		AddHeathly,
		AddMana,
		AddEnergy,
		Kernel , 
		CompoundMaterial ,
        None,
        BirdEggMaterial,
        EquipmentMaterial
    }		
}
