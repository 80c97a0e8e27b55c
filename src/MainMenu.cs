/*
 * Wraps the main menu's header and footer. It passes point values and badge flags through to them,
 * slides them in and out, and starts scene changes. Each changeScene method pushes a target scene
 * onto the SceneManager singleton. It then runs the matching button's buttonStartCoroutine with
 * waitChangeScene, which yields each frame while the SceneManager's _IsNowLoading flag is true.
 * The circle path first fetches circle information through CircleInformationCache to choose
 * between CircleHome and CircleSearchTop. Every point property goes through the header reference,
 * so that reference must be assigned before any of them is used.
 */
using Torrenia;
using Torrenia.Fc.Circle;
using System.Collections;
using UniRx;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	[SerializeField]
	private MainMenuFooter _objMainMenuFooter;

	[SerializeField]
	private MainMenuHeader _objMainMenuHeader;

	/// <summary>
	/// One button per target scene; each changeScene method runs its wait through the button in the
	/// matching field.
	/// </summary>
	[SerializeField]
	private ButtonEventController _homeButton;

	[SerializeField]
	private ButtonEventController _cardButton;

	[SerializeField]
	private ButtonEventController _circleButton;

	[SerializeField]
	private ButtonEventController _questButton;

	[SerializeField]
	private ButtonEventController _ScnarioButton;

	[SerializeField]
	private ButtonEventController _gachaButton;

	[SerializeField]
	private ButtonEventController _userBattleButton;

	[SerializeField]
	private ButtonEventController _menuButton;

	/// <summary>
	/// Read-only to callers: the private setter drops its value, so the maximum comes only from the
	/// header.
	/// </summary>
	public int _ActionPointMax
	{
		get
		{
			return this._objMainMenuHeader._ActionPointMax;
		}
		private set
		{
		}
	}

	public int _BattlePointMax
	{
		get
		{
			return this._objMainMenuHeader._BattlePointMax;
		}
		private set
		{
		}
	}

	/// <summary>
	/// Get and set both pass straight through to the header; MainMenu keeps no copy of any point
	/// value.
	/// </summary>
	public int _MoneyPoint
	{
		get
		{
			return this._objMainMenuHeader._MoneyPoint;
		}
		set
		{
			this._objMainMenuHeader._MoneyPoint = value;
		}
	}

	public int _PaidItemsPoint
	{
		get
		{
			return this._objMainMenuHeader._PaidItemsPoint;
		}
		set
		{
			this._objMainMenuHeader._PaidItemsPoint = value;
		}
	}

	public int _ActionPoint
	{
		get
		{
			return this._objMainMenuHeader._ActionPoint;
		}
		set
		{
			this._objMainMenuHeader._ActionPoint = value;
		}
	}

	public int _BattlePoint
	{
		get
		{
			return this._objMainMenuHeader._BattlePoint;
		}
		set
		{
			this._objMainMenuHeader._BattlePoint = value;
		}
	}

	public int _ExpPoint
	{
		get
		{
			return this._objMainMenuHeader._ExpPoint;
		}
		set
		{
			this._objMainMenuHeader._ExpPoint = value;
		}
	}

	/// <summary>
	/// Write-only: the footer holds the badge state, and nothing here can read it back.
	/// </summary>
	public bool _SetQuestBadge
	{
		set
		{
			this._objMainMenuFooter._SetQuestBadge = value;
		}
	}

	public bool _SetScenarioBadge
	{
		set
		{
			this._objMainMenuFooter._SetScenarioBadge = value;
		}
	}

	public bool SetCircleBadge
	{
		set
		{
			this._objMainMenuFooter.SetCircleBadge = value;
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Both flags default to true. The footer is moved before the header, and passing false for
	/// either flag skips that part.
	/// </summary>
	public void slideIn(bool isHeader = true, bool isFooter = true)
	{
		if (isFooter)
		{
			this._objMainMenuFooter.moveInSide();
		}
		if (isHeader)
		{
			this._objMainMenuHeader.moveInSide();
		}
	}

	public void slideOut(bool isHeader = true, bool isFooter = true)
	{
		if (isFooter)
		{
			this._objMainMenuFooter.moveOutSide();
		}
		if (isHeader)
		{
			this._objMainMenuHeader.moveOutSide();
		}
	}

	/// <summary>
	/// Moves only the footer out, the same as slideOut(false, true).
	/// </summary>
	public void slideFooter()
	{
		this._objMainMenuFooter.moveOutSide();
	}

	/// <summary>
	/// Writes the header's lowercase _actionPoint member, not the _ActionPoint property above. The
	/// paired getters below read the same lowercase members.
	/// </summary>
	public void setActionPoint(int actionPoint)
	{
		this._objMainMenuHeader._actionPoint = actionPoint;
	}

	public void setExpPoint(int expPoint)
	{
		this._objMainMenuHeader._expPoint = expPoint;
	}

	public void setBattlePoint(int battlePoint)
	{
		this._objMainMenuHeader._battlePoint = battlePoint;
	}

	public int getActionPoint()
	{
		return this._objMainMenuHeader._actionPoint;
	}

	public int getExpPoint()
	{
		return this._objMainMenuHeader._expPoint;
	}

	public int getBattlePoint()
	{
		return this._objMainMenuHeader._battlePoint;
	}

	/// <summary>
	/// Finishes only after the header's own userInformationApi coroutine completes, because it is
	/// run as a nested coroutine on this MonoBehaviour.
	/// </summary>
	public IEnumerator userInformationApi()
	{
		yield return base.StartCoroutine(this._objMainMenuHeader.userInformationApi());
		yield break;
	}

	public void changeSelectMenu()
	{
		this._objMainMenuFooter.changeSelectButton();
	}

	public void changeSceneCard()
	{
		// The push happens before waitChangeScene is started, and waitChangeScene then polls
		// _IsNowLoading. The other changeScene methods keep the same order.
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Card);
		base.StartCoroutine(this._cardButton.buttonStartCoroutine(this.waitChangeScene()));
	}

	public void changeSceneCircle()
	{
		// Runs as a coroutine because the choice of scene has to wait for the fetch in
		// FetchCircleInformation.
		base.StartCoroutine(FetchCircleInformation());
	}

	private IEnumerator FetchCircleInformation()
	{
		// If the most recent scene is already CircleSearchTop or CircleHome, nothing is fetched or
		// pushed; only the button coroutine runs.
		if (SingletonMonoBehaviour<SceneManager>.Instance.getRecentScene() != SceneManager.Scenes.CircleSearchTop 
			&& SingletonMonoBehaviour<SceneManager>.Instance.getRecentScene() != SceneManager.Scenes.CircleHome)
		{
			// ToYieldInstruction turns the UniRx observable into something the coroutine can wait
			// on, so the cache is read only after the fetch ends.
			yield return Torrenia.Fc.Circle.CircleInformationCache.FetchCircleInformation().ToYieldInstruction();
			// CircleHome is chosen only when a cached entry exists and its status is Affiliation.
			// A missing cache or any other status leads to CircleSearchTop.
			if (CircleInformationCache.isCacheCircleInformation() && CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Affiliation)
			{
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleHome);
			}
			else
			{
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleSearchTop);
			}
		}
		base.StartCoroutine(this._circleButton.buttonStartCoroutine(this.waitChangeScene()));
	}

	public void changeSceneGacha()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.GachaDetail);
		base.StartCoroutine(this._gachaButton.buttonStartCoroutine(this.waitChangeScene()));
	}

	public void changeSceneHome()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Home);
		base.StartCoroutine(this._homeButton.buttonStartCoroutine(this.waitChangeScene()));
	}

	public void changeSceneMenu()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Menu);
		// Unlike the other scene changes, this one also stores false under
		// DefsCache.Temporary.EMPTY_PT in the shared Cache.
		Cache.getInstance().set(DefsCache.Temporary.EMPTY_PT, false);
		base.StartCoroutine(this._menuButton.buttonStartCoroutine(this.waitChangeScene()));
	}

	public void changeSceneQuest()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
		base.StartCoroutine(this._questButton.buttonStartCoroutine(this.waitChangeScene()));
	}

	public void changeSceneScenario()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ScenarioTop);
		base.StartCoroutine(this._ScnarioButton.buttonStartCoroutine(this.waitChangeScene()));
	}

	public void changeSceneUserBattle()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattle);
		base.StartCoroutine(this._userBattleButton.buttonStartCoroutine(this.waitChangeScene()));
	}

	/// <summary>
	/// Yields null once per frame while loading. If _IsNowLoading is already false, it ends without
	/// waiting a frame.
	/// </summary>
	private IEnumerator waitChangeScene()
	{
		while (SingletonMonoBehaviour<SceneManager>.Instance._IsNowLoading)
		{
			yield return null;
		}
		yield break;
	}
}
