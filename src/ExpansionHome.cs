/*
 * Shows an enlarged background and character image, opened and closed by two buttons. Start sizes
 * the background, wires both buttons and then hides this object. Opening shows it and hides the
 * main menu through the SceneManager singleton; closing reverses both steps. changeCharacter picks
 * the sprites at the same index from two lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;


public class ExpansionHome : MonoBehaviour {

    [SerializeField]
    RectTransform _objExpansionBg;
    [SerializeField]
    Button _objOnExpansionButton;
    [SerializeField]
    Button _objOffExpansionButton;
    [SerializeField]
    Image _imageBg;
    [SerializeField]
    Image _imageCharacter;

	// Use this for initialization
	void Start () {
        //オブジェクトの大きさを決める
        Vector2 _expansionSize = this._objExpansionBg.sizeDelta;
        // The background height is set to this object's width while its own width is kept; for
        // example, a width of 750 gives a height of 750.
        _expansionSize.y = this.gameObject.GetComponent<RectTransform>().sizeDelta.x;
        _objExpansionBg.sizeDelta = _expansionSize;
        //ボタンのイベントを作る
        Button.ButtonClickedEvent _onExpansion = new Button.ButtonClickedEvent();
        //クリック処理
        _onExpansion.AddListener(onExpansionHome);
        //クリック処理を入れる
        this._objOnExpansionButton.onClick = _onExpansion;
        //ボタンのイベントを作る
        Button.ButtonClickedEvent _offExpansion = new Button.ButtonClickedEvent();
        //クリック処理
        _offExpansion.AddListener(offExpansionHome);
        //クリック処理を入れる
        this._objOffExpansionButton.onClick = _offExpansion;
        //ボタンを画面上から消す
        this.gameObject.SetActive(false);

    }

    /// <summary>
    /// 選択された表示にする
    /// </summary>
    /// <param name="bgList">背景画像のリストを格納しているもの</param>
    /// <param name="characterList">キャラクター画像のリストを格納しているもの</param>
    /// <param name="nowSelect">選択している数字</param>
    public void changeCharacter(List<Sprite> bgList, List<Sprite> characterList, int nowSelect) {
        // Both lists must hold an entry at nowSelect; a shorter list makes the indexer throw.
        this._imageBg.sprite = bgList[nowSelect];
        this._imageCharacter.sprite = characterList[nowSelect];
    }

    // ボタンをクリックしたら拡大
    private void onExpansionHome() {
        this.gameObject.SetActive(true);
        SingletonMonoBehaviour<SceneManager>.Instance.setActiveMainMenu(false);
        //オブジェクトの大きさを決める
        Vector2 _expansionSize = this._objExpansionBg.sizeDelta;
        // The background size is worked out again on every open, not only in Start.
        _expansionSize.y = this.gameObject.GetComponent<RectTransform>().sizeDelta.x;
        _objExpansionBg.sizeDelta = _expansionSize;
    }

    // ×をクリックしたら拡大前に
    private void offExpansionHome() {
        SingletonMonoBehaviour<SceneManager>.Instance.setActiveMainMenu(true);
        this.gameObject.SetActive(false);
    }

    //　データを生成しなおすときに必要
    public void selfDestroy() {
        this.gameObject.SetActive (true);
        Destroy (this.gameObject);
    }
}
