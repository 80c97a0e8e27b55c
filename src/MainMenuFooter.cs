using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bottom bar of the main menu: slides like the header, shows the new-content badges, and shows
/// the tab of the open screen as selected.
/// </summary>
[RequireComponent(typeof(Animator))]
public class MainMenuFooter : MonoBehaviour
{
	#region property
	[SerializeField]
	private GameObject _objQuestBadge; // クエストの新着

	[SerializeField]
	private GameObject _objScenarioBadge; // シナリオの新着

	[SerializeField]
	private GameObject _objCircleBadge; // サークルの新着

	[SerializeField]
	private Button _objHomeButton;

	[SerializeField]
	private Button _objCardButton;

	[SerializeField]
	private Button _objCircleButton;

	[SerializeField]
	private Button _objQuestButton;

	[SerializeField]
	private Button _objScenarioButton;

	[SerializeField]
	private Button _objGachaButton;

	[SerializeField]
	private Button _objUserBattleButton;

	[SerializeField]
	private Button _objMenuButton;

	public bool _SetQuestBadge
	{
		set
		{
			_objQuestBadge.SetActive(value);
		}
	}

	public bool _SetScenarioBadge
	{
		set
		{
			_objScenarioBadge.SetActive(value);
		}
	}

	public bool SetCircleBadge
	{
		set
		{
			_objCircleBadge.SetActive(value);
		}
	}

	// アニメーション制御用
	private Animator _animator;
	#endregion // property

	public void Awake()
	{
		_animator = gameObject.GetComponent<Animator> ();
	}

	public void moveInSide()
	{
		AnimatorStateInfo i = _animator.GetCurrentAnimatorStateInfo (0);
		// Same guard as the header: a bar already moving in or resting inside is left alone.
		if (!i.IsName ("MoveInSide") && !i.IsName ("StopInSide"))
		{
			_animator.CrossFade ("MoveInSide", 0f);
		}
	}

	public void moveOutSide()
	{
		AnimatorStateInfo i = _animator.GetCurrentAnimatorStateInfo (0);
		if (!i.IsName ("MoveOutSide") && !i.IsName ("StopOutSide"))
		{
			_animator.CrossFade ("MoveOutSide", 0f);
		}
	}

	/// <summary>
	/// The tab of the most recent scene can't be pressed again; every other tab can.
	/// </summary>
	public void changeSelectButton()
	{
		SceneManager.Scenes scene = SingletonMonoBehaviour<SceneManager>.Instance.getRecentScene();
		_objHomeButton.interactable = scene != SceneManager.Scenes.Home;
		_objCardButton.interactable = scene != SceneManager.Scenes.Card;
		_objCircleButton.interactable = scene != SceneManager.Scenes.CircleHome && scene != SceneManager.Scenes.CircleSearchTop;
		_objQuestButton.interactable = scene != SceneManager.Scenes.Quest;
		_objScenarioButton.interactable = scene != SceneManager.Scenes.ScenarioTop;
		_objGachaButton.interactable = scene != SceneManager.Scenes.GachaDetail;
		_objUserBattleButton.interactable = scene != SceneManager.Scenes.UserBattle;
		_objMenuButton.interactable = scene != SceneManager.Scenes.Menu;
	}
}
