/*
 * Declares SkillModel, an empty class that SkillViewModel instantiates.
 */
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;

namespace VeldaRel.ArmourWarrior.UI
{

public class SkillModel 
{

}

}//end namespace
