using UnityEngine;
using System.Collections;

/// <summary>
/// The exchange shop's bundle: the shop's character and background, and one sprite per exchange
/// item named by the item's send id.
/// </summary>
public class ExchangeShopAssetBundleManager : AssetBundleUseBase
{
	public enum SpriteType {
		character,
		bg,
		item,
	};

	private string fileName = string.Empty;

	/// <summary>
	/// Finishes only after the bundle has been cached and loaded.
	/// </summary>
	public IEnumerator load(int id, string path)
	{
		AssetBundleData data = getAssetBundleData(AssetBundleDataKey.ExchangeShop);
		fileName = data._topName + id.ToString(data._numberFormat);
		// Registers the path in the cache before loading.
		AssetBundleCache.setCache(AssetBundleDataKey.ExchangeShop, path);
		yield return StartCoroutine(load(path, fileName));
	}

	public Sprite getSprite(SpriteType type)
	{
		return getSprite(AssetBundleDataKey.ExchangeShop, fileName, type.ToString());
	}

	/// <summary>
	/// Null when the bundle holds no sprite for the id, or is not loaded (as getSprite).
	/// </summary>
	public Sprite getExchangeItemSprite(int sendId)
	{
		var spriteList = getSpriteList(AssetBundleDataKey.ExchangeShop, fileName, SpriteType.item.ToString());
		return spriteList?.Find(sprite => sprite.name == sendId.ToString());
	}
}
