/*
 * Resolves card asset bundles from decks, present lists, JSON records or raw id lists, downloads
 * them and serves sprites and voice clips from them. Every load entry point reduces its input to a
 * list of ids and passes it to load(key, List<int>). That method runs the reactive loadInternal as
 * a coroutine and wraps it in the shared loading indicator. loadInternal asks the base class for
 * each id's assets name and cache URL, and skips ids where either is empty. unload walks the same
 * mapping, while the static getters read assets already loaded and return null for ids of zero or
 * below.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UniRx;
using Extensions;

public class CardAssetBundleManager : AssetBundleUseBase
{    
    /// <summary>
    /// Prefix for home background sprite names; the rarity, formatted with the rarity format, is
    /// appended to it.
    /// </summary>
    private static readonly string HOME_BACK_GROUND_ASSET_TOP_NAME = "rarity_";

    /// <summary>
    /// Gathers every positive user card id across all deck slots without repeats, so a card placed
    /// in several decks is fetched once; ids of zero or below are left out. A positive
    /// supportCardId is appended after this step, outside the repeat check.
    /// </summary>
    public IEnumerator loadByDeck(AssetBundleDataKey key, DeckModel model, int supportCardId = 0)
    {
        List<int> cardIdList = new List<int>();
        foreach(var userDeckInfo in model.userDeckInfos)
        {
            foreach (var deckParam in userDeckInfo.Value.Where(d => 0 < d._userCardId))
            {
                //既に存在してたら追加しない
                if (!cardIdList.Contains(deckParam._userCardId))
                {
                    cardIdList.Add(deckParam._userCardId);
                }
            }

        }
        
        if (0 < supportCardId)
        {
            cardIdList.Add(supportCardId);
        }
        
        yield return StartCoroutine(load(key, cardIdList));
    }

    /// <summary>
    /// Keeps only present entries whose send type is CARD and downloads each distinct sent id once.
    /// </summary>
    public IEnumerator loadByPresent(AssetBundleDataKey key, NodeInfo prfabInfo)
    {
        var modelList = prfabInfo._nodeDataList.Select(m => m._data as CreatePresentInformationButtonModel).ToList();
        var cardIdList = modelList.Where(m => m._type == CreatePresentInformationButtonModel.SendType.CARD).Select(m => m._sendId).Distinct().ToList();
        yield return StartCoroutine(load(key, cardIdList));
    }

    public IEnumerator load(AssetBundleDataKey key, List<Dictionary<string, object>> cardJsonObjList)
    {
        // Reads the card ID field of each record and keeps only positive values; repeated ids are
        // not removed here.
        List<int> cardIdList = cardJsonObjList.Where(j => 0 < JsonObject.GetIntegerForKey(j, DefsJsonKey.Card.ID)).Select(j => JsonObject.GetIntegerForKey(j, DefsJsonKey.Card.ID)).ToList();
        yield return StartCoroutine(load(key, cardIdList));
    }

    /// <summary>
    /// Wraps one id in a list and delegates to the list overload, passing showLoading through
    /// unchanged.
    /// </summary>
    public IEnumerator load(AssetBundleDataKey key, int id, bool showLoading = true)
    {
        yield return StartCoroutine(load(key, new List<int>() { id }, showLoading));
    }

    public IEnumerator load(AssetBundleDataKey key, List<int> idList, bool showLoading = true)
    {
        // An empty list never touches the loading indicator; the coroutine only yields one frame.
        if (0 < idList.Count)
        {
            if (showLoading)
            {
                Loading.Instance._getApiLoading.startLoading();
            }
            // All bundles download in parallel; the indicator ends only after WhenAll completes,
            // and an error in any stream propagates out of this coroutine after endLoading runs.
            var instruction = loadInternal(key, idList).ToYieldInstruction(false);
            // Passing false to ToYieldInstruction stops UniRx from throwing the error itself,
            // which is what allows HasError to be checked after the yield.
            yield return instruction;
            if (showLoading)
            {
                Loading.Instance._getApiLoading.endLoading();
            }
            if (instruction.HasError)
            {
                throw instruction.Error;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Builds one deferred download per id that has both an assets name and a cache URL. Defer
    /// keeps each base-class load coroutine from starting until WhenAll subscribes. If every id is
    /// skipped, WhenAll over the empty list completes at once.
    /// </summary>
    public IObservable<Unit> loadInternal(AssetBundleDataKey key, List<int> idList)
    {
        var streams = new List<IObservable<Unit>>();

        foreach (var id in idList)
        {
            var assetsName = getAssetsName(key, id);
            if (string.IsNullOrEmpty(assetsName))
            {
                continue;
            }

            var url = AssetBundleCache.getCacheUrl(key, id);
            if (string.IsNullOrEmpty(url))
            {
                continue;
            }

            // For example, ids [5, 7] with both mapped give two streams that run concurrently, and
            // the result emits a single Unit once both finish.
            streams.Add(Observable.Defer(() =>load(url, assetsName).ToObservable())); 
        }
        
        return Observable.WhenAll(streams).AsUnitObservable();
    }

    /// <summary>
    /// The single-id unload defaults unloadAllLoadedObjects to true, whereas the list overload
    /// defaults it to false, so the two behave differently when the flag is omitted.
    /// </summary>
    public void unload(AssetBundleDataKey key, int id, bool unloadAllLoadedObjects = true)
    {
        unload(key, new List<int>() { id }, unloadAllLoadedObjects);
    }

    public void unload(AssetBundleDataKey key, List<int> idList, bool unloadAllLoadedObjects = false)
    {
        if (idList.IsEmpty())
        {
            return;
        }

        foreach (var id in idList)
        {
            var assetsName = getAssetsName(key, id);
            if (string.IsNullOrEmpty(assetsName))
            {
                continue;
            }

			// Unlike loading, an empty URL is not filtered here; it goes straight to the base
			// unload.
			var url = AssetBundleCache.getCacheUrl(key, id);
            unload(url, assetsName, unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// Only the final sprite or clip lookup in the static getters is guarded by this; file and
    /// asset names are still computed first.
    /// </summary>
    private static bool isId(int id)
    {
        return 0 < id;
    }

    /// <summary>
    /// Thumbnails sit in an atlas: the atlas name comes from getAssetsName, and the sprite inside
    /// it is named by the card id in the card-id format.
    /// </summary>
    public static UnityEngine.Sprite getCardThumbnailSprite(int cardId)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.CardThumbnail;
        var fileName = getFileName(key, cardId);
        var spriteAltasName = getAssetsName(key, cardId);
        var spriteName = cardId.ToString(Defs.NUMBER_FORMAT_CARD_ID);
        return isId(cardId) ? getSprite(key, fileName, spriteAltasName, spriteName) : null;
    }
    
    /// <summary>
    /// Returns every sprite in the thumbnail atlas that holds this id; unlike the single-sprite
    /// getter, it does not check the id.
    /// </summary>
    public static List<UnityEngine.Sprite> getCardThumbnailSpriteAtlas(int id)
    {
        var fileName = getFileName(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, id);
        var spriteAltasName = getAssetsName(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, id);
        return getSpriteList(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, fileName, spriteAltasName);
    }


    /// <summary>
    /// Returns the thumbnail file name from getFileName, not the assets name.
    /// </summary>
    public static string getCardThumbnailSpriteAtlasName(int id)
    {
        return getFileName(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, id);
    }

    /// <summary>
    /// The detail, battle detail, home foreground and full body getters share one pattern. The file
    /// comes from the key and id, the sprite is named by the formatted card id, and there is no
    /// atlas level.
    /// </summary>
    public static UnityEngine.Sprite getCardDetailSprite(int cardId)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.CardDetail;
        var fileName = getFileName(key, cardId);
        var spriteName = cardId.ToString(Defs.NUMBER_FORMAT_CARD_ID);
        return isId(cardId) ? getSprite(key, fileName, spriteName) : null;
    }

    public static UnityEngine.Sprite getCardDetailUserBattleSprite(int cardId)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.CardDetailUserBattle;
        var fileName = getFileName(key, cardId);
        var spriteName = cardId.ToString(Defs.NUMBER_FORMAT_CARD_ID);
        return isId(cardId) ? getSprite(key, fileName, spriteName) : null;
    }
    
    public static UnityEngine.Sprite getHomeForeGroundSprite(int cardId)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.HomeForeGround;
        var fileName = getFileName(key, cardId);
        var spriteName = cardId.ToString(Defs.NUMBER_FORMAT_CARD_ID);
        return isId(cardId) ? getSprite(key, fileName, spriteName) : null;
    }

    public static UnityEngine.Sprite getFullBodySprite(int cardId)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.FullBody;
        var fileName = getFileName(key, cardId);
        var spriteName = cardId.ToString(Defs.NUMBER_FORMAT_CARD_ID);
        return isId(cardId) ? getSprite(key, fileName, spriteName) : null;
    }

    /// <summary>
    /// The sprite name comes from the expression number, not the card id; the card id only picks
    /// the file.
    /// </summary>
    public static UnityEngine.Sprite getSdCharacterSprite(int cardId, int expression = 1)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.SdCharacter;
        var fileName = getFileName(key, cardId);
        var spriteName = expression.ToString(Defs.ASSET_NUMBER_FORMAT_SDCHARACTER_EXPRESSION);
        return isId(cardId) ? getSprite(key, fileName, spriteName) : null;
    }
    
    /// <summary>
    /// Keyed by rarity instead of card id, so the sprite name is rarity_ followed by the rarity in
    /// the rarity format.
    /// </summary>
    public static UnityEngine.Sprite getHomeBackGround(int rarity)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.HomeBackGround;
        var fileName = getFileName(key, rarity);
        var spriteName = HOME_BACK_GROUND_ASSET_TOP_NAME + rarity.ToString(Defs.NUMBER_FORMAT_CARD_RARITY);
        return isId(rarity) ? getSprite(key, fileName, spriteName) : null;
    }

    /// <summary>
    /// The voice asset name is the enum member name of voiceKey, as given by Enum.ToString.
    /// </summary>
    public static UnityEngine.AudioClip getCardVoice(int cardId, Defs.CardVoiceKey voiceKey)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.CardVoice;
        var fileName = getFileName(key, cardId);
        var assetsName = voiceKey.ToString();
        return isId(cardId) ? getAudioClip(key, fileName, assetsName) : null;
    }
}
