/*
 * Turns a click on this entry point's button into a call to a stored callback, passing the index
 * the entry was given. setPointNumber must run before any click, because _action stays null until
 * then.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// EntryPointPrefabの管理をするクラス
/// EntryPointsにアタッチして使用する
/// </summary>
public class EntryPointPrefab : MonoBehaviour {
    //自分が作成した順(何番目のコンテンツか)
    int _pointNumber;
    //ワールド
    Button _button;
    //呼び出すアクション
    UnityAction<int> _action;

    /// <summary>
    /// 番号を指定する
    /// 本来はビルド中に行うのが望ましいが、EntryPointPrefabそのものを制作者が
    /// 操作することはできないため、ビルド中挿入が不可
    /// </summary>
    /// <param name="pointCount">指定したい番号</param>
    public void setPointNumber(int pointCount, UnityAction<int> action) {
        this._pointNumber = pointCount;
        //ワールドのボタンを参照する
        this._button = this.gameObject.GetComponent<Button>();
        //本来はボタンイベントをインスペクタから設定することができるが、
        //Resourcesのため、インスペクタから指定することができないため、以下の設定を行う
        Button.ButtonClickedEvent _clickEvent = new Button.ButtonClickedEvent();
        // ボタンのイベントにクリックメゾットを追加
        _clickEvent.AddListener(clickEvent);

        //ボタンイベントのセット
        this._button.onClick = _clickEvent;

        this._action = action;
    }

    public void clickEvent() {
        this._action.Invoke(this._pointNumber);
    }
}
