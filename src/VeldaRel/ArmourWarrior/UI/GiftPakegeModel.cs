/*
 * Holds the gift pack IDs and looks up a pack's price in the activity sheet by its ID.
 */
using UnityEngine;

namespace VeldaRel.ArmourWarrior.UI
{
    public class GiftPakegeModel : MonoBehaviour
    {
        //1为超强铠甲礼包，2为翅膀礼包，3为角色礼包
        public int[] pakegeIds;

        public int GetCurrency(int id)
        {
            var row = SheetManager.Activity.FindByID(id);
            return row.Price;
        }
    }
}
