/*
 * Downloads card thumbnail atlases as asset bundles and looks up single thumbnail sprites in them.
 * Card ids are grouped into atlases of 40. loadInit downloads each needed atlas that is not yet
 * cached, getCardThumbnailSprite reads only from that cache, and destroy unloads and clears every
 * cached bundle. The cache is static, so all instances share it and it lasts until destroy is
 * called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using DownloadAssetKeyConst = AssetBundleUseBase.AssetBundleDataKey;

public class CardImage : MonoBehaviour
{
  #region Serialize field
  /// <summary>
  /// Keyed by atlas number; an entry holds null if the load callback never supplied a bundle, and
  /// both destroy and getCardThumbnailSprite skip null entries.
  /// </summary>
  private static Dictionary<int, AssetBundle> _assetBundleList = new Dictionary<int, AssetBundle>();

  public static void destroy()
  {
    Lg.d("------------------ cardimage / destroy");
    foreach (KeyValuePair<int, AssetBundle> data in _assetBundleList)
    {
      if (data.Value != null)
      {
        // Passing true also unloads objects already loaded from the bundle, so sprites handed out
        // earlier stop being valid.
        data.Value.Unload(true);
      }
    }

    _assetBundleList.Clear();
  }

  public IEnumerator loadInit
  (
    List<Dictionary<string, object>> cardJsonObjList
  )
  {
    // Ids of 0 or below are dropped, and the remaining ids are passed to the int-list overload.
    List<int> cardIdList = cardJsonObjList
      .Where
        (
          jsonObj =>
          {
            return (0 < JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.ID));
          }
       )
      .Select
        (
          jsonObj =>
          {
            return JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.ID);
          }
       )
      .ToList();

    yield return StartCoroutine(loadInit(cardIdList));
  }

  public IEnumerator loadInit
  (
    List<int> cardIdList
  )
  {
    // Several ids in the same atlas cause only one download, because the cache check for each id
    // runs after the previous load has been added.
    if (0 < cardIdList.Count)
    {
      foreach (int cardId in cardIdList)
      {
        int atlasCount = getAtlasCount(cardId, AtlasSetMaxCnt.CardThumbnail);
        if (!_assetBundleList.ContainsKey(atlasCount))
        {
          // The atlas number is zero-padded to four digits, e.g. atlas 3 requests "ct_0003".
          string url = Defs.RESOURCE_DOMAIN + "/resources/asset_bundles/android/card/thumbnail/ct_" + atlasCount.ToString("0000") + "?v=1";
          AssetBundle bundle = null;
          yield return StartCoroutine(AssetBundleManager.loadAssetBundle(url, (AssetBundle result) => bundle = result));
          _assetBundleList.Add(atlasCount, bundle);
        }
      }
    }
  }

  private static bool isDecimal(double dValue)
  {
    return (dValue - Math.Floor(dValue) == 0) ? false : true;
  }

  private static int getAtlasCount
  (
    int id,
    AtlasSetMaxCnt atlasSetMaxCnt
  )
  {
    return getAtlasCount(id, (int)atlasSetMaxCnt);
  }

  /// <summary>
  /// Ceiling division of id by atlas size: id 80 gives 80/40 = 2.0, which is whole, so 2; id 81
  /// gives 2.025, floor 2 plus 1, so 3. Atlas n therefore holds ids 40(n-1)+1 to 40n.
  /// </summary>
  private static int getAtlasCount
  (
    int id,
    int atlasSetMaxCnt
  )
  {
    double atlasCount = (double)id / (double)atlasSetMaxCnt;
    int baseAtlasCount = (int)Math.Floor(atlasCount);
    return (true == isDecimal(atlasCount)) ? baseAtlasCount + 1 : (int)atlasCount;
  }

  public static Sprite getCardThumbnailSprite
  (
    int cardId
  )
  {
    Lg.d("------------------ cardimage / getCardThumbnailSprite");
    Sprite cardSprite = null;
    if (0 < cardId)
    {
      int atlasCount = getAtlasCount(cardId, AtlasSetMaxCnt.CardThumbnail);
      string assetBundleName = "ct_" + atlasCount.ToString("0000");
      string resourceName = cardId.ToString("0000");

      AssetBundle thumbnailBundle = (_assetBundleList.ContainsKey(atlasCount)) ? _assetBundleList[atlasCount] : null;
      // The bundle must contain an asset named like the bundle itself, whose sub-sprites are named
      // by four-digit card id, e.g. card 81 is sprite "0081" inside "ct_0003".
      List<Sprite> thumbnailSprites = ((thumbnailBundle != null) && thumbnailBundle.Contains(assetBundleName)) ? thumbnailBundle.LoadAssetWithSubAssets<Sprite>(assetBundleName).ToList() : null;

      if (thumbnailSprites != null)
      {
        cardSprite = thumbnailSprites.FirstOrDefault(s => s.name == resourceName);
      }
    }
    // Null for ids of 0 or below, an atlas not loaded by loadInit, or a sprite name not found.
    return cardSprite;
  }

  public enum AtlasSetMaxCnt
  {
    CardThumbnail = 40
  }
  #endregion
}
