/*
 * Shows a single stat-change popup on an up or down panel and reports back through a callback when
 * it is over. Each set method stores the callback, resets the animation counter and shows its
 * panel with a label. It then fires the matching Animator trigger, or, when BattleMasterMgr is
 * skipping, hides both panels and calls the callback at once. In the animated case countUP must be
 * called once per finished animation; the fifth call fires EndAnim, hides the panels and calls the
 * callback. firstSet has to run before any of these, because it fetches the Animator.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CardEffect : MonoBehaviour
{
	/// <summary>
	/// Finished animations counted since the last set call; countUP compares it with ANIM_COUNT.
	/// </summary>
	private int _animCount;

	[SerializeField]
	private Image _upImage ;
	[SerializeField]
	private GameObject _upTextAreaObj;
	[SerializeField]
	private Text _upText ;

	[SerializeField]
	private Image _downImage ;
	[SerializeField]
	private GameObject _downTextAreaObj;
	[SerializeField]
	private Text _downText ;

	private Animator _animator ;

	/// <summary>
	/// Only one callback is held, so starting a new effect before the last one ends replaces the
	/// earlier callback, and that callback is never called.
	/// </summary>
	private Action _animEndCallBack ;

	private static readonly string ATTACK_UP_HEAD = "攻撃力+";
	private static readonly string ATTACK_DOWN_HEAD = "攻撃力-";
	private static readonly string HP_UP_HEAD = "HP+";
	private static readonly string HP_DOWN_HEAD = "HP-";
	private static readonly string DOWN = " DOWN" ;
	private static readonly string UP = " UP" ;
	private static readonly string DEFENSE = "防御力" ;
	private static readonly string RECOVERY = "回復力" ;
	private static readonly string CRITICAL_PER = "クリティカル発動率" ;
	private static readonly string CRITICAL_ATTACK = "クリティカル攻撃力" ;
	private static readonly string SKILL_EXEC = "スキル発動率" ;
	private static readonly string AVOIDANCE_UP_HEAD = "回避回数 ";
	private static readonly string RERAISE_UP_HEAD = "復活回数 " ;
	private static readonly string CNT_FOOT = "回";
	/// <summary>
	/// Number of countUP calls that ends an animated effect.
	/// </summary>
	private static readonly int ANIM_COUNT = 5;

	/// <summary>
	/// 初期化メソッドではありません。一回もコールされていないときにコールしてください。
	/// </summary>
	public void firstSet()
	{
		// Without this, _animator is null and every non-skipped set call throws when it fires its
		// trigger.
		this._animator = GetComponent<Animator>();
		this._animCount = 0;
		allDisable();
		this._animEndCallBack = null ;
	}

	/// <summary>
	/// Hides both panels; this is the only place panels are turned off, so a panel from an earlier
	/// effect stays visible until a skip or countUP reaches this.
	/// </summary>
	private void allDisable()
	{
		this._upImage.gameObject.SetActive(false);
		this._upTextAreaObj.SetActive(false);

		this._downImage.gameObject.SetActive(false);
		this._downTextAreaObj.SetActive(false);
	}

	/// <summary>
	/// Shows HP+ and the value on the up panel, so 30 reads "HP+30". callBack must not be null,
	/// since the skip branch and countUP invoke it without a check.
	/// </summary>
	public void setHPUPEffect(int UPNum , Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._upImage.gameObject.SetActive(true);
		this._upTextAreaObj.SetActive(true);

		this._upText.text = HP_UP_HEAD + UPNum.ToString();
		// The label is written before this check, so a skip still sets the text even though the
		// panels are hidden right after.
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("UPEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	/// <summary>
	/// Down-panel counterpart, so 30 reads "HP-30"; the number is printed as given, so a negative
	/// value adds its own minus sign after the prefix.
	/// </summary>
	public void setHPDownEffect(int DownNum , Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._downImage.gameObject.SetActive(true);
		this._downTextAreaObj.SetActive(true);
		this._downText.text = HP_DOWN_HEAD + DownNum.ToString();
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("DownEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}
	}

	/// <summary>
	/// Same flow as setHPUPEffect with the attack prefix, so 15 reads "攻撃力+15".
	/// </summary>
	public void setAttackUpEffect(int UPNum , Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._upImage.gameObject.SetActive(true);
		this._upTextAreaObj.SetActive(true);

		this._upText.text = ATTACK_UP_HEAD + UPNum.ToString();
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("UPEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	public void setAttackDownEffect(int DownNum , Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._downImage.gameObject.SetActive(true);
		this._downTextAreaObj.SetActive(true);
		this._downText.text = ATTACK_DOWN_HEAD + DownNum.ToString();
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("DownEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}
	}

	/// <summary>
	/// Effects without a value show a fixed label, here the defence word followed by " UP".
	/// </summary>
	public void setDefenseUpEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._upImage.gameObject.SetActive(true);
		this._upTextAreaObj.SetActive(true);

		this._upText.text =  DEFENSE + UP ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("UPEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	public void setDefenseDownEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._downImage.gameObject.SetActive(true);
		this._downTextAreaObj.SetActive(true);
		this._downText.text = DEFENSE + DOWN ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("DownEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	public void setRecoveryUpEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._upImage.gameObject.SetActive(true);
		this._upTextAreaObj.SetActive(true);

		this._upText.text =  RECOVERY + UP ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("UPEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	public void setRecoveryDownEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._downImage.gameObject.SetActive(true);
		this._downTextAreaObj.SetActive(true);

		this._downText.text = RECOVERY + DOWN ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("DownEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	public void setCriticalPerUpEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._upImage.gameObject.SetActive(true);
		this._upTextAreaObj.SetActive(true);

		this._upText.text =  CRITICAL_PER + UP ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("UPEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	public void setCriticalPerDownEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._downImage.gameObject.SetActive(true);
		this._downTextAreaObj.SetActive(true);

		this._downText.text = CRITICAL_PER + DOWN ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("DownEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	public void setSkillExecUpEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._upImage.gameObject.SetActive(true);
		this._upTextAreaObj.SetActive(true);

		this._upText.text =  SKILL_EXEC + UP ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("UPEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}
	}

	public void setSkillExecDownEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._downImage.gameObject.SetActive(true);
		this._downTextAreaObj.SetActive(true);

		this._downText.text = SKILL_EXEC + DOWN ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("DownEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}
	}

	/// <summary>
	/// Puts the count between the avoidance prefix and the counter suffix, so 2 reads "回避回数 2回".
	/// </summary>
	public void setAvoidanceUpEffect(int cnt , Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._upImage.gameObject.SetActive(true);
		this._upTextAreaObj.SetActive(true);

		this._upText.text =  AVOIDANCE_UP_HEAD + cnt.ToString() + CNT_FOOT ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("UPEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	public void setCriticalAttackUpEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._upImage.gameObject.SetActive(true);
		this._upTextAreaObj.SetActive(true);

		this._upText.text = CRITICAL_ATTACK + UP ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("UPEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	public void setCriticalAttackDownEffect(Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._downImage.gameObject.SetActive(true);
		this._downTextAreaObj.SetActive(true);

		this._downText.text = CRITICAL_ATTACK + DOWN ;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("DownEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	/// <summary>
	/// Same count format as setAvoidanceUpEffect, with the revive prefix.
	/// </summary>
	public void setReraiseUpEffect(int cnt , Action callBack)
	{
		this._animEndCallBack = callBack ;
		this._animCount = 0;
		this._upImage.gameObject.SetActive(true);
		this._upTextAreaObj.SetActive(true);

		this._upText.text = RERAISE_UP_HEAD + cnt.ToString() + CNT_FOOT;
		if (!SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._isSkip)
		{
			this._animator.SetTrigger("UPEffect");
		}
		else
		{
			allDisable();
			this._animEndCallBack();
		}

	}

	/// <summary>
	/// アニメーションが一個終了するごとにコールするメソッド
	/// </summary>
	public void countUP()
	{
		this._animCount++;
		if (this._animCount >= ANIM_COUNT)
		{
			// The callback runs last, so if it starts another effect, nothing here hides or resets
			// that new effect afterwards.
			this._animator.SetTrigger("EndAnim");
			allDisable();
			this._animEndCallBack();
		}
	}

}
