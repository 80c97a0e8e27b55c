/*
 * Drives the battle result status panel. It fills texts from a StatusResultModel, shows or hides
 * sections per view type and builds the reward item list. For raids it also builds the MVP,
 * crusher, discoverer and participant rows, and in every case it then plays the experience-bar
 * animation. The friend popup prefab is created before any player row, because the rows register
 * buttons on it and read its FriendPopupView. Every player row receives UpdateAllFriendButtonText
 * as its callback, so a friend request from one row updates the button wherever that player
 * appears. _isAnimation, _isEndAnimation and _isSkip let outside code watch the animation and cut
 * it short.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//戦闘結果画面の撃破ステータスを表示するクラス
public class StatusResult : MonoBehaviour 
{
    [SerializeField]
    private GameObject _objSpacer;
    
    [SerializeField]
    private GameObject _objRival;
    
    [SerializeField]
    private GameObject _objLevel;
    
    [SerializeField]
    private GameObject _objCircle;
    
    [SerializeField]
    private GameObject _objGetList;
    
    [SerializeField]
    private GameObject _objItemList;
    
    [SerializeField]
    private GameObject _objCrushing;
    
    [SerializeField]
    private GameObject _objParticipantCaption;
    
    [SerializeField]
    private GameObject _objParticipant;
    
    [SerializeField]
    private Text _rival;

    [SerializeField]
    private Text _nowLevel;
    
    [SerializeField]
    private Text _getCirclePoint;

    [SerializeField]
    private Slider _nowLevelSlider;
    
    [SerializeField]
    private Text _nextLevel;
    
    [SerializeField]
    private Text _getExp;
    
    [SerializeField]
    private Text _gold;
    
    [SerializeField]
    private Text _friendPoint;

    //報酬獲得アイテムリスト
    [SerializeField]
    private ItemListResult _getItemList;
    
    //最も貢献したユーザー
    [SerializeField]
    private ContributePlayerResult _mvpPlayer;
    
    //撃破したユーザー
    [SerializeField]
    private ContributePlayerResult _crushingPlayer;
    
    //敵を発見したユーザー
    [SerializeField]
    private ContributePlayerResult _discoveryPlayer;
    
    //プレイヤーリスト
    [SerializeField]
    private ParticipantResult _participantList;

    public StatusResultModel _model { get; private set; }
    
    /// <summary>
    /// Taken from this GameObject in create; isPlayAnimation reads its layer 0 state.
    /// </summary>
    private Animator _animator;
    
    /// <summary>
    /// True while startAnimation is running its experience-bar sequence.
    /// </summary>
    public bool _isAnimation { get; private set; }
    public bool _isEndAnimation { get; private set; }
    /// <summary>
    /// Set from outside to skip the animation. startAnimation resets it to false when it begins, so
    /// a skip set before create has no effect.
    /// </summary>
    public bool _isSkip = false;

    private PopupManager _objPopup;
    
    public void create(StatusResultModel model, PopupManager popup) {
        this._objPopup = popup;
        // Must come before the player rows' create calls, which register their popup buttons on
        // this manager.
        this._objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.FREND_CONFIRMATION);
        
        this._animator = GetComponent<Animator>();
        // changeView, called next, reads _viewType from this model, so the model has to be stored
        // first.
        this._model = model;
        
        //各モードの表示確認
        this.changeView();
        
        //レベルアップあり表示分け
        if (this._model._upLevel != 0) {
            // For example, level 30 with two level-ups shows as "30( +2 )".
            this._nowLevel.text = this._model._userLevel.ToString() + "( +" + this._model._upLevel.ToString() + " )";
        }else{
            this._nowLevel.text = this._model._userLevel.ToString();
        }
        
        //次のレベルまで
        this._nextLevel.text = "次のレベルまであと" + this._model._expShort.ToString();
        
        //獲得経験値
        this._getExp.text = this._model._getExp.ToString();
        
        //獲得サークルポイント
        this._getCirclePoint.text = this._model._getCirclePoint.ToString();
        
        //報酬獲得ゴールド
        this._gold.text = this._model._getGold.ToString();

        //報酬獲得フレンドポイント
        this._friendPoint.text = this._model._getFriendPoint.ToString();

        //報酬獲得アイテム
        this._getItemList.create(this._model._itemList);
        
        // Only raids build the contributor and participant rows; other view types leave those
        // components unfilled.
        if (this._model._viewType == BattleResultWindow.ResultViewType.RAID) {
            //敵の名前
            this._rival.text = this._model._rivalName;
            
            //MVP
            this._mvpPlayer.create(this._model._mvpPlayer, "MVP", this.UpdateAllFriendButtonText, this._objPopup);
            
            //撃破者
            this._crushingPlayer.create(this._model._crushingPlayer, "撃破者", this.UpdateAllFriendButtonText, this._objPopup);
            
            //発見者
            this._discoveryPlayer.create(this._model._discoveryPlayer, "発見者", this.UpdateAllFriendButtonText, this._objPopup);
            
            //参加者リスト
            this._participantList.create(this._model._participantList, this.UpdateAllFriendButtonText, this._objPopup);
        }
        
        //開始時の演出開始
        StartCoroutine(this.startAnimation());
    }
    
    //各モードの表示確認
    private void changeView() {
        // View types not listed here keep the prefab's default visibility. _objLevel, _objGetList
        // and _objItemList are never toggled in this method.
        switch (this._model._viewType) {
            case BattleResultWindow.ResultViewType.USERBATTLE:
                this._objSpacer.SetActive(false);
                this._objRival.SetActive(false);
                this._objCircle.SetActive(false);
                this._objCrushing.SetActive(false);
                this._objParticipantCaption.SetActive(false);
                this._objParticipant.SetActive(false);
                break;
            case BattleResultWindow.ResultViewType.RAID:
                this._objSpacer.SetActive(false);
                this._objCircle.SetActive(true);
                break;
            case BattleResultWindow.ResultViewType.AREABOSS:
                this._objRival.SetActive(false);
                this._objCircle.SetActive(false);
                this._objCrushing.SetActive(false);
                this._objParticipantCaption.SetActive(false);
                this._objParticipant.SetActive(false);
                break;
        }
    }

    //撃破ステータスの演出
    private IEnumerator startAnimation(bool isSkip = false){
        //経験値バー
        this._nowLevelSlider.value = (float)this._model._StartExpPercent * 0.01f;
        
        //レベルアップ状況
        int _levelUp = this._model._upLevel;
        
        //演出フラグ
        this._isAnimation = true;
        this._isEndAnimation = false;
        this._isSkip = false;
        
        //開始パーセント指定
        int startExpPercent = this._model._StartExpPercent;
        
        //演出が再生し終わるまで待機
        while (this.isPlayAnimation()) {
            // Yields one frame at a time until the panel's opening animator state has played
            // through once, and only then does the bar start moving.
            yield return null;
        }
        
        //ループSE開始
        AudioSource sound = SoundManager.Instance.playLoopSE(DefsSound.LoopSE.se_036);
        
        //レベルアップがなくなるまで演出を再生
        while (_levelUp >= 0) {
            
            // Example with start 40, end 30 and one level-up. The first pass fills 40 to 100 and
            // resets to 0, and the level-up count drops to 0. The second pass fills 0 to 30 and
            // stops, after which the count becomes -1 and the outer loop ends.
            while ( startExpPercent <= 100 ) {
                // Each frame advances the bar by one percent, mapped to the slider by 0.01, so 40
                // becomes 0.4.
                float value = (float)startExpPercent * 0.01f;
                this._nowLevelSlider.value = value;
                
                //レベルアップ分を終了するとき
                if (startExpPercent == 100 ) {
                    // Reaching 100 means a whole level has been filled, so the next pass starts
                    // from 0.
                    startExpPercent = 0;
                    break;
                }

                //現在のレベルの最後に終了するとき
                if ( _levelUp == 0 && startExpPercent == this._model._EndExpPercent ) {
                    // Only the final level stops at the end percentage; earlier levels always run
                    // to 100.
                    break;
                }
                
                startExpPercent++;
                yield return null;
                
                //スキップされた
                if ( this._isSkip ) {
                    // The skip flag is checked only after a frame has passed. The bar is left at
                    // the percentage reached, not moved to the end value.
                    this._nowLevelSlider.value = (float)startExpPercent * 0.01f;
                    this._isAnimation = false;
                    this._isEndAnimation = true;
                    break;
                }
            }
            
            _levelUp--;
            //レベルアップ数が更新される場合、別の演出が入るのでスキップしたらループを抜ける
            if ( this._isSkip ) {
                break;
            };
            
            yield return null;
        }
        
        //ループSE終了
        if (sound != null) {
            // This line is reached on both the normal and the skipped path, so the looping sound
            // stops either way.
            SoundManager.Instance.stopLoopSE(sound);
        }
        
        // These flags are also set inside the inner loop on skip; setting them here covers the
        // normal finish.
        this._isAnimation = false;
        this._isEndAnimation = true;
        yield return true;
    }
    
    //演出が再生中かを調べる
    private bool isPlayAnimation() {
        // A normalizedTime below 1 means the current state on layer 0 has not yet completed one
        // full play.
        return this._animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f ? true : false;
    }
    
    /// <summary>
    /// Called by any player row after a friend request, with the requested mid. Each of the four
    /// displays is given its own model, so only rows whose player matches that mid change.
    /// </summary>
    private void UpdateAllFriendButtonText(int selectPlayerMid) {
        this._mvpPlayer.UpdateFriendButtonText(this._model._mvpPlayer, selectPlayerMid);
        this._crushingPlayer.UpdateFriendButtonText(this._model._crushingPlayer, selectPlayerMid);
        this._discoveryPlayer.UpdateFriendButtonText(this._model._discoveryPlayer, selectPlayerMid);
        this._participantList.UpdateFriendButtonText(this._model._participantList, selectPlayerMid);
    }
}
