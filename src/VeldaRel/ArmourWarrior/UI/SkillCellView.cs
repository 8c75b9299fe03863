/*
 * View for one skill cell: it toggles icons, buttons and labels on request and raises events when
 * its upgrade or unlock button is clicked. Init hooks the NGUI button callbacks; UnInit removes
 * the same callbacks and stops all coroutines. Reset turns the toggle off and hides the effects,
 * attribute block, currency, status icons and both buttons. Upgrade and unlock effects run through
 * ShowEffect, which shows one effect, restarts its particles and hides both effects after two
 * seconds.
 */
using System;
using System.Collections;
using UnityEngine;

namespace VeldaRel.ArmourWarrior.UI
{
	public class SkillCellView : MonoBehaviour
	{
		public UIToggle SkillToggle;

		public UISprite SkillIcon;

		public UISprite SkillUpgradeIcon;

		public UISprite SkillLockIcon;

		public UISprite SkillIronChainIcon;

		public UILabel SkillLevel;

		public UILabel SkillDamage;

		public UILabel SkillPower;

		public GameObject SkillAttribute;

		public UIButton SkillUpgrade;

		public UIButton SkillUnlock;

		public GameObject Currency;

		public UISprite CurrencyIcon;

		public UILabel Cost;

		public UISprite MaxLevel;

		public UISprite UnUpgrade;

		public UILabel SkillDescription;

		public GameObject UpgradeEffect;

		public GameObject UnlockEffect;

		/// <summary>
		/// Only the upgrade effect's coroutine is tracked, so a new upgrade effect can cancel a
		/// pending one.
		/// </summary>
		private Coroutine m_upgradeEffectCoroutine;

		private EventHandler m_clickSkillUpgrade;

		private EventHandler m_clickSkillUnlock;

		/// <summary>
		/// Explicit accessors store handlers in m_clickSkillUpgrade; OnClickSkillUpgrade raises it
		/// with this cell as sender.
		/// </summary>
		public event EventHandler ClickSkillUpgradeEvent
		{
			add
			{
				this.m_clickSkillUpgrade = (EventHandler)Delegate.Combine(this.m_clickSkillUpgrade, value);
			}
			remove
			{
				this.m_clickSkillUpgrade = (EventHandler)Delegate.Remove(this.m_clickSkillUpgrade, value);
			}
		}

		public event EventHandler ClickSkillUnlockEvent
		{
			add
			{
				this.m_clickSkillUnlock = (EventHandler)Delegate.Combine(this.m_clickSkillUnlock, value);
			}
			remove
			{
				this.m_clickSkillUnlock = (EventHandler)Delegate.Remove(this.m_clickSkillUnlock, value);
			}
		}

		public void Init()
		{
			EventDelegate.Add(this.SkillUpgrade.onClick, new EventDelegate.Callback(this.OnClickSkillUpgrade));
			EventDelegate.Add(this.SkillUnlock.onClick, new EventDelegate.Callback(this.OnClickSkillUnlock));
		}

		public void Reset()
		{
			this.HideEffect();
			this.SkillToggle.Set(false);
			this.SkillAttribute.SetActive(false);
			this.Currency.SetActive(false);
			this.SkillUpgradeIcon.gameObject.SetActive(false);
			this.SkillLockIcon.gameObject.SetActive(false);
			this.SkillIronChainIcon.gameObject.SetActive(false);
			this.MaxLevel.gameObject.SetActive(false);
			this.UnUpgrade.gameObject.SetActive(false);
			this.SkillUpgrade.gameObject.SetActive(false);
			this.SkillUnlock.gameObject.SetActive(false);
		}

		public void UnInit()
		{
			base.StopAllCoroutines();
			EventDelegate.Remove(this.SkillUpgrade.onClick, new EventDelegate.Callback(this.OnClickSkillUpgrade));
			EventDelegate.Remove(this.SkillUnlock.onClick, new EventDelegate.Callback(this.OnClickSkillUnlock));
		}

