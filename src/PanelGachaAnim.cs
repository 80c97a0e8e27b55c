/*
 * Runs the panel draw screen. openScene slides out the main menu and parses the cached draw result
 * into _panelInfo. It then waits for card and item images to load, has the view build the panels,
 * and sets up the bonus popup. openAnimation plays the view's animation. When the view's
 * _animationSubject emits, the popup opens with the bonus reward, and its OK button leads to the
 * draw detail scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using MiniJSON;
using Torrenia.Fc.LoginBonus;
public class PanelGachaAnim : MonoBehaviourBase {
	[SerializeField] private PanelGachaViewController viewController;
	[SerializeField] private PopupManager _objPopup;
	[SerializeField] private Button screenButton;
	private PanelGachaModel _panelInfo;
	public override IEnumerator openScene(){
		SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);
		// The draw result must already be in the cache under GACHA_RESULT as a JSON dictionary
		// when the scene opens.
		Dictionary<string, object> jsonObj = (Dictionary<string, object>)Cache.getInstance().get(DefsCache.ApiResultData.GACHA_RESULT);
		_panelInfo = new PanelGachaModel ();
		_panelInfo.DeSerialize (jsonObj);
		// Yielding here makes all image loading finish before createPanel runs.
		yield return StartCoroutine (FetchAssetBundles ());
		viewController.createPanel (_panelInfo);
		// Each tap on the screen button is forwarded to AnimationStop.
		screenButton.OnClickAsObservable ().Subscribe (a => {
			viewController.AnimationStop(a);
		});

		initializePopup ();
	}
	public override IEnumerator openAnimation() {
		yield return StartCoroutine(viewController.StartAnimation());
	}
	private IEnumerator FetchAssetBundles(){
		List<int> cardIdList = _panelInfo.getCardIdList ();
		List<int> itemIdList = _panelInfo.getItemIdList ();
		// A load runs only when the model returns at least one positive id of that kind.
		if (cardIdList.Count > 0) {
			yield return Observable.FromCoroutine (()=> 
				Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(
				AssetBundleUseBase.AssetBundleDataKey.CardThumbnail , cardIdList, true), false).ToYieldInstruction(); 
		}
		if (itemIdList.Count > 0) {
			yield return Observable.FromCoroutine (()=>  
				Torrenia.Fc.CommonObject.Instance._ItemAssetBundleManager.load(
				AssetBundleUseBase.AssetBundleDataKey.Item , itemIdList, true), false).ToYieldInstruction(); 
		}        
	}
	/*=============================共通Popup=============================*/
	private void initializePopup(){
		List<PopupButtonModelList> modelList = new List<PopupButtonModelList> ();
		_objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
		List<PopupButtonModel> list = new List<PopupButtonModel>();
		// The OK handler closes the popup first and then pushes the draw detail scene.
		list.Add(new PopupButtonModel("OK" , "btn_on" , delegate {
			_objPopup.closeAnimetion();
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.GachaDetail);
		}));
		PopupButtonModelList model = new PopupButtonModelList ();
		model.setModel ("PanelGacha", "ボーナス獲得！", list, null);
		modelList.Add (model);
		_objPopup.setButtonModelList (modelList);

		// AddTo(this) ties the subscription to this component, and each emission starts a fresh
		// popup coroutine.
		viewController._animationSubject.Subscribe (_ =>{
			StartCoroutine(_objPopup.openAnimetion("PanelGacha" , CreatePopupNodeList(_panelInfo.dialog_list), false));
		}).AddTo (this);

	}

	private NodeInfoList CreatePopupNodeList(RewardModel dialogInfo){
		NodeInfoList nodeInfoList = new NodeInfoList ();
		List<NodeInfo> nodeInfo = new List<NodeInfo> ();
		NodeInfo infoText = new NodeInfo ();
		infoText._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.LOGIN_BONUS_VIEW;
		LoginBonusPopupInfoModel list = new LoginBonusPopupInfoModel ();
		// The reward goes through its Serialize dictionary so the login bonus popup model can read
		// it with its own DeSerialize.
		list.DeSerialize (dialogInfo.Serialize ());
		NodeInfo.NodeData textdata = new NodeInfo.NodeData ();
		textdata._prfabName = DefsClient.NodeDataPrefabPaths.LOGINBOUNUS_NOMAL_NODE_VIEW ;
		textdata._data = list;
		infoText._nodeDataList.Add (textdata);
		nodeInfo.Add (infoText);
		nodeInfoList._nodeInfoList = nodeInfo;
		return nodeInfoList;
	}
	/*=============================共通Popup=============================*/
}
