using System.Collections.Generic;

/// <summary>
/// チュートリアルで選択出来るキャラクター1人のモデルクラス
/// 名前とプロフィールはキャラマスターから取る
/// </summary>
public class GetTutorialCharaDetailModel : Model {

    public int _cardId { private set; get; }
    public int _characterId { private set; get; }
    public string _serif { private set; get; }
    public string _name { private set; get; }
    public int _height { private set; get; }
    public int _weight { private set; get; }
    public string _3Size { private set; get; }
    public string _personality { private set; get; }

    public GetTutorialCharaDetailModel(Dictionary<string, object> jsonObj) {
        DeSerialize(jsonObj);
    }

    public override void DeSerialize(Dictionary<string, object> jsonObj) {
        if (jsonObj != null) {
            _cardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialChara.CARD_ID);
            _characterId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialChara.CHARACTER_ID);
            _serif = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialChara.SERIF);

            Dictionary<string, object> characterMaster = CacheMasterDataManager.getCharacterMasterByPrimaryKey(_characterId);
            if (characterMaster != null) {
                _name = JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Character.NAME);
                _height = JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.HEIGHT);
                _weight = JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.WEIGHT);
                _3Size = "B" + JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.BUST_SIZE)
                    + " W" + JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.WAIST_SIZE)
                    + " H" + JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.HIP_SIZE);
                _personality = JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Character.PERSONALITY);
            }
        }
    }

    public override Dictionary<string, object> Serialize() {
        return null;
    }
}