		public void ShowUpgradeIcon(bool show)
		{
			this.SkillUpgradeIcon.gameObject.SetActive(show);
		}

		public void ShowLockIcon(bool show)
		{
			this.SkillLockIcon.gameObject.SetActive(show);
		}

		public void ShowIronChainIcon(bool show)
		{
			this.SkillIronChainIcon.gameObject.SetActive(show);
		}

		public void ShowSkillAttribute(bool show)
		{
			this.SkillAttribute.SetActive(show);
		}

		public void ShowSkillUnlock(bool show)
		{
			this.SkillUnlock.gameObject.SetActive(show);
			// The iron chain icon follows the unlock button's visibility.
			this.ShowIronChainIcon(show);
		}

		public void ShowSkillUpgrade(bool show)
		{
			this.SkillUpgrade.gameObject.SetActive(show);
		}

		public void ShowCurrency(bool show)
		{
			this.Currency.SetActive(show);
		}

		public void ShowMaxLevel(bool show)
		{
			this.MaxLevel.gameObject.SetActive(show);
		}

		public void ShowUnUpgrade(bool show)
		{
			this.UnUpgrade.gameObject.SetActive(show);
		}

		public void SetSkillDescription(string description)
		{
			this.SkillDescription.text = description;
		}

		public void SetSkillIcon(string iconName)
		{
			this.SkillIcon.spriteName = iconName;
		}

		public void SetSkillAttribute(int level, int maxLevel, int damage, int power)
		{
			// Example: level 3 and maxLevel 10 show 3/10.
			this.SkillLevel.text = level + "/" + maxLevel;
			this.SkillDamage.text = damage.ToString();
			// Addition runs left to right, so power 20 becomes 120 before the percent sign is
			// appended, giving 120%.
			this.SkillPower.text = power + 100 + "%";
		}

		public void SetCurrency(WealthData.Type type, int cost)
		{
			// Types other than Gold or Diamond keep whatever icon is already set.
			if (type == WealthData.Type.Gold)
			{
				this.CurrencyIcon.spriteName = "IconGold";
			}
			else if (type == WealthData.Type.Diamond)
			{
				this.CurrencyIcon.spriteName = "IconDiamond";
			}
			// Example: cost 500 shows x500.
			this.Cost.text = "x" + cost;
		}

		public void ShowUpgradeEffect()
		{
			if (this.m_upgradeEffectCoroutine != null)
			{
				// Stopping the previous run keeps its delayed hide from cutting the new effect
				// short.
				base.StopCoroutine(this.m_upgradeEffectCoroutine);
			}
			this.m_upgradeEffectCoroutine = base.StartCoroutine(this.ShowEffect(this.UpgradeEffect));
		}

		public void ShowUnlockEffect()
		{
			base.StartCoroutine(this.ShowEffect(this.UnlockEffect));
		}

		private IEnumerator ShowEffect(GameObject effect)
		{
			// Hides both effects first so only the requested one is visible.
			this.HideEffect();
			effect.SetActive(true);
			// The effect needs a ParticleSystem among its children; Stop followed by Play restarts
			// it from the beginning.
			ParticleSystem particle = effect.GetComponentInChildren<ParticleSystem>();
			particle.Stop();
			particle.Play();
			yield return new WaitForSeconds(2f);
			this.HideEffect();
			yield break;
		}

		public void HideEffect()
		{
			// The null checks let a cell that lacks one of the effect objects still hide the
			// other.
			if (this.UpgradeEffect != null)
			{
				this.UpgradeEffect.SetActive(false);
			}
			if (this.UnlockEffect != null)
			{
				this.UnlockEffect.SetActive(false);
			}
		}

		private void OnClickSkillUpgrade()
		{
			if (this.m_clickSkillUpgrade != null)
			{
				this.m_clickSkillUpgrade(this, new EventArgs());
			}
		}

		private void OnClickSkillUnlock()
		{
			if (this.m_clickSkillUnlock != null)
			{
				this.m_clickSkillUnlock(this, new EventArgs());
			}
		}
	}
}
