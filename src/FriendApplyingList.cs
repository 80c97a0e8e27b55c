/*
 * Runs the scene that lists pending friend applications. openScene loads card thumbnails for the
 * cached card master data, builds one row per cached entry and sets up a confirmation popup.
 * Clicking a row calls open, which remembers that row and shows the confirmation text. OK runs
 * resultApi, which sends the delete request, fetches the friend list into the cache again and
 * rebuilds the rows; Cancel only closes the popup. The friend cache must already be filled, as
 * Friend.openScene does, and closeScene clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FriendApplyingList : MonoBehaviourBase
{

    /// <summary>
    /// 表示するノード用のView。
    /// </summary>
    [SerializeField]
    CreateNodeList _objViewList = null;

    /// <summary>
    /// ListのWidth計算用View。
    /// </summary>
    [SerializeField]
    RectTransform _viewWidth = null;

    /// <summary>
    /// ポップアップ管理クラス。
    /// </summary>
    [SerializeField]
    PopupManager _objPopup = null;

    /// <summary>
    /// スライダーで動くページ
    /// </summary>
    [SerializeField]
    SlideItem _objSlideItem = null;

    /// <summary>
    /// フレンド申請ナシ表示
    /// </summary>
    [SerializeField]
    Text _isNotText = null;

    /// <summary>
    /// カード関連のアセットバンドルマネージャー
    /// </summary>
    [SerializeField]
    CardAssetBundleManager _cardAssetBundleManager = null;

    /// <summary>
    /// Set by open; resultApi and createConfirmationText read its model, so open must run before
    /// either.
    /// </summary>
    CreateFriendListNode _selectFriend;

    /// <summary>
    /// シーン始動関数
    /// </summary>
	public override IEnumerator openScene()
	{
  
        // Reads the card master list that Friend.setCacheFriendData stored under CARD_MASTER.
        List<Dictionary<string, object>> cardMansterJsonObj =((List<Dictionary<string, object>>)Cache.getInstance().get(DefsCache.Friend.CARD_MASTER) );

        // カードをロード
        yield return base.StartCoroutine( _cardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardMansterJsonObj) );            

        List<GameObject> nodeList = _objViewList.create( createNodeInfoList() );
        // The no-applications text shows only for an empty cached list: 0 entries show it, 3
        // entries hide it.
        _isNotText.enabled = getCacheFriendList().Count > 0 ? false : true ;

        // モーダルの作成
        initializationPopup();

        yield return true;
	}

    /// <summary>
    /// 画面推移演出
    /// </summary>
	public override IEnumerator openAnimation()
    {
        _objSlideItem.animetionInSide();
        yield return true;
    }

    /// <summary>
    /// シーンを離れる際の処理。
    /// </summary>
    /// <param name="nextScene">移動先のシーン。</param>
	public override IEnumerator closeScene( SceneManager.Scenes nextScene)
	{
		// Clears all four friend cache keys on leaving, so this scene needs the cache filled
		// again, as Friend.openScene does, before it can open next time.
		Friend.delCacheFriendData();

        yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
	}

    /// <summary>
    /// ポップアップを初期化します。
    /// </summary>
    void initializationPopup(){
    
        // モーダルを生成
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        // モーダル画像の設定
        List<PopupButtonModel> buttonSettingList = new List<PopupButtonModel>(){
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
            new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, openResultPopup),
        };

        // OK is bound to openResultPopup and Cancel to closeAnimetion; open shows this same popup
        // later through the Confirmation key.
        _objPopup.setPopupButtonData(PopupManager.PopupKey.Confirmation, "フレンド申請取り消し確認" , buttonSettingList );
    }

    /// <summary>
    /// 申請取り消しの確認ポップアップを開く
    /// </summary>
    public void open(object self){

        // デリゲートで選択したノードを取得
        _selectFriend = self as CreateFriendListNode;
        
        // The text is built at click time from the selected row, so each popup names the row just
        // clicked.
        base.StartCoroutine( _objPopup.openAnimetion(PopupManager.PopupKey.Confirmation, textConfirmation() ) );
    }

    /// <summary>
    /// 結果ポップアップ表示
    /// </summary>
    void openResultPopup(){
        base.StartCoroutine( resultApi() );
    }

    IEnumerator resultApi(){

        // 送るデータ
        Dictionary<string, object> param = new Dictionary<string, object>(){
            {"to_mid", _selectFriend._model._mid}                
        };

        // レスポンスをうける変数
        ApiResult apiresult = null;

        yield return StartCoroutine( SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.DEL_FRIEND_REQUEST, resutl  => { apiresult = resutl;}, param) );
        
		// On any status other than OK the popup closes and the rows stay as they were.
		if( apiresult._apiStatus != ApiResult.STATUS.OK ){
			_objPopup.closeAnimetion();
			yield break;
		}

        // リストの再取得
        yield return base.StartCoroutine( SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_FRIEND_LIST, resutl  => { apiresult = resutl;}) );
        CacheMasterDataManager.setCardRelatedMasterDataList(apiresult._data);
        Friend.setCacheFriendData(apiresult._data);


        _objPopup.closeAnimetion();

        // The old rows are deleted before create, so the rebuilt list does not sit alongside them.
        _objViewList.deleteCreateList();
        List<GameObject> nodeList = _objViewList.create( createNodeInfoList() );
        _isNotText.enabled = getCacheFriendList().Count > 0 ? false : true ;


        yield return true;
    }

    // フレンドリストキャッシュ
    List<Dictionary<string, object>> getCacheFriendList(){
        return ((List<Dictionary<string, object>>)Cache.getInstance().get(DefsCache.Friend.LIST_FILED) );
    }

    /// <summary>
    /// ノード情報のリストを作成。
    /// </summary>
    /// <returns>ノード情報のリスト。</returns>
    NodeInfoList createNodeInfoList(){
        NodeInfoList nodeInfoList = new NodeInfoList();

        // "open" must equal the method name of the delegate added to _actionList below.
        List<object> actionNameList = new List<object>(){
            "open"
        };

        List<Dictionary<string, object>> cacheFriendList = getCacheFriendList();

        NodeInfo nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.FRIEND_LIST_VIEW;

        foreach(Dictionary<string, object> jsonModel in cacheFriendList){
            // Adds the key to the cached dictionary itself, not to a copy; Dictionary.Add throws
            // if the key is already there, so each cached entry can pass through here only once.
            jsonModel.Add(DefsJsonKey.FriendListNode.ACTION_APPLYING, actionNameList);   
            // The Applying type goes to the constructor, before DeSerialize reads the entry.
            var model = new CreateFriendListNodeModel(CreateFriendListNodeModel.Type.Applying);
            model.DeSerialize(jsonModel);

            NodeInfo.NodeData data = new NodeInfo.NodeData();
            data._prfabName = DefsClient.NodeDataPrefabPaths.FRIEND_LIST_NODE;
            data._data = model;
            nodeInfo._nodeDataList.Add(data);
        }
        
        nodeInfoList._nodeInfoList.Add(nodeInfo);

        nodeInfoList._actionList.Add(open);
        return nodeInfoList;
    }

    /// <summary>
    /// 確認テキストを取得。
    /// </summary>
    /// <returns>確認テキスト。</returns>
    string createConfirmationText(){
        // For a name N this gives the question beginning 「N」さんへの申請を.
        return "「"+_selectFriend._model._name+"」さんへの申請を取り消しますか？";
        
    }

    /// <summary>
    /// 確認テキストを作成。
    /// </summary>
    /// <returns>確認テキストを含んだgameObject情報のリスト。</returns>
    public NodeInfoList textConfirmation(){
        NodeInfoList nodeInfoList = new NodeInfoList();

        // ダイアログテキスト
        Dictionary<string, object> jsonModelSample = new Dictionary<string, object>(){
            {"alignment", Defs.ALIGNMENT_CENTER},
            {"fontSize",  Defs.DEFAULT_FONT_SIZE},
            {"text", createConfirmationText()},
        };

        NodeInfo nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;

        var model = new CreateTextModel();
        model.DeSerialize(jsonModelSample);
        NodeInfo.NodeData data = new NodeInfo.NodeData();
        data._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
        data._data = model;
        nodeInfo._nodeDataList.Add(data);

        nodeInfoList._nodeInfoList.Add(nodeInfo);
        return nodeInfoList;
    }
}
