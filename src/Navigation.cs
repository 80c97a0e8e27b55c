using Torrenia.Fc.QuestSelection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The guide character that slides into a screen with a line (serif) in a balloon. The line comes
/// from DefsStr.NavigationText, by the screen's name or by the quest choice shown.
/// </summary>
[RequireComponent(typeof(Animator))]
public class Navigation : MonoBehaviour
{
	[SerializeField]
	private Text _objSerifText;	//!< ナビのセリフ

	private Animator _animator;

	private void Awake()
	{
		_animator = gameObject.GetComponent<Animator>();
		_animator.CrossFade("DefaultPosition", 0f);
	}

	/// <summary>
	/// Slides in from the default position. With isSceneSerif the line is the one kept for the most
	/// recent scene; otherwise the line set before stays.
	/// </summary>
	public void animetionInSide(bool isSceneSerif = true)
	{
		if (isSceneSerif)
		{
			string sceneName = SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName();
			DefsStr.NavigationText.SerifKey key = DefsStr.NavigationText.SerifKey.None;
			System.Enum.TryParse(sceneName, out key);
			setSerif(key);
		}

		if (_animator.GetCurrentAnimatorStateInfo(0).IsName("DefaultPosition"))
		{
			_animator.CrossFade("NaviMoveInSide", 0f);
		}
	}

	/// <summary>
	/// Returns the length of the state active before the slide out, as SlideItem does.
	/// </summary>
	public float animetionOutSide()
	{
		AnimatorStateInfo currentAnimatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);

		if (currentAnimatorStateInfo.IsName("NaviMoveInSide"))
		{
			_animator.CrossFade("NaviMoveOutSide", 0f);
		}

		return currentAnimatorStateInfo.length;
	}

	/// <summary>
	/// isOpenScene is true while the scene opens, before the guide has slid in; a later change (a tab
	/// switch) only changes the line.
	/// </summary>
	public void setSerifFromQuest(SelectionType type, bool isOpenScene)
	{
		switch (type)
		{
			case SelectionType.EventQuest:
				setSerif(DefsStr.NavigationText.SerifKey.QuestEventChoice);
				break;
			case SelectionType.Rival:
				setSerif(DefsStr.NavigationText.SerifKey.QuestRaidChoice);
				break;
			default:
				setSerif(DefsStr.NavigationText.SerifKey.Quest);
				break;
		}
	}

	/// <summary>
	/// A key without a line empties the balloon.
	/// </summary>
	private void setSerif(DefsStr.NavigationText.SerifKey key)
	{
		string serif;
		_objSerifText.text = DefsStr.NavigationText._serifDic.TryGetValue(key, out serif) ? serif : string.Empty;
	}
}
