/*
 * Plays the battle effect animations through Animator triggers. OnOpen fetches the Animator, so
 * the panel must be opened before any play call. When BattleMasterMgr is skipping, the
 * battle-start animation is bypassed and endBattleStartAnim runs at once.
 */
using System;
using UnityEngine;

namespace DalsaVio
{
	public class EffectPanel : BattleGUIBase
	{
		private Animator _anim ;
		private Action _callBack ;

		// Use this for initialization
		public override void OnOpen()
		{
			base.OnOpen();
			this._anim = GetComponent<Animator>();
		}

		public void playBattleStartAnim()
		{
			if (!SingletonMonoBehaviour<BattleMasterMgr>.Instance._isSkip)
			{
				this._anim.SetTrigger("BattleStart");
			}
			else
			{
				this.endBattleStartAnim();
			}
		}

		/// <summary>
		/// Closes VSCutInPanel and then moves the user battle into card selection.
		/// </summary>
		public void endBattleStartAnim()
		{
			// VSCutInPanelもfadeする
			SingletonMonoBehaviour<BattleGUIMgr>.Instance.close<VSCutInPanel>();


			SingletonMonoBehaviour<DalsaVio.UserBattleMgr>.Instance.setState(UserBattleState.SelectCard);
		}

		public void playAttackEffect()
		{
			this._anim.SetTrigger("AttackEffect");
		}

		public void playAttackSelectEffect()
		{
			this._anim.SetTrigger("AttackSelect");
		}

		public void setSelectEnd()
		{
			this._anim.SetTrigger("SelectEnd");
		}
	}
}
