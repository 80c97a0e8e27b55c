/*
 * Reads a login-bonus notice popup's title and message plus its reward. BonusDetail parses the
 * reward from the same flat dictionary, and Serialize returns null.
 */
using System.Collections.Generic;
/*ログインボーナスお知らせポップアップのModel*/
public class LoginBonusPopupInfoModel: Model
{
    public LoginBonusPopupInfoModel()
    { }
    // タイトル
    public string _title { get; private set; }
    // メッセージ
    public string _message { get; private set; }
    // ログインボーナスの詳細
    public BonusDetail _detail { get; private set; }

    // ログインボーナスポップアップの情報をDeserializeする。
    public override void DeSerialize(Dictionary<string, object> item)
    {
        _title = JsonObject.GetStringForKey(item, DefsJsonKey.GetLoginBonusInfo.TITLE);
        _message = JsonObject.GetStringForKey(item, DefsJsonKey.GetLoginBonusInfo.MESSAGE);
        // The whole dictionary is handed on, so the reward keys sit beside the title and message
        // keys.
        _detail = new BonusDetail();
        _detail.DeSerialize(item);
    }

    // ログインボーナスポップアップの情報をSerializeする
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
