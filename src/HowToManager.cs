/*
 * Opens and closes the how-to panel and passes page input to HowToObjectManager. init must supply
 * the asset bundle manager before openHowToManager hides the main menu, shows the panel and builds
 * the pages. Closing clears the pages, hides the panel and brings the menu back.
 */
using Torrenia.Fc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HowToManager : MonoBehaviour {
	[SerializeField]
	HowToObjectManager _howToObjectManager;
	[SerializeField]
	Button _closeButton;
	[SerializeField]
	Button _leftButton;
	[SerializeField]
	Button _rightButton;
	ControlDrag _controlDrag;
	EventAssetBundleManager _eventAssetBundleManager;
	private void Start()
	{
		_closeButton.onClick.AddListener(closeButtonAction);
		_leftButton.onClick.AddListener(leftButtonAction);
		_rightButton.onClick.AddListener(rightButtonAction);
		_controlDrag = gameObject.GetComponent<ControlDrag>();
		// The drag control gets the right-page action first and the left-page action second, so it
		// shares the button handlers.
		_controlDrag.setDelegate(rightButtonAction, leftButtonAction);
	}

	public void init(EventAssetBundleManager eventAssetBundleManager)
	{
		_eventAssetBundleManager = eventAssetBundleManager;
	}

	public void openHowToManager()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);
		gameObject.SetActive(true);
		_howToObjectManager.create(_eventAssetBundleManager);
	}

	void leftButtonAction()
	{
		_howToObjectManager.leftButtonAction();
	}

	void rightButtonAction()
	{
		_howToObjectManager.rightButtonAction();
	}

	void closeButtonAction()
	{
		_howToObjectManager.clear();
		gameObject.SetActive(false);
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
	}
}
