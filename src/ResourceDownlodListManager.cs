using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static in-memory image cache keyed by the full URL as given, version query included. It lasts
/// until release() is called.
/// </summary>
public class ResourceDownlodListManager {

	/// <summary>
	/// ダウンロードしたURLのリスト
	/// </summary>
	public static Dictionary<string, Texture2D> _resourceDownlodleTexture2DList = new Dictionary<string, Texture2D>();

	/// <summary>
	/// ダウンロードしたURLのリスト
	/// </summary>
	public static Dictionary<string, Sprite> _resourceDownlodleSpriteList = new Dictionary<string, Sprite>();

	/// <summary>
	/// 解放
	/// </summary>
	public static void release() {
		// The textures and sprites are only dropped from the dictionaries here. They are not
		// destroyed.
		_resourceDownlodleTexture2DList.Clear ();
		_resourceDownlodleSpriteList.Clear ();
	}

	/// <summary>
	/// Texture2Dをセット
	/// </summary>
	/// <param name="texture">Texture2dデータ</param>
	public static void setTexture2DAndSprite(string url, Texture2D texture) {
		setTexture2D (url, texture);
		// The sprite covers the whole texture with its pivot at the bottom-left. texture must not
		// be null, because its width is read before any check.
		Sprite sprite = Sprite.Create(texture, new Rect(0f,0f, texture.width, texture.height), Vector2.zero);
		setSprite (url, sprite);
	}

	/// <summary>
	/// Texture2Dをセット
	/// </summary>
	/// <param name="texture">Texture2dデータ</param>
	public static void setTexture2D(string url, Texture2D texture) {
		// The first texture stored under a URL is kept. A later one is ignored unless the stored
		// one has become null or been destroyed.
		if (!isTexture2D (url) && texture != null) {
			// A destroyed entry still under the key is replaced.
			_resourceDownlodleTexture2DList[url] = texture;
		}
	}

	/// <summary>
	/// Texture2dの取得
	/// </summary>
	public static Texture2D getTexture2D(string url) {
		// Returns null both when the URL is unknown and when its texture has been destroyed.
		return (!isTexture2D (url) ? null : _resourceDownlodleTexture2DList [url]);
	}

	/// <summary>
	/// 重複して保存していないか調べる
	/// </summary>
	private static bool isTexture2D(string url) {
		// Unity's overloaded != also treats destroyed objects as null.
		return (_resourceDownlodleTexture2DList.ContainsKey (url) && _resourceDownlodleTexture2DList [url] != null ? true : false);
	}

	/// <summary>
	/// Spriteをセット
	/// </summary>
	/// <param name="sprite">Spriteデータ</param>
	public static void setSprite(string url, Sprite sprite) {
		// Same rule as setTexture2D: the first sprite stored is kept.
		if (!isSprite (url) && sprite != null) {
			_resourceDownlodleSpriteList[url] = sprite;
		}
	}

	/// <summary>
	/// Spriteをの取得
	/// </summary>
	public static Sprite getSprite(string url) {
		return (!isSprite (url) ? null : _resourceDownlodleSpriteList [url]);
	}

	/// <summary>
	/// 重複して保存していないか調べる
	/// </summary>
	private static bool isSprite(string url) {
		return (_resourceDownlodleSpriteList.ContainsKey (url) && _resourceDownlodleSpriteList [url] != null ? true : false);
	}
}
