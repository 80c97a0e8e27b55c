/*
 * Runs the login bonus scene. openScene reads the cached normal and event bonus info, loads card
 * thumbnails for every positive card id, builds the normal panel and registers one popup per
 * dialog bonus. openAnimation starts the sequence: stamp animations for the normal bonus, then a
 * panel for each event bonus with a fade between them, then dialog popups, and finally the Home
 * scene. The steps pause through the shared _isWait flag, which waitAnimation sets and which a
 * screen tap or a popup close clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class LoginBonusAnim : MonoBehaviourBase {

	NormalLoginBonusInfo _normalLoginBonusInfo;
	List<EventLoginBonusInfo> _eventLoginBonusInfoList;
	[SerializeField]
	PopupManager _objPopup;
	[SerializeField]
	NormalLoginBonusManager _normalLoginBonusManager;
	[SerializeField]
	GameObject _eventLoginBonusPanelPrefab;
	[SerializeField]
	RectTransform _eventLoginBonusPanelParent;
	[SerializeField]
	LoginBonusFeadManager _loginBonusFeadManager;

	/// <summary>
	/// Only one waiter is expected at a time. A tap that arrives before waitAnimation starts is
	/// lost, because waitAnimation sets the flag to true again.
	/// </summary>
	bool _isWait;

	IEnumerator waitAnimation()
	{
		_isWait = true;
		// The flag is true on entry, so this always yields at least one frame before it can end.
		while (_isWait) {
			yield return null;
		}
	}

	// Opens the day's popup and then the total's, each one that the dialog list holds, and waits for a click on each.
	IEnumerator openDialogPopups(DialogList dialogList)
	{
		if (dialogList._GetLoginBonus != null) {
			openPopup (dialogList, false);
			yield return StartCoroutine (waitAnimation ());
		}
		if (dialogList._GetTotalLoginBonus != null) {
			openPopup (dialogList, true);
			yield return StartCoroutine (waitAnimation ());
		}
	}

	public void pushScreenButton()
	{
		_isWait = false;
	}

	public void closePopup()
	{
		_objPopup.closeAnimetion ();
		// Clears the wait as well, so closing a popup resumes the sequence that opened it.
		_isWait = false;
	}
		
	public void pushSkipButton()
	{
		// Goes to Home at once, without waiting for the animation sequence.
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene (SceneManager.Scenes.Home);
	}


	#region implement

	public override IEnumerator openScene ()
	{
		// The info must be loaded first, because panel creation and initializePopup both read
		// _normalLoginBonusInfo.
		yield return StartCoroutine (getLoginbonusInfoAPI ());
		yield return StartCoroutine (_normalLoginBonusManager.createNormalLoginBonusPanel (_normalLoginBonusInfo));
		initializePopup ();

	}

	public override IEnumerator openAnimation ()
	{

		SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu (true, true);
		// Started but not yielded, so openAnimation returns at once while the sequence runs.
		StartCoroutine (startLoginBonusAnimation ());
		yield return true;
	}

	public override IEnumerator closeScene (SceneManager.Scenes nextScene)
	{
		yield return true;
	}
	#endregion implement

	#region public method

	public IEnumerator startLoginBonusAnimation()
	{
		yield return StartCoroutine (startNormalLoginBonusAnimation ());
		yield return StartCoroutine (startEventLoginBonusAnimation ());
		// Needs one more tap after the last event before Home is pushed.
		yield return StartCoroutine (waitAnimation ());
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene (SceneManager.Scenes.Home);
	}

	//通常ログインボーナス
	public IEnumerator startNormalLoginBonusAnimation()
	{
		// The steps are: the now-available animation, a tap, the stamp animation, 1 second, the
		// dialog popups, 1 second, the next-stamp animation, then a final tap.
		yield return StartCoroutine (_normalLoginBonusManager.startNowAvailableAnimation ());
		yield return StartCoroutine (waitAnimation ());
		yield return StartCoroutine (_normalLoginBonusManager.startGetStampAnimation ());
		yield return new WaitForSeconds (1f);
		yield return StartCoroutine (openDialogPopups (_normalLoginBonusInfo._dialogList));
		yield return new WaitForSeconds (1f);
		yield return StartCoroutine (_normalLoginBonusManager.startNextStampAnimation (_normalLoginBonusInfo));
		yield return StartCoroutine (waitAnimation ());
	}

	//イベントログインボーナス
	public IEnumerator startEventLoginBonusAnimation()
	{
		// For each event: fade to black, build its panel under the parent, fill it and activate
		// it, fade back, play the panel animation, then show its popups.
		foreach (EventLoginBonusInfo tmp in _eventLoginBonusInfoList) {
			yield return StartCoroutine (_loginBonusFeadManager.startFeadInAnimation ());
			GameObject tmpPanel = Instantiate (_eventLoginBonusPanelPrefab) as GameObject;
			// Passing false keeps the prefab's local layout rather than its world position.
			tmpPanel.GetComponent<RectTransform> ().SetParent (_eventLoginBonusPanelParent.transform, false);
			EventLoginBonusPanel eventLoginBonusPanel = tmpPanel.GetComponent<EventLoginBonusPanel> ();
			yield return StartCoroutine (eventLoginBonusPanel.set (tmp));
			eventLoginBonusPanel.activeOn ();
			yield return StartCoroutine (_loginBonusFeadManager.startFeadOutAnimation ());
			yield return StartCoroutine (eventLoginBonusPanel.startAnimation ());
			yield return StartCoroutine (openDialogPopups (tmp._dialogList));
		}

	}


	#endregion public method

	#region main method
	//ポップアップ初期化
	void initializePopup()
	{
		// Numbers the popups from 0 in this order: normal day, normal total, then each event's day
		// and total, skipping any that are missing. For example, if the normal info has only a
		// total and one event has both, the keys are 0, 1 and 2, and openPopup opens the popup
		// registered under each key.
		List<PopupButtonModelList> list = new List<PopupButtonModelList> ();
		_objPopup.createPopupViewPrefab (DefsClient.PopupPrefabPaths.VIEW_SMALL);

		int popupIndex = 0;
		if (_normalLoginBonusInfo._dialogList._GetLoginBonus != null) {
			_normalLoginBonusInfo._dialogList._GetLoginBonus._popupKey = popupIndex;
			list.Add (initializeNomalPopup (_normalLoginBonusInfo._dialogList._GetLoginBonus));
			popupIndex++;
		}

		if (_normalLoginBonusInfo._dialogList._GetTotalLoginBonus != null) {
			_normalLoginBonusInfo._dialogList._GetTotalLoginBonus._popupKey = popupIndex;
			list.Add (initializeNomalPopup (_normalLoginBonusInfo._dialogList._GetTotalLoginBonus));
			popupIndex++;
		}

		foreach(EventLoginBonusInfo tmp in _eventLoginBonusInfoList)
		{
			if (tmp._dialogList._GetLoginBonus != null) {
				tmp._dialogList._GetLoginBonus._popupKey = popupIndex;
				list.Add (initializeNomalPopup (tmp._dialogList._GetLoginBonus));
				popupIndex++;
			}
			if (tmp._dialogList._GetTotalLoginBonus != null) {
				tmp._dialogList._GetTotalLoginBonus._popupKey = popupIndex;
				list.Add (initializeNomalPopup (tmp._dialogList._GetTotalLoginBonus));
				popupIndex++;
			}
		}
		_objPopup.setButtonModelList (list);
	}

	PopupButtonModelList initializeNomalPopup(LoginBonus info)
	{
		// A null info gives a null entry, but every caller here passes a non-null bonus.
		if (info != null) {
			var buttonModelList = new List<PopupButtonModel> ();
			// The OK button calls closePopup, which also releases the current wait.
			buttonModelList.Add (new PopupButtonModel ("OK", "btn_on", closePopup));
			var model = new PopupButtonModelList ();
			model.setModel (info._popupKey.ToString(), info._title, buttonModelList, null);
			return model;
		}
		return null;
	}

	//ポップアップを開く
	void openPopup(DialogList dialogInfo, bool isTotal)
	{
		NodeInfoList nodeInfoList = new NodeInfoList();
		List<NodeInfo> nodeInfos = new List<NodeInfo>();
		NodeInfo node = new NodeInfo ();
		node._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.LOGIN_BONUS_VIEW;
		LoginBonusPopupInfoModel loginBonusPopupInfoMondel = new LoginBonusPopupInfoModel ();
		// The chosen bonus is serialized to a dictionary and then read into the popup model.
		// isTotal selects both the bonus and the prefab. The chosen bonus must be non-null, which
		// openDialogPopups checks.
		var loginBonusPopup = !isTotal ? dialogInfo._GetLoginBonus.Serialize () : dialogInfo._GetTotalLoginBonus.Serialize ();
		loginBonusPopupInfoMondel.DeSerialize (loginBonusPopup);
		NodeInfo.NodeData nodeData = new NodeInfo.NodeData ();
		nodeData._prfabName = !isTotal ? DefsClient.NodeDataPrefabPaths.LOGINBOUNUS_NOMAL_NODE_VIEW : DefsClient.NodeDataPrefabPaths.LOGINBOUNUS_TOTAL_NODE_VIEW;
		nodeData._data = loginBonusPopupInfoMondel;
		node._nodeDataList.Add (nodeData);
		nodeInfos.Add (node);
		nodeInfoList._nodeInfoList = nodeInfos;
		string popupKey = !isTotal ? dialogInfo._GetLoginBonus._popupKey.ToString () : dialogInfo._GetTotalLoginBonus._popupKey.ToString ();
		// The popup's opening animation is started without waiting on it, so the caller's
		// waitAnimation begins while the popup animates in.
		_objPopup.setTouchProtection(true);
		StartCoroutine(_objPopup.openAnimetion(popupKey, nodeInfoList));
	}

	#endregion main method
		
	#region assetbundle

	IEnumerator getLoginbonusInfoAPI()
	{
		// Both cache entries must be present and of these types, because the fields are used
		// without null checks.
		_normalLoginBonusInfo = (NormalLoginBonusInfo)Cache.getInstance ().get ("NormalLoginBonusInfo");
		_eventLoginBonusInfoList = (List<EventLoginBonusInfo>)Cache.getInstance ().get ("EventLoginBonusInfo");

		if(_normalLoginBonusInfo._bonusIndex > 0 || _eventLoginBonusInfoList.Count > 0)
		{
			List<int> cardIdList = new List<int> ();
			cardIdList.AddRange (getCardIdList (_normalLoginBonusInfo));
			foreach(EventLoginBonusInfo item in _eventLoginBonusInfoList)
			{
				cardIdList.AddRange(getCardIdList (item._bonusDetailList));
			}
			// Drops ids of 0 or below and duplicates, so [0, 12, 12, -1, 5] becomes [12, 5]. The
			// load is skipped when nothing remains.
			cardIdList = cardIdList.Where<int> (i => 0 < i).Distinct().ToList<int> ();
			if (cardIdList.Count > 0) {
				yield return StartCoroutine (_GetCardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIdList));
			}
		}
	}

	/// <summary>
	/// Collects the card ids of the dialog bonuses, then those of every daily detail.
	/// </summary>
	List<int> getCardIdList(NormalLoginBonusInfo loginBonusInfo)
	{
		List<int> cardIdList = new List<int> ();
		if (loginBonusInfo._dialogList._GetLoginBonus != null) {
			cardIdList.Add(loginBonusInfo._dialogList._GetLoginBonus._bonusDetail.getCardId());
		}
		if (loginBonusInfo._dialogList._GetTotalLoginBonus != null) {
			cardIdList.Add(loginBonusInfo._dialogList._GetTotalLoginBonus._bonusDetail.getCardId());	
		}
		cardIdList.AddRange(getCardIdList(loginBonusInfo._bonusDetailList));
		return cardIdList;
	}

	List<int> getCardIdList(Dictionary<int, BonusDetail> bonusDetailList)
	{
		List<int> cardIdList = new List<int> ();
		foreach (KeyValuePair<int, BonusDetail> item in bonusDetailList) {
			cardIdList.Add (item.Value.getCardId ());
		}
		return cardIdList;
	}
	#endregion assetbundle

	/// <summary>
	/// The send type picks the source: an item uses the login item atlas sprite named by ItemModel,
	/// and a character uses the card thumbnail. Any other type returns null.
	/// </summary>
	public static Sprite getThumbnailSprite(string send_type, int send_id, int send_num)
	{
		Sprite[] loginItemIconSprites = Resources.LoadAll<Sprite>("Atlas/LoginItemIconAtlas");
		Sprite thumbNailSprite = null;
		if (send_type == BonusDetail.SENDTYPE_ITEM) {
			thumbNailSprite = System.Array.Find<Sprite> (loginItemIconSprites, sprite => sprite.name.Equals (ItemModel.getLoginItemIconName(send_id, send_num)));
		} else if (send_type == BonusDetail.SENDTYPE_CHARA) {
			thumbNailSprite = CardAssetBundleManager.getCardThumbnailSprite(send_id);
		}
		return thumbNailSprite;
	}

}
