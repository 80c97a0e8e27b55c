/*
 * Fills a battle result panel from a BattleResultModel. create writes the win and lose totals,
 * adding a colored "( +n)" suffix when the model reports a positive increment, then the
 * supporter's name and level, and a thumbnail built from the model's leader card data. create also
 * stores the PopupManager that the popup setup, requestFriend and the friend request coroutine use
 * later, so it must run before any of them. requestFriendApi sends the supporter's mid to the
 * friend registration API, then opens the Result popup with the body text built by resultText from
 * the response.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using Torrenia.Fc.Test.Thumbnail;

public class BattleResult : MonoBehaviour
{
    [SerializeField]
    private Text _winValue;
    [SerializeField]
    private Text _loseValue;
    [SerializeField]
    private Text _drawValue;
    [SerializeField]
    private CreateThumbnailNode _thumbnail;
    [SerializeField]
    private Text _userLevel;
    [SerializeField]
    private Text _userName;
    [SerializeField]
    private Button _requestFriendButton;

    PopupManager _objPopup;

       /// <summary>
       /// Only create sets this; the friend request reads the supporter's mid from it.
       /// </summary>
       public BattleResultModel _model { get; private set; }


	readonly string _colorCode = "<color=#1FB1F4FF>";

   readonly string _endColorCode = "</color>";

    public void create(BattleResultModel model,PopupManager popup)
    {
        _objPopup = popup;
        _model = model;
        // Example: a _winCount of 12 and an _addWinCount of 3 give "12( +3)", with the 3 inside
        // the rich-text color tag. An increment of 0 or less shows just "12".
        if(_model._addWinCount>0)
        {
            _winValue.text =  _model._winCount.ToString()+"( +" + _colorCode + _model._addWinCount.ToString()+_endColorCode+")";
        }else
        {
            _winValue.text = _model._winCount.ToString();
        }

        if (_model._addLoseCount > 0)
        {
            _loseValue.text = _model._loseCount.ToString()+"( +" + _colorCode + _model._addLoseCount.ToString() + _endColorCode + ")";
        }
        else
        {
            _loseValue.text = _model._loseCount.ToString();
        }

        this._userName.text = _model._supporterName;

        this._userLevel.text = _model._supporterLevel.ToString();

        CreateThumbnailNodeModel thumbmail = new CreateThumbnailNodeModel();
        // The model's getter builds a new dictionary on each access, holding the leader card's
        // ids, level and limit break count under the thumbnail list key.
        thumbmail.DeSerialize(this._model._GetThumbnailJsonDate);


        this._thumbnail.create(thumbmail, null);

        // Nothing here sets the component back to enabled when _isFriend is false.
        if(_model._isFriend == true)
        {
            this._requestFriendButton.enabled = false;
        }
    }


	/// <summary>
	/// Registers two popups with the stored PopupManager. The first is a small Result popup with
	/// one Close button; the second is a middle-sized popup under the ItemPopup key, whose OK
	/// button calls requestFriend.
	/// </summary>
	private void initializationPopup()
	{
		//リザルトポップアップ生成
		_objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
		var resultButtonList = new List<PopupButtonModel>() {
			new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_ON, _objPopup.closeAnimetion)
		};
		_objPopup.setPopupButtonData(PopupManager.PopupKey.Result, "結果", resultButtonList);

        //ポップアップ生成
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_MIDDLE);
        var buttonList = new List<PopupButtonModel>() {
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
            new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, requestFriend),
        };
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ItemPopup, "回復アイテム一覧", buttonList);
    }

    public void requestFriend()
    {
        _objPopup.closeAnimetion();
    }

	private IEnumerator requestFriendApi()
	{
		var param = new Dictionary<string, object> {
			{"to_mid", this._model._supporterMid},
		};

		ApiResult apiresult = null;
		// The coroutine waits for the request to finish, and the callback stores the response so
		// it can be read after the yield.
		yield return StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Api.Url.REG_FRIEND, (ApiResult resutl) => {
			apiresult = resutl;
		}, param));

		// Touch protection is switched on before the Result popup opens with the message from the
		// response.
		_objPopup.setTouchProtection (true);
		StartCoroutine (_objPopup.openAnimetion (PopupManager.PopupKey.Result, resultText(apiresult)));
	}

    /// <summary>
    /// Builds a one-node list holding a single left-aligned text at font size 50. Its text is the
    /// process_message string from the response's _data.
    /// </summary>
    public NodeInfoList resultText(ApiResult result)
    {
		var nodeInfo = new NodeInfoList ();

		var textParam = 
			new Dictionary<string,object> {
				{ "alignment", "left"},
				{ "fontSize", 50},
				{ "text", JsonObject.GetStringForKey(result._data, "process_message")}
			}; 


		var texts = new NodeInfo ();
		texts._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
		var textModel = new CreateTextModel ();
		textModel.DeSerialize (textParam);

		var textBaseInfo = new NodeInfo.NodeData ();
		textBaseInfo._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
		textBaseInfo._data = textModel;
		texts._nodeDataList.Add (textBaseInfo);

		nodeInfo._nodeInfoList.Add (texts);

		return nodeInfo;
    }
}
