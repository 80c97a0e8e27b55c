/*
 * Reads a boot-info JSON dictionary into one list of strings per asset or text category, such as
 * thumbnails, items, equipment, tutorial images and voices, tips, BGM, SE, navigator voice and
 * images, and gacha backgrounds. DeSerialize fills every property, each from its own
 * DefsJsonKey.CommonBootInfo key through JsonObject.GetListStringJsonDicForKey. The constructor
 * sets nothing, so each property stays null until DeSerialize has run.
 */
using System.Collections.Generic;


/// <summary>
/// CommonBootInfoデータクラス
/// </summary>
public class CommonBootInfoAssetBundleModel : Model {
    /// <summary>
    /// Setters are private, so DeSerialize is the only code that assigns these lists; other code
    /// only reads them.
    /// </summary>
    public List<string> _thumbnail { get; private set; }
    public List<string> _item { get; private set; }
    public List<string> _equipment { get; private set; }
    public List<string> _tutorialImg { get; private set; }
    public List<string> _texts { get; private set; }
    public List<string> _tips { get; private set; }
    public List<string> _tutorialTips { get; private set; }
    public List<string> _bgm { get; private set; }
    public List<string> _se { get; private set; }
    public List<string> _naviVoice { get; private set; }
    /// <summary>
    /// Despite its name, this list is filled from the TUTORIAL_VOICE key, not from a plain tutorial
    /// key.
    /// </summary>
    public List<string> _tutorial { get; private set; }
    public List<string> _naviImg { get; private set; }
    public List<string> _gachaBgChara { get; private set; }
    public List<string> _gachaBgEquip { get; private set; }

    /// <summary>
    /// @brief コンストラクタ
    /// </summary>
    public CommonBootInfoAssetBundleModel() { }

    /// <summary>
    /// @brief JSONデータからBootINfoクラスへのデシリアライズ(bundleから来たデータ用)
    /// </summary>
    /// <param name="jsonObj">獲得したJSONファイル</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj) {
        // Each lookup is independent of the others, so the order of these assignments has no
        // effect on the result.
        _thumbnail = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.THUMBNAIL);
        _tutorialImg = JsonObject.GetListStringJsonDicForKey ( jsonObj, DefsJsonKey.CommonBootInfo.TUTORIAL_IMG );
        _texts = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.TEXTS );
        _tips = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.TIPS );
        _tutorialTips = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.TUTORIAL_TIPS );
        _bgm = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.BGM );
        _se = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.SE );
        _naviVoice = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.NAVI_VOICE );
        // The key is TUTORIAL_VOICE, so _tutorial holds the tutorial voice entries, kept apart
        // from _tutorialImg and _tutorialTips.
        _tutorial = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.TUTORIAL_VOICE); 
        _item = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.ITEM );
        _equipment = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.EQUIPMENT );
        _naviImg = JsonObject.GetListStringJsonDicForKey( jsonObj, DefsJsonKey.CommonBootInfo.NAVI_IMG );
        _gachaBgChara = JsonObject.GetListStringJsonDicForKey (jsonObj, DefsJsonKey.CommonBootInfo.GACHA_BG_CHARA);
        _gachaBgEquip = JsonObject.GetListStringJsonDicForKey (jsonObj, DefsJsonKey.CommonBootInfo.GACHA_BG_EQUIP);
    }

    /// <summary>
    /// @brief クラスからJSONデータへのシリアライズ
    /// </summary>
    /// <returns>シリアライズしたJSONデータ</returns>
    public override Dictionary<string, object> Serialize() {
        return null;
    }
}
