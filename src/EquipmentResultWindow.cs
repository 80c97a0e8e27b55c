/*
 * Shows the result window for one owned equipment item. Initialize must run as a coroutine and
 * finish before OnClick, which relies on the process type it records. That coroutine wires the
 * button, reads the composition process type from CardCompositionCache and looks up the item's
 * master record by its equipment id. It then loads the asset bundle named in that record, sets the
 * detail sprite, and fills the texts from both the master record and the user model. OnClick
 * clears the cached equipment API result and, based on the recorded process type, pushes the next
 * scene or moves the tutorial on.
 */
using Torrenia.Fc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Extensions;

/// <summary>
/// 強化結果画面
/// </summary>
public class EquipmentResultWindow : MonoBehaviour
{
    // 名前のテキスト
    [SerializeField] private Text   _nameText         = null;
    // レベルのテキスト
    [SerializeField] private Text   _levelText        = null;
    // 攻撃のテキスト
    [SerializeField] private Text   _attackText       = null;
    // 防御のテキスト
    [SerializeField] private Text   _defenseText      = null;
    // レベルのテキスト
    [SerializeField] private Text   _lvText           = null;
    // 限界突破数のテキスト
    [SerializeField] private Text   _LimitBreakText    = null;
    /// <summary>
    /// Receives the detail sprite once the asset bundle has loaded.
    /// </summary>
    [SerializeField] private Image  _cardImage        = null;
    // 限界突破の画像
    [SerializeField] private Image  _limitBreakImage  = null;
    // 強化ボタン
    [SerializeField] private Button _button           = null;

    /// <summary>
    /// Set in Initialize. master is the master-data dictionary for the item's equipment id and is
    /// read again by InitializeTextView.
    /// </summary>
    private UserEquipmentDetailModel            _model;
    private Defs.CompoProcessType               _type;
    private Dictionary<string, object>          master;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="model">装備詳細の情報</param>
    public IEnumerator Initialize(UserEquipmentDetailModel model)
    {
        // Buttonコンポーネントにボタンクリックイベントをセットする
        _button.onClick.AddListener(() => OnClick());

        // Read only once, so a process type changed after Initialize does not change what OnClick
        // does.
        _type = CardCompositionCache.getCompoProcessType();

        _model = model;

        int equipmentId = _model._equipment_id;

        master = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(equipmentId);

        // Stores the master record's asset URL under the EquipmentDetail key; the load call below
        // is given that same key along with the equipment id.
        AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, JsonObject.GetStringForKey(master, DefsJsonKey.Equipment.ASSET_URL));


        // Waits for the bundle load to finish so the sprite lookup below can find the sprite in
        // it.
        yield return StartCoroutine(CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, equipmentId, true));

        Sprite sprite = EquipmentAssetBundleManager.getCardDetailSprite(equipmentId);
        if (sprite == null)
        {
            sprite = EquipmentAssetBundleManager.getCardDetailSprite(equipmentId);
        }

        // If both lookups return null, the image is left with no sprite.
        _cardImage.sprite = sprite;

        InitializeTextView();
    }

    private void InitializeTextView()
    {
        // Name, attack and defense come from the master record, while level and limit break count
        // come from the user model. As a result, the level appears in two texts.
        _nameText.text = JsonObject.GetStringForKey(master, DefsJsonKey.Card.NAME);
        _levelText.text = _model._level.ToString();

        _attackText.text = JsonObject.GetIntegerForKey(master, DefsJsonKey.Card.ATTACK_TREND).ToString();
        _defenseText.text = JsonObject.GetIntegerForKey(master, DefsJsonKey.Card.DEFENSE_TREND).ToString();
        _lvText.text = _model._level.ToString();
        _LimitBreakText.text = _model._limit_break_cnt.ToString();
    }

    public void OnClick()
    {
        // The cached API result is removed on every click, before the process type is looked at.
        Cache.getInstance().remove(DefsCache.CardCompo.USER_EQUIPMENT_API_RESULT);
        switch (_type)
        {
            case Defs.CompoProcessType.PowerUp:

                break;

            case Defs.CompoProcessType.PowerUpDx:

                break;

            case Defs.CompoProcessType.LimitBreak:
                SceneManager.Instance.pushScene(SceneManager.Scenes.CardCompositionMaterial);
                break;

            case Defs.CompoProcessType.LimitBreakItem:
                SceneManager.Instance.pushScene(SceneManager.Scenes.ItemList);
                break;

            case Defs.CompoProcessType.Evolution:
                // Until the tutorial is cleared, the tutorial manager picks the next scene in
                // place of the composition scene.
                if (SceneManager.Instance._isTutorialClear)
                {
                    SceneManager.Instance.pushScene(SceneManager.Scenes.CardComposition);
                }
                else
                {
                    TutorialManager.Instance.changeSceneNextTutorial();
                }
                break;
        }
    }
}
