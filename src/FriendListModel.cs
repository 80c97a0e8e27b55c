/*
 * Data models for the friend list screen, filled from a parsed JSON dictionary. One keeps the
 * friend_list sub-dictionary, and the other keeps one friend's id, level, name and last play time.
 * Both leave their properties at defaults when given null.
 */
using System.Collections.Generic;
/// <summary> フレンドリストシーンモデル </summary>
public class FriendListModel : Model {

    public Dictionary<string, object> _titleList { get; private set; }

    public FriendListModel() {}

    /// <summary>
    /// データモデルを作成する
    /// </summary>
    /// <param name="item">パース元データ</param>
    public override void DeSerialize(Dictionary<string, object> item) {
        if (item != null) {
            // Only the friend_list entry is read; any other keys are ignored.
            _titleList = JsonObject.GetJsonDicForKey(item, "friend_list");
        }
    }

    /// <summary>
    /// データをシリアライズする
    /// </summary>
    /// <returns>シリアライズしたデータ</returns>
    public override Dictionary<string, object> Serialize() {
        return null;
    }
}
/// <summary>
/// フレンドリスト詳細データモデル
/// </summary>
public class FriendListDetailModel : Model {

    public int _friendMemberId { get; private set; }
    public int _friendUserLevel { get; private set; }
    public string _friendUserName { get; private set; }
    public string _lastPlayTime { get; private set; }

    public FriendListDetailModel() { }

    /// <summary>
    /// デシリアライズ
    /// </summary>
    /// <param name="item">Item.</param>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // Reads the keys mid, level, name and last_time; the last play time is kept as a
            // string.
            _friendMemberId = JsonObject.GetIntegerForKey(item, "mid");
            _friendUserLevel = JsonObject.GetIntegerForKey(item, "level");
            _friendUserName = JsonObject.GetStringForKey(item, "name");
            _lastPlayTime = JsonObject.GetStringForKey(item, "last_time");
        }
    }

    /// <summary>
    /// シリアライズ
    /// </summary>
    /// <returns>The serialize.</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
