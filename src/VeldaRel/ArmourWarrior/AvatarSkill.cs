/*
 * Shows skill effects and plays voices for the avatar. PlayEffect looks up the skill's row, then
 * reuses or creates its effect under SkillMountPoint and hides the effect it played last.
 * HideEffect turns off every cached effect, and it also runs when the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VeldaRel.ArmourWarrior
{
    /// <summary>
    /// 播放技能效果 声音
    /// </summary>
    public class AvatarSkill : MonoBehaviour
    {
        public Transform SkillMountPoint = null; // 技能挂载点

        private GameObject m_editSkillEffect = null; // 当前播放的技能特效

        /// <summary>
        /// Effects are cached by effect name and reused; each is created again only when its
        /// cached object has been destroyed.
        /// </summary>
        private Dictionary<string, GameObject> m_skillsMap = new Dictionary<string, GameObject>(); // 技能特效

        private void OnDisable()
        {
            HideEffect();
        }

        public void PlayEffect(int skillPropID)
        {
            //隐藏预备施法的特效
            if (m_editSkillEffect)
            {
                m_editSkillEffect.SetActive(false);
            }

            SheetManager.SkillPropRow r = SheetManager.SkillProp.FindByID(skillPropID);
            GameObject cur_effect = null;
            if (m_skillsMap.ContainsKey(r.m_effectName))
            {
                cur_effect = m_skillsMap[r.m_effectName];
            }

            // Unity treats a destroyed object as false, so a cached effect that has been destroyed
            // is loaded again and replaces its cache entry.
            if (!cur_effect)
            {
                cur_effect = ResourceUtility.Instance.GetGameObject(r.m_effectName);

				if (cur_effect)
				{
					// The new effect is moved onto the UIObject layer and parented with its local
					// transform kept, not its world position.
					ResourceUtilityPrefab.SetChildrenLayer(cur_effect.transform, LayerMask.NameToLayer("UIObject"));
					cur_effect.transform.SetParent(SkillMountPoint, false);

					m_skillsMap[r.m_effectName] = cur_effect;
				}
            }

            if (cur_effect)
            {
                cur_effect.SetActive(true);
                m_editSkillEffect = cur_effect;
            }

        }

        public void HideEffect()
        {
            foreach (KeyValuePair<string, GameObject> kv in m_skillsMap)
            {
                kv.Value.SetActive(false);
            }
        }

        public void PlaySound(int audioID)
        {
            // The ID is looked up as a SkillProp row; a voice ID of 0 plays nothing.
            SheetManager.SkillPropRow row = SheetManager.SkillProp.FindByID(audioID);
            if (row.m_voiceID != 0)
            {
                AudioManager.PlayAvatarVoice(row.m_voiceID);
            }
        }
    }
}
