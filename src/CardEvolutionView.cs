/*
 * Fills the evolution confirmation dialog from a CardEvolutionModel. It shows the base card's
 * thumbnail, frame, limit-break icon, name and level, loads the evolved card's image from an asset
 * bundle in a coroutine, and fills one material slot per entry of _itemThumbnailList. DeSerialize
 * runs its steps in a fixed order because _isReach is shared: setLevelText may clear it, and
 * setMaterialThumbnail then combines it with the materials check before enabling the confirm
 * button. The evolved-image coroutines read _evoAssetUrl and _evoCardId, so those fields are set
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カード進化完了ダイアログ内容View
/// </summary>
public class CardEvolutionView : MonoBehaviour
{
    /// <summary>進化前のカードサムネイル</summary>
    [SerializeField]
    private Image _cardThumbnail;

    /// <summary>進化前のカード枠</summary>
    [SerializeField]
    private Image _cardFrame;

    /// <summary>
    /// Limit-break icon; its sprite name is built from the card's limit-break count, zero-padded to
    /// two digits.
    /// </summary>
    [SerializeField]
    private Image _limitBreak;

    /// <summary>進化前のカード名</summary>
    [SerializeField]
    private Text _name;

    /// <summary>進化前のカードLv</summary>
    [SerializeField]
    private Text _level;

    /// <summary>進化アイテムサムネイル</summary>
    [SerializeField]
    private List<GameObject> _itemThumbnailList;

    /// <summary>進化後のカードサムネイル</summary>
    [SerializeField]
    private Image _evolution;

    /// <summary>レベル未達成オブジェクト</summary>
    [SerializeField]
    private GameObject _objNotReachLevel;

    /// <summary>素材未達成オブジェクト</summary>
    [SerializeField]
    private GameObject _objNotReachMaterial;

    /// <summary>決定ボタン</summary>
    [SerializeField]
    private Button _evolutionButton;

    /// <summary>決定ボタン文字</summary>
    [SerializeField]
    private Text _buttonText;
    /// <summary>ボタン色</summary>
    [SerializeField]
    private Image _buttonImage;

    /// <summary>上段の文字</summary>
    [SerializeField]
    private Text _evoGrashTextTop;
    /// <summary>下段の文字</summary>
    [SerializeField]
    private Text _evoItemText;
    /// <summary>下の素材文字列</summary>
    [SerializeField]
    private Text _notEnoughText;

    /// <summary>進化前のカードID</summary>
    private int _cardId;

    /// <summary>進化前のカード名</summary>
    private string _cardName;

    /// <summary>進化後のカードID</summary>
    private int _evoCardId;

    /// <summary>進化後のAssetUrl</summary>
    private string _evoAssetUrl;

    /// <summary>カードの現在Lv</summary>
    private int _cardLevel;

    /// <summary>レベル上限</summary>
    private int _cardLevelMax;

    /// <summary>カード進化で必要なアイテムID</summary>
    private List<int> _itemIdList;

    /// <summary>カード進化で必要なアイテム名</summary>
    private List<string> _itemNameList;

    /// <summary>所持しているカード進化アイテム数</summary>
    private List<int> _userItemList;

    /// <summary>カード進化に必要なアイテム数</summary>
    private List<int> _necessaryItemNumber;

    /// <summary>親愛度不足文言</summary>
    private readonly string _notReachFriendShipPointText = "(親愛度が不足しています)";

    /// <summary>限界突破不足文言</summary>
    private readonly string _notReachLimitBreakCntText = "(必要な限界突破数に達していません)";

    /// <summary>カード進化の条件を満たしているか</summary>
    private bool _isReach = true;

    /// <summary>
    /// ダイアログDeserialize
    /// </summary>
    public void DeSerialize(CardEvolutionModel model)
    {
        // 進化後のカード情報
        _evoAssetUrl = model._evolveCardAssetUrl;
        // These must be set before setCardThumbnail, which starts the coroutine that reads them.
        _evoCardId = model._evolveCardId;

        // カードサムネイル情報
        setCardThumbnail(model._userCardInfo, model._cardMasterModel);

        // Lv情報
        setLevelText(model._userCardInfo, model._cardMasterModel, model._cardType);

        // アイテム情報
        setMaterialThumbnail(model._evolutionMaterialList, model._userEvolutionItemList);
    }

    /// <summary>
    /// カードサムネイルを設定
    /// </summary>
    private void setCardThumbnail(Torrenia.Fc.Thumbnail.ThumbnailBaseInfo info, CardMasterModel cardMasterModel)
    {
        // For a character card only the button label is replaced; the equipment branch also
        // rewrites the three section labels.
        if (info._Type == Torrenia.Fc.Thumbnail.ThumbnailType.CardEvo)
        {
            _cardThumbnail.sprite = Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager
            .getThumbnailSprite(info._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.CardId),
             Torrenia.Fc.Thumbnail.ThumbnailSpriteManager.ThumbnailType.CARD);    // カードサムネイル
            _buttonText.text = "覚醒";
            // 進化後カード
            StartCoroutine(getSprite());
        }
        else if (info._Type == Torrenia.Fc.Thumbnail.ThumbnailType.Equipment)
        {
            _cardThumbnail.sprite = Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager
            .getEquipThumbnailSprite(info._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.EquipmentId));    // カードサムネイル
            _buttonText.text = "進化";
            _evoGrashTextTop.text = "進化させるグラシュ";
            _evoItemText.text = "進化アイテム";
            _notEnoughText.text = "進化に必要な素材が不足しています";
            // 進化後カード
            StartCoroutine(getEquipSprite());
        }

        // ATLASからカード枠のスプライトを取得する
        var thumbnails = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);

        if (info != null)
        {
            if (info._Type == Torrenia.Fc.Thumbnail.ThumbnailType.CardEvo)
            {
                // Looks up a sprite named element type, underscore, rarity. Array.Find returns
                // null when no sprite in the atlas has that name.
                _cardFrame.sprite = Array.Find(thumbnails, sprite =>
                    sprite.name.Equals(CardElement.getElementType(cardMasterModel._element).ToString() + "_" + cardMasterModel._rarity.ToString()));
            }
            else
            {
                // Equipment frames go through a rarity-to-frame mapping and the sprite manager
                // instead of the atlas name lookup.
                var rarity = Torrenia.Fc.Card.RarityInfo.getThumbnailFrameRarity(info._Card.getStatus(Torrenia.Fc.Card.CardInfo.CardStatus.Rarity));
                _cardFrame.sprite = Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.getThumbnailEquipFrameSprite(rarity);
            }
        }
        else
        {
            _cardFrame.sprite = Array.Find(thumbnails, sprite => sprite.name.Equals("Deluxe"));
        }
        // 限界突破アイコン
        _limitBreak.sprite = Array.Find(thumbnails, sprite => sprite.name.Equals("LimitBreak" + info._Card.getStatus(Torrenia.Fc.Card.CardInfo.CardStatus.LimitBreakCount).ToString("00")));
    }

    /// <summary>サムネイルのスプライト取得</summary>
    private IEnumerator getSprite()
    {
        // Last読み込みをDetailファイルで行うように設定
        AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardDetail, _evoAssetUrl);

        // Starting the load as a nested coroutine and yielding on it makes getCardDetailSprite run
        // only after the bundle load has finished.
        yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardDetail, _evoCardId, true));

        Sprite evolutionSprite = CardAssetBundleManager.getCardDetailSprite(_evoCardId);

        _evolution.sprite = evolutionSprite;

        yield return true;
    }

    /// <summary>サムネイルのスプライト取得</summary>
    private IEnumerator getEquipSprite()
    {
        // Last読み込みをDetailファイルで行うように設定
        AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, _evoAssetUrl);

        // Same ordering as getSprite, using the equipment bundle manager and key.
        yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, _evoCardId, true));

        Sprite evolutionSprite = EquipmentAssetBundleManager.getCardDetailSprite(_evoCardId);

        _evolution.sprite = evolutionSprite;

        yield return true;
    }

    /// <summary>レベル情報を設定</summary>
    private void setLevelText(Torrenia.Fc.Thumbnail.ThumbnailBaseInfo info, CardMasterModel cardMasterModel, Defs.CardType cardType)
    {
        // The limit-break count feeds both the maximum level and the first evolution check.
        int limitBreakCnt = info._Card.getStatus(Torrenia.Fc.Card.CardInfo.CardStatus.LimitBreakCount);
        int maxLevel = CardLevel.getCardMaxLevel(cardMasterModel._rarity, limitBreakCnt);

        _name.text = cardMasterModel._name;
        // Shows current level over maximum level, for example "35/50".
        _level.text = info._Card.getStatus(Torrenia.Fc.Card.CardInfo.CardStatus.Level) + "/" + maxLevel;

        // The checks run in order and only one message is shown: limit break first, then
        // friendship, which applies to characters only. Equipment never checks friendship.
        if (limitBreakCnt < Defs.CARD_LIMITBREAK_MAX_COUNT)
        {
            _isReach = false;
            setReachLevel(_notReachLimitBreakCntText);
        }
        else if(cardType == Defs.CardType.Character && info._Card.getStatus(Torrenia.Fc.Card.CardInfo.CardStatus.FriendshipPoint) < cardMasterModel._friendshipMaxPt)
        {
            _isReach = false;
            setReachLevel(_notReachFriendShipPointText);
        }
        else
        {
            // When both checks pass, _isReach keeps its initial true, the text is empty and the
            // warning object is hidden.
            setReachLevel(string.Empty, true);
        }
    }

    /// <summary>レベル上限フラグ設定</summary>
    private void setReachLevel(string text, bool isReach = false)
    {
        // _objNotReachLevel must carry a Text component, or GetComponent returns null here.
        _objNotReachLevel.GetComponent<Text>().text = text;
        _objNotReachLevel.SetActive(!isReach);
    }

    /// <summary>カード進化に必要なアイテムサムネイルを設定</summary>
    private void setMaterialThumbnail(List<Dictionary<string, object>> evolutionMaterialList, List<Dictionary<string, object>> userMaterialList)
    {
        // index pairs each slot with a material in order. Materials beyond the slot count are
        // neither shown nor counted: with 4 materials and 3 slots, the fourth is ignored.
        int index = 0;
        bool meetsCondition = true;

        foreach (GameObject itemThumbnail in _itemThumbnailList)
        {
            ItemThumbnail itemThumbnailComponent = itemThumbnail.GetComponent<ItemThumbnail>();

            //  進化に必要なアイテムの数分作成する
            if (evolutionMaterialList.Count - 1 < index)
            {
                itemThumbnail.SetActive(false);
                index++;
                continue;
            }

            Dictionary<string, object> eachEvolutionMaterial = evolutionMaterialList[index];
            // 進化素材
            // カード進化で必要なアイテムID
            string evolutionItemId = eachEvolutionMaterial[DefsJsonKey.Evolve.EVOLVE_ITEM_ID].ToString();
            // The id is read twice: as a string to match user items and as an int for the sprite
            // lookup.
            int iid = JsonObject.GetIntegerForKey(eachEvolutionMaterial, DefsJsonKey.Evolve.EVOLVE_ITEM_ID);
            // カード進化に必要なアイテム数
            int evolutionItemNum = int.Parse(eachEvolutionMaterial[DefsJsonKey.Evolve.EVOLVE_ITEM_NUM].ToString());

            //サムネイル画像
            itemThumbnail.GetComponent<Image>().sprite = ItemAssetBundleManager.getSprite(iid, ItemAssetBundleManager.ThumbnailType.Default);

            // テキスト
            int userMaterialNum = 0;
            // ユーザーが持っている素材の数
            foreach (Dictionary<string, object> eachUserMaterial in userMaterialList)
            {
                // カード進化で必要なアイテムID
                string userItemId = eachUserMaterial[DefsJsonKey.ItemUserList.ITEM_ID].ToString();
                // 所持している素材IDと進化に必要な素材IDが一致してる
                if (evolutionItemId == userItemId)
                {
                    // カード進化に必要なアイテム数
                    userMaterialNum = int.Parse(eachUserMaterial[DefsJsonKey.ItemUserList.NUM].ToString());
                    // The first user item with the same id wins; if none matches, the owned count
                    // stays 0.
                    break;
                }
            }

            // 必要な素材の素材数を超えていたら進化素材のクリア済みを消す
            if (userMaterialNum < evolutionItemNum)
            {
                // On a shortage the owned count is pink and "/required" is gray, for example
                // owning 2 of 5 shows a pink "2" and a gray "/5". The protection overlay is turned
                // on.
                itemThumbnailComponent.setText("<color=#f63699>" + userMaterialNum + "</color><color=#666666>/" + evolutionItemNum + "</color>");
                itemThumbnailComponent.setActiveProtection(true);

                meetsCondition = false;
            }
            else
            {
                // When enough are owned, the whole "owned/required" text is gray and the overlay
                // is off.
                itemThumbnailComponent.setText("<color=#666666>" + userMaterialNum + "/" + evolutionItemNum + "</color>");
                itemThumbnailComponent.setActiveProtection(false);
            }

            index++;
        }

        // The material warning depends only on the materials, whatever the level check decided.
        setReachMaterial(meetsCondition);

        // レベルが足りない場合は無視する
        if (_isReach)
        {
            // Here _isReach can only be lowered, never raised, so a failed level check keeps the
            // button disabled even when materials suffice.
            _isReach = meetsCondition;
        }

        setEvolutionButton(_isReach);
    }

    /// <summary>素材の達成度</summary>
    private void setReachMaterial(bool isReach = false)
    {
        _objNotReachMaterial.SetActive(!isReach);
    }

    /// <summary>進化ボタンのアクティブ切り替え</summary>
    private void setEvolutionButton(bool isReach = false)
    {
        // The common atlas is loaded on every call to find the two button sprites by name.
        var thumbnails = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);

        // A disabled Button component does not respond to clicks; the sprite and colour below give
        // the matching look.
        _evolutionButton.enabled = isReach;

        if (isReach)
        {
            _buttonImage.sprite = Array.Find(thumbnails, sprite => sprite.name.Equals("btn_m_lightblue"));
            _buttonText.color = Color.white;
        }
        else
        {
            _buttonImage.sprite = Array.Find(thumbnails, sprite => sprite.name.Equals("btn_m_gray"));
            _buttonText.color = new Color(100f / 255f, 100f / 255f, 150f / 255f);
        }
    }
}
