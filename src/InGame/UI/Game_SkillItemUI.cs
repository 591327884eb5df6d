/*
 * Runs one skill button. Init or ChangeSkill binds a skill and sets its icon and lock mark.
 * MoveFrame then picks at most one overlay each frame from the skill's cooldown, MP and activation
 * state. ChangeSkill also restarts the highlight flash when it is on screen, while Init hides
 * every overlay.
 */
using UnityEngine;
using Common;

namespace InGame.UI
{
	public class Game_SkillItemUI : Utility.MonoObject 
	{
		//-----------------------------------------------------------
		// Component
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private Game_SkillItemCoolTimeUI			cool_time_ui_ = null;
		[UnityEngine.SerializeField]
		private Game_SkillItemDisableUI				disable_ui_ = null;
		[UnityEngine.SerializeField]
		private Game_SkillItemHighlightUI			highlight_ui_ = null;
		[UnityEngine.SerializeField]
		private Game_SkillItemLackMpUI				lack_mp_ui_ = null;

		[UnityEngine.SerializeField]
		private UnityEngine.GameObject				lock_obj_ = null;

		[UnityEngine.SerializeField]
		private UITexture							skill_icon_texture_ = null;

		//-----------------------------------------------------------
		private Skill									skill_ = null;

		//-----------------------------------------------------------
		// Get
		//-----------------------------------------------------------
		public Skill skill
		{
			get { return skill_; }
		}

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Init(Skill skill)
		{
			// A null skill leaves the button unchanged, including any skill bound before.
			if (null == skill)
			{
				return;
			}

			skill_ = skill;

			ExtendMethod.SetActive(skill_icon_texture_, false);
			if (null != skill.iconTexture)
			{
				ExtendMethod.SetActive(skill_icon_texture_, true);
				skill_icon_texture_.mainTexture = skill.iconTexture;
			}

			lock_obj_.SetActive(!skill_.isLearned);
			cool_time_ui_.SetActive(false);
			disable_ui_.SetActive(false);
			lack_mp_ui_.SetActive(false);
		}

		public void UnInit()
		{
			if (null != skill_)
			{
				skill_ = null;
			}
		}

		public void MoveFrame()
		{
			// Unbound, unlearned or ownerless skills keep whatever overlays were last set, which
			// after Init is none.
			if (null == skill_ || !skill_.isLearned || null == skill_.owner)
			{
				return;
			}

			// The order is cooldown first, then lack of MP, then inactive, so a skill that is
			// cooling down and short of MP shows only the cooldown.
			if (skill_.isCoolTime)
			{
				cool_time_ui_.SetActive(true);
				disable_ui_.SetActive(false);
				lack_mp_ui_.SetActive(false);

				cool_time_ui_.SetCoolTimeRate(skill_.leftCoolTimeRate);
				cool_time_ui_.SetCoolTime(skill_.leftCoolTime);
			}
			else if (!skill_.isConsumableMp)
			{
				cool_time_ui_.SetActive(false);
				disable_ui_.SetActive(false);
				lack_mp_ui_.SetActive(true);
			}
			else if (!skill_.isActivate)
			{
				cool_time_ui_.SetActive(false);
				disable_ui_.SetActive(true);
				lack_mp_ui_.SetActive(false);
			}
			else
			{
				cool_time_ui_.SetActive(false);
				disable_ui_.SetActive(false);
				lack_mp_ui_.SetActive(false);
			}
		}

		/// <summary>
		/// Expects a non-null skill. Unlike Init it leaves the overlays as they are, and MoveFrame
		/// updates them on the next frame when the skill is learned and owned.
		/// </summary>
		public void ChangeSkill(Skill skill)
		{
			skill_ = skill;

			ExtendMethod.SetActive(skill_icon_texture_, false);
			if (null != skill.iconTexture)
			{
				ExtendMethod.SetActive(skill_icon_texture_, true);
				skill_icon_texture_.mainTexture = skill.iconTexture;
			}

			lock_obj_.SetActive(!skill_.isLearned);

			// Stop runs before Play so the new flash starts again from full alpha instead of
			// running beside the old coroutine.
			if (highlight_ui_.activeInHierarchy)
			{
				highlight_ui_.Stop();
				highlight_ui_.Play();
			}
		}
	}
}
