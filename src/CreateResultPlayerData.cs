/*
 * Shows one player row on the battle result screen: name, level, thumbnail, background and a
 * friend-request button whose label and state come from the model's friend flag. Clicking an
 * enabled button opens the shared Confirmation popup for this row. The popup's OK button sends the
 * friend request and then calls the callback passed into create with the requested player's mid,
 * so the owner can refresh every row showing that player. create has to run first, since it stores
 * the model, callback and popup that the later handlers use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateResultPlayerData : MonoBehaviour 
{
    [SerializeField]
    private CreateThumbnailNode _thumbnail;
    
    [SerializeField]
    private Text _name;
    
    [SerializeField]
    private Text _level;
    
    [SerializeField]
    private Image _bg;
    
    [SerializeField]
    private Sprite[] _bgSprite;
    
    [SerializeField]
    private Button _friendButton;
    
    [SerializeField]
    private Text _friendButtonText;
    
    [SerializeField]
    private Sprite[] _friendButtonSprite;
    
    private PopupManager _objPopup;
    private CreateResultPlayerDataModel _model;
    
    /// <summary>
    /// Supplied by the owning screen and called with the mid after a request finishes, so other
    /// rows showing the same player can switch to the pending state.
    /// </summary>
    private System.Action<int> updateAllFriendButtonAction;
    
    /// <summary>
    /// create also calls initializationPopup, which uses objPopup, so a popup manager has to be
    /// passed for the row to work.
    /// </summary>
    public void create(CreateResultPlayerDataModel model, System.Action<int> action, PopupManager objPopup = null) 
    {
        this._model = model;
        this.updateAllFriendButtonAction = action;
        this._objPopup = objPopup;
        
        //名前とレベルを表示
        this._name.text = model._name;
        // For example, level 25 shows as "Lv.25".
        this._level.text = "Lv." + model._level.ToString();
        
        //サムネイル作成
        CreateThumbnailNodeModel modelTmp = new CreateThumbnailNodeModel();
        // The thumbnail is built from the raw JSON the model holds, not from the model's own
        // parsed fields.
        modelTmp.DeSerialize(model._GetThumbnailJsonDate);
        _thumbnail.create(modelTmp, null);
        
        //背景、フレンド申請ボタン
        if (model._myFlg) {
            //フレンド申請ボタンを使用しない
            this._bg.sprite = this._bgSprite[0];
            // Rows for the current user use background 0 and hide the button entirely. Every other
            // row uses background 1 and a button state chosen from the friend flag.
            this._friendButton.gameObject.SetActive(false);
        } else {
            //フレンド申請ボタンの状態
            this._bg.sprite = this._bgSprite[1];
            // Flag 0 leaves the button usable, and flags 1, 2 and 3 show a disabled label. Any
            // other value leaves the button as the prefab set it up.
            switch (model._friendFlg) {
                case 0:
                    //申請可
                    this.setFriendButton("フレンド申請", true);
                    break;
                case 1:
                    //すでにフレンド
                    this.setFriendButton("フレンド登録済", false);
                    break;
                case 2:
                    //すでに申請済み
                    this.setFriendButton("フレンド申請中", false);
                    break;
                case 3:
                    //すでに承認メニューに登録済み
                    this.setFriendButton("フレンド承認待", false);
                    break;
            }
        }
        
        this.initializationPopup();
    }

    /// <summary>
    /// An enabled button gets sprite 1, white-on-blue text and the click handler. A disabled one
    /// gets sprite 0 and blue-on-white text, and because interactable is false no click reaches a
    /// handler.
    /// </summary>
    private void setFriendButton(string text, bool isOn) {
        this._friendButtonText.text = text;
        this._friendButton.interactable = isOn;
        if (isOn) {
            this._friendButtonText.color = parseColorCode(Defs.FONT_COLOR_CODE_WHITE_ON_BLUE_BTN);
            this._friendButton.image.sprite = this._friendButtonSprite[1];
            this._friendButton.onClick.AddListener(onClickFriendButton);
        } else {
            this._friendButtonText.color = parseColorCode(Defs.FONT_COLOR_CODE_BLUE_ON_WHITE_BTN);
            this._friendButton.image.sprite = this._friendButtonSprite[0];
        }
    }

    //カラーコードから色を返却
    private Color parseColorCode(string hexColor) {
        Color parsedColor;
        // A code that fails to parse falls back to white instead of failing.
        if (ColorUtility.TryParseHtmlString(hexColor, out parsedColor)) 
            return parsedColor;
        else 
            return Color.white;
    }

    //フレンド申請の確認ポップアップの初期化
    private void initializationPopup() {
        // Cancel only closes the popup, while OK runs requestFriend.
        List<PopupButtonModel> popupButtonModelList = new List<PopupButtonModel> {
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, () => { this._objPopup.closeAnimetion(); }),
            new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, requestFriend)
        };

        this._objPopup.setPopupButtonData(PopupManager.PopupKey.Confirmation, "フレンド申請", popupButtonModelList);
    }

    //フレンド申請のリクエスト
    public void requestFriend(){
        this._objPopup.closeAnimetion();
        StartCoroutine(requestFriendApi());
    }
    
    private IEnumerator requestFriendApi() {
        // The target mid comes from the FriendPopupView inside the popup, which
        // onClickFriendButton initializes with this row's model before opening it.
        int mid = this._objPopup.GetComponentInChildren<FriendPopupView>().Mid;
        Dictionary<string,object> param = new Dictionary<string,object>();
        param.Add("to_mid", mid);
        // Yielding on the nested coroutine means the callback below runs only after the API call's
        // coroutine has finished.
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.REG_FRIEND, null, param)); //フレンド申請
        
        if (this.updateAllFriendButtonAction != null) {
            this.updateAllFriendButtonAction(mid);
        }
    }

    //フレンド申請の確認テキストが書かれたポップアップを開く
    private void onClickFriendButton() {
        // The shared popup view is loaded with this row's model first, so a later OK press reads
        // this row's player.
        this._objPopup.GetComponentInChildren<FriendPopupView>().init(this._model);
        StartCoroutine(this._objPopup.openAnimetion(PopupManager.PopupKey.Confirmation));
    }
    
    public void UpdateFriendButtonRegApply(CreateResultPlayerDataModel model, int selectPlayerMid) {
        // Rows for other players are left untouched.
        if ( model._mid == selectPlayerMid ) {
            this.setFriendButton("フレンド申請中", false);
        }
    }
}
