using UnityEngine;
using UnityEngine.UI;
using Utage;

/// <summary>
/// メッセージウィンドウの管理インターフェース
/// 任意で実装し、prefabに追加すること
/// </summary>
public interface IAdvMessageWindow 
{
    /// <summary>
    /// Lower-case name so a MonoBehaviour's own gameObject property satisfies this member.
    /// </summary>
    GameObject gameObject { get; }
    /// <summary>
    /// ウィンドウが作成（登録）された時に呼ばれます
    /// </summary>
    /// <param name="windowManager"></param>
    void OnInit( AdvMessageWindowManager windowManager );
    /// <summary>
    /// リセット時に呼ばれます
    /// （セーブデータのロードや、スキップ後に呼ばれます）
    /// </summary>
    void OnReset();
    /// <summary>
    /// ウィンドウがアクティブ状態に変化した時に呼ばれます
    /// </summary>
    /// <param name="isActive">アクティブ状態かどうか</param>
    void OnChangeActive(bool isActive);
    /// <summary>
    /// ウィンドウが現在の会話先もしくは会話先でなくなった時に呼ばれます
    /// （「戦国ケータイ」で使用）
    /// </summary>
    /// <param name="isCurrent">カレント状態かどうか</param>
    void OnChangeCurrent(bool isCurrent);

    /// <summary>
    /// テキストが変更された時に呼ばれる
    /// </summary>
    /// <param name="window"></param>
    void OnTextChanged( AdvMessageWindow window);
}
