using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The popup view that PopupManager makes from a prefab. It keeps the button models of every mode
/// set on it; openAnimetion on PopupManager fills the body from a NodeInfoList, builds the
/// buttons of the named mode, then shows the popup. A closed popup's content stands hidden from its
/// first frame on, while the popup itself stays active: its subclasses start their list coroutines
/// before the open.
/// </summary>
[RequireComponent(typeof(Animator))]
public class CreatePopup : MonoBehaviour
{
	[SerializeField]
	protected CreateNodeList _objCreateList;	//!< 本文

	[SerializeField]
	private ScrollRect _objScrollRect;

	[SerializeField]
	private Text _objTitle;					//!< タイトル

	[SerializeField]
	private Text _objMessage;				//!< タイトル下の文言

	[SerializeField]
	private RectTransform _objFooterButtons;	//!< フッターボタンの親

	[SerializeField]
	private RectTransform _objHeaderButtons;	//!< ヘッダーボタンの親

	private Dictionary<string, PopupButtonModelList> _buttonModels = new Dictionary<string, PopupButtonModelList>();

	private List<GameObject> _buttonObjects = new List<GameObject>();

	private Animator _animator;

	private bool _isOpen;

	public virtual void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	private void Start()
	{
		if (!_isOpen)
		{
			setContentActive(false);
		}
	}

	/// <summary>
	/// A model for a mode already set replaces it.
	/// </summary>
	public void setButtonModel(PopupButtonModelList model)
	{
		_buttonModels[model._key] = model;
	}

	public void setButtonModel(List<PopupButtonModelList> modelList)
	{
		foreach (PopupButtonModelList model in modelList)
		{
			setButtonModel(model);
		}
	}

	/// <summary>
	/// Adds the nodes to the body; isDefaultPosition scrolls the body back to the top.
	/// </summary>
	public void setViewNodeList(NodeInfoList info, bool isDefaultPosition)
	{
		_objCreateList.create(info);
		if (isDefaultPosition)
		{
			_objScrollRect.verticalNormalizedPosition = 1f;
		}
	}

	/// <summary>
	/// Clears the body (the single-list opener shows only its own list).
	/// </summary>
	public void deleteViewNodeList()
	{
		_objCreateList.deleteCreateList();
	}

	/// <summary>
	/// Sets the title and rebuilds the buttons for the mode; the mode must have been set before.
	/// </summary>
	public IEnumerator createButtonModel(string modeName)
	{
		PopupButtonModelList model = _buttonModels[modeName];
		_objTitle.text = model._title;
		_objMessage.text = model._message;

		deleteButtons();
		createButtons(model._footerModel, _objFooterButtons);
		if (model._headerModel != null)
		{
			createButtons(model._headerModel, _objHeaderButtons);
		}
		yield break;
	}

	public void openAnimetion()
	{
		_isOpen = true;
		setContentActive(true);
		_animator.CrossFade("OpenAnimation", 0f);
	}

	/// <summary>
	/// Plays the close animation, passes its length to callBack, and once it has played hides the
	/// popup (unless it was opened again meanwhile); the body and the buttons stay for a reopen
	/// (PopupManager.openAnimetion()), and the next open with a list replaces them.
	/// </summary>
	public virtual void closeAnimetion(UnityAction<float> callBack)
	{
		_animator.CrossFade("CloseAnimation", 0f);
		_animator.Update(0f);
		float length = _animator.GetCurrentAnimatorStateInfo(0).length;
		callBack(length);
		StartCoroutine(close(length));
	}

	private IEnumerator close(float length)
	{
		yield return new WaitForSeconds(length);
		if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("CloseAnimation"))
		{
			yield break;
		}
		_isOpen = false;
		setContentActive(false);
	}

	private void setContentActive(bool isActive)
	{
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(isActive);
		}
	}

	/// <summary>
	/// Each button is named by its label, carries the sprite of that name from the common atlas, and
	/// runs its action on a tap.
	/// </summary>
	private void createButtons(List<PopupButtonModel> models, RectTransform parent)
	{
		Sprite[] sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
		foreach (PopupButtonModel model in models)
		{
			GameObject obj = new GameObject(model._model);
			obj.transform.SetParent(parent, false);
			obj.AddComponent<Image>().sprite = System.Array.Find(sprites, sprite => sprite.name == model._spriteName);
			obj.AddComponent<Button>().onClick.AddListener(model._callback);

			GameObject label = new GameObject("Text");
			label.transform.SetParent(obj.transform, false);
			Text text = label.AddComponent<Text>();
			text.font = Resources.Load(DefsClient.FontPaths.FOT_RODINNTLGPRO_DB) as Font;
			text.alignment = TextAnchor.MiddleCenter;
			text.text = model._model;

			_buttonObjects.Add(obj);
		}
	}

	private void deleteButtons()
	{
		foreach (GameObject obj in _buttonObjects)
		{
			Destroy(obj);
		}
		_buttonObjects.Clear();
	}
}
