/*
 * Drives the tutorial leader-selection screen on top of the lateral-move base class. init wires
 * the voice button and drag gestures, then hands the model list and create to the base-class init.
 * onClickMoveLeft and onClickMoveRight pass create to the slide methods. create clears the status
 * panel and instantiates the view prefab for the selected model. After 0.3 seconds it fills the
 * texts, enables the buttons, plays the character's voice and records the popup text and id.
 * Pressing OK calls the first action given to init with this manager, whose _popupText and
 * _characterId describe the character shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TutorialLeaderSelectViewManager : MoveLaterallyManager {
    [SerializeField]
    RectTransform _objParent;

    [SerializeField]
    Text _serifText;

    [SerializeField]
    Text _statusHeightText;

    [SerializeField]
    Text _statusBodyWeightText;

    [SerializeField]
    Text _status3SizeText;

    [SerializeField]
    Text _statusPersonalityText;

    [SerializeField]
    Button _voiceButton;

    [SerializeField]
    Button _buttonOk;

    ControlDrag _controlDrag;
    /// <summary>
    /// Never assigned, so it holds the enum's default value when passed to the base init.
    /// </summary>
    readonly MoveLaterallyAnimator.LoadAnimationType _loadAnimationType;
    readonly string _prefabPath = DefsClient.PrefabPaths.TUTORIAL_LEADER_SELECT_PATH;
    /// <summary>
    /// Stays null when init receives an empty action list; the OK button then never gets a
    /// listener.
    /// </summary>
    UnityAction<object> _action = null;
    List<GetTutorialCharaDetailModel> _modelList = new List<GetTutorialCharaDetailModel>();

    public string _popupText {
        private set;
        get;
    }

    public int _characterId {
        private set;
        get;
    }

    /// <summary>
    /// Only the first action in actionList is used, and an empty list is allowed.
    /// </summary>
    public void init(List<GetTutorialCharaDetailModel> modelList, List<UnityAction<object>> actionList) {
        _modelList = modelList;

        if (0 < actionList.Count) {
            _action = actionList[0];
        }

        Button.ButtonClickedEvent buttonPlayVoice = new Button.ButtonClickedEvent();
        buttonPlayVoice.AddListener(OnClickPlayVoice);
        // Assigning a new event object replaces any listeners set earlier, so calling init twice
        // does not double the voice playback.
        _voiceButton.onClick = buttonPlayVoice;

        // ControlDrag must be on the same GameObject; drags are routed to onClickMoveLeft and
        // onClickMoveRight.
        _controlDrag = gameObject.GetComponent<ControlDrag>();
        _controlDrag.setDelegate(onClickMoveLeft, onClickMoveRight);

        init(_modelList, create, _loadAnimationType, 0, DefsSound.SE.se_028);
    }

    void create() {
        // オブジェクト生成前にキャラクター情報を削除する。
        clearCharaData();

        GameObject obj = Instantiate(Resources.Load(_prefabPath), Vector3.zero, Quaternion.identity) as GameObject;
        // Passing false keeps the view from holding its world position, so it lays out relative to
        // _objParent.
        obj.GetComponent<RectTransform>().SetParent(_objParent, false);
        obj.GetComponent<TutorialLeaderSelectView>().create(_modelList[_selectIndex]);

        setObject(obj);

        // The buttons stay disabled by clearCharaData until this coroutine fills the data.
        StartCoroutine(setCharaDataFromWaitAnimation());
    }

    IEnumerator setCharaDataFromWaitAnimation() {
        yield return new WaitForSeconds(0.3f);
        // setCharaData reads _selectIndex when the wait ends, not when create ran, so after quick
        // slides every pending coroutine shows the character selected at that moment.
        setCharaData();
    }

    public override void onClickMoveLeft() {
        slideMoveLeft(create);
    }

    public override void onClickMoveRight() {
        slideMoveRight(create);
    }

    protected override void slideMoveLeft(Delegate createGameObj) {
        base.slideMoveLeft(createGameObj);
    }

    protected override void slideMoveRight(Delegate createGameObj) {
        base.slideMoveRight(createGameObj);
    }

    /// <summary>
    /// Each call swaps in a fresh event, so repeated selections leave one clickEvent listener on
    /// the OK button.
    /// </summary>
    void onClickbutton() {
        if (_action != null) {
            Button.ButtonClickedEvent button = new Button.ButtonClickedEvent();
            button.AddListener(clickEvent);
            _buttonOk.onClick = button;
        }
    }

    void clickEvent() {
        // Passes the manager itself, so the receiver can read _popupText and _characterId from it.
        _action(this);
    }

    public void setCharaData() {
        // The two checks skip the update when the list is empty or the index is out of range,
        // leaving the cleared panel and disabled buttons from clearCharaData.
        if (0 < _modelList.Count) {
            if (_selectIndex < _modelList.Count) {
                GetTutorialCharaDetailModel model = _modelList[_selectIndex];

                _serifText.text = model._serif;
                // A height of 158 shows as 158cm, and a weight of 45 as 45kg.
                _statusHeightText.text = model._height.ToString() + "cm";           //センチ
                _statusBodyWeightText.text = model._weight.ToString() + "kg";       //キロ
                _status3SizeText.text = model._3Size;
                _statusPersonalityText.text = model._personality;

                onClickbutton();
                _buttonOk.interactable = true;

                _voiceButton.interactable = true;
                _popupText = "<color='" + Defs.FONT_COLOR_CODE_PINK + "'>" + model._name + "</color>をリーダーにしますか？";
                _characterId = model._characterId;

                // The voice plays each time a character's data is shown, and again whenever the
                // voice button is pressed.
                playVoice(_characterId);
            }
        }
    }

    void OnClickPlayVoice() {
        playVoice(_characterId);
    }

    void playVoice(int charaId) {
        DefsClient.SoundPaths.TutorialCharaVoice tutorialCharaVoice = getTutorialCharaVoiceEnum(charaId);

        if (tutorialCharaVoice != DefsClient.SoundPaths.TutorialCharaVoice.None) {
            SoundManager.Instance.playVoiceByTutorial(tutorialCharaVoice);
        }
    }

    DefsClient.SoundPaths.TutorialCharaVoice getTutorialCharaVoiceEnum(int charaId) {
        // Only ids defined in the enum map to a voice; any other id yields None and playVoice
        // stays silent.
        return Enum.IsDefined(typeof(DefsClient.SoundPaths.TutorialCharaVoice), charaId)
            ? (DefsClient.SoundPaths.TutorialCharaVoice)Enum.ToObject(typeof(DefsClient.SoundPaths.TutorialCharaVoice), charaId)
            : DefsClient.SoundPaths.TutorialCharaVoice.None;
    }

    /// <summary>
    /// Disabling both buttons stops the user from confirming, or playing a voice for, a character
    /// whose data is not filled in yet.
    /// </summary>
    public void clearCharaData() {
        _serifText.text = string.Empty;
        _statusHeightText.text = string.Empty;
        _statusBodyWeightText.text = string.Empty;
        _status3SizeText.text = string.Empty;
        _statusPersonalityText.text = string.Empty;

        _voiceButton.interactable = false;
        _buttonOk.interactable = false;
    }
}
