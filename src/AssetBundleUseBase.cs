/*
 * Maps each asset category to a bundle-name prefix, a number format and an atlas size, builds
 * bundle file names from ids, downloads bundles by coroutine, and pulls sprites or audio clips out
 * of loaded bundles. The lookup methods find a bundle only once load has stored it in
 * AssetBundleListManager under the same key, so load must finish first. Thumbnail-type categories
 * are packed as atlases: several ids share one bundle, and each sprite is picked from it by name.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

/// <summary>
/// Derives from MonoBehaviour so that load can call StartCoroutine; the name-building and asset
/// lookup helpers are static and need no instance.
/// </summary>
public class AssetBundleUseBase : MonoBehaviour{
	
	public enum AssetBundleDataKey : int {
		CardThumbnail,
		Item,
		CardDetail,
		FullBody,
		CardDetailUserBattle,
		HomeForeGround,
		HomeBackGround,
		FlyingCircusCharacter,
		CardVoice,
		SdCharacter,
		TutorialImg,
		Bgm,
		Se,
		NaviVoice,
		TutorialVoice,
		Event,
		ExchangeShop,
		QuestSelectBanner,
		EquipmentThumbnail,
		EquipmentDetail,
		CircleFacility,
		ChatsStamp,
		GachaBgChara,
		GachaBgEquip,
		GachaDetail,
		GachaRecommend // [E] ガチャLBの推薦背景追加
	};
	
	/// <summary>
	/// Each member's ToString gives the prefix of a bundle file name; the pairing with
	/// AssetBundleDataKey is made in _assetBundleSetupDatas, not by matching enum values.
	/// </summary>
	private enum AssetBundleTopName : int{
		ct_,
		it_,
		dt_,
		fb_,
		dtub_,
		hf_,
		hb_,
		fcc_,
		vo_,
		sc_,
		tuto_img_,
		sb_,
		ss_,
		sn_,
		st_,
		ev_,
		ep_,
		qb_,
		et_,
		ed_,
		cf_,
		cs_,
		gbc_,
		gbe_,
		gd_,
		gr_ // [E] ガチャLBの推薦背景追加
	}
	
	/// <summary>
	/// The number of ids that share one atlas bundle in each category. Categories not listed here
	/// keep _atlasSetMaxCnt at 0, which makes getFileName use the raw id and loadAsset load a
	/// single sprite.
	/// </summary>
	public enum AtlasSetMaxCnt : int {
		None = 0,
		CardThumbnail = 40,
		ItemThumbnail = 40,
		EquipmentThumbnail = 40,
		TutorialImg = 10
	}

	/// <summary>
	/// AssetBundleDateの情報を保持する構造体。
	/// <para>
	/// あらかじめ各AssetBundleに関係する情報をアセットごとに定義されている。
	/// </para>
	/// </summary>
	protected struct AssetBundleData {
		/// <summary>
		/// アセット取得する際のファイル名称の定義
		/// </summary>
		public string _topName;
		/// <summary>
		/// ファイル名称とアセット名称を結合するための数字抽出の定義
		/// </summary>
		public string _numberFormat;
		/// <summary>
		/// アセット取得時のファイル名称と、num定義を使用し、該当するアセットが含まれている場合はid / num
		/// ファイル名称に変更する為の定義
		/// </summary>
		public int _atlasSetMaxCnt;
		
		/// <summary>
		/// AssetBundleData情報取得用コンストラクター
		/// </summary>
		/// <param name="topName">対象アセットのアセット取得用ファイル名称</param>
		/// <param name="numberFormat">ファイル名称とアセット名良くを結合ようの数値変換定義</param>
		/// <param name="atlasSetMaxCnt">アセット取得用ファイル名称から取得していた物がアトラスに変更になった際の結合定義</param>
		public AssetBundleData(string topName, string numberFormat, int atlasSetMaxCnt) {
			_topName = topName;
			_numberFormat = numberFormat;
			_atlasSetMaxCnt = atlasSetMaxCnt;
		}
	}
	
	/// <summary>
	/// Static and shared by all instances. Each AssetBundleDataKey member has an entry here, and a
	/// new member needs one: without it getFileName returns an empty string. Only the four atlas
	/// categories get a positive count.
	/// </summary>
	private static Dictionary<AssetBundleDataKey, AssetBundleData> _assetBundleSetupDatas = new Dictionary<AssetBundleDataKey, AssetBundleData>(){
		{AssetBundleDataKey.CardThumbnail, new AssetBundleData(AssetBundleTopName.ct_.ToString(), Defs.NUMBER_FORMAT_CARD_ID, (int)AssetBundleUseBase.AtlasSetMaxCnt.CardThumbnail)},
		{AssetBundleDataKey.Item, new AssetBundleData(AssetBundleTopName.it_.ToString(), Defs.NUMBER_FORMAT_ITEM_ID, (int)AssetBundleUseBase.AtlasSetMaxCnt.ItemThumbnail)},
		{AssetBundleDataKey.EquipmentThumbnail, new AssetBundleData(AssetBundleTopName.et_.ToString(), Defs.NUMBER_FORMAT_EQUIPMENT_ID, (int)AssetBundleUseBase.AtlasSetMaxCnt.EquipmentThumbnail)},
		{AssetBundleDataKey.EquipmentDetail, new AssetBundleData(AssetBundleTopName.ed_.ToString(), Defs.NUMBER_FORMAT_EQUIPMENT_ID, 0)},
		{AssetBundleDataKey.CardDetail, new AssetBundleData(AssetBundleTopName.dt_.ToString(), Defs.NUMBER_FORMAT_CARD_ID, 0)},
		{AssetBundleDataKey.FullBody, new AssetBundleData(AssetBundleTopName.fb_.ToString(), Defs.NUMBER_FORMAT_CARD_ID, 0)},
		{AssetBundleDataKey.CardDetailUserBattle, new AssetBundleData(AssetBundleTopName.dtub_.ToString(), Defs.NUMBER_FORMAT_CARD_ID, 0)},
		{AssetBundleDataKey.HomeForeGround, new AssetBundleData(AssetBundleTopName.hf_.ToString(), Defs.NUMBER_FORMAT_CARD_ID, 0)},
		{AssetBundleDataKey.HomeBackGround, new AssetBundleData(AssetBundleTopName.hb_.ToString(), Defs.NUMBER_FORMAT_CARD_RARITY, 0)},
		{AssetBundleDataKey.FlyingCircusCharacter, new AssetBundleData(AssetBundleTopName.fcc_.ToString(), Defs.NUMBER_FORMAT_CARD_RARITY, 0)},
		// Voice
		{AssetBundleDataKey.CardVoice, new AssetBundleData(AssetBundleTopName.vo_.ToString(), Defs.NUMBER_FORMAT_CARD_ID, 0)},
		// SDキャラ
		{AssetBundleDataKey.SdCharacter, new AssetBundleData(AssetBundleTopName.sc_.ToString(), Defs.NUMBER_FORMAT_SDCHARACTER_ID, 0)},
		// チュートリアルバナー
		{AssetBundleDataKey.TutorialImg, new AssetBundleData(AssetBundleTopName.tuto_img_.ToString(), DefsTutorial.NUMBER_FORMAT_ASSETBUNDLE, (int)AssetBundleUseBase.AtlasSetMaxCnt.TutorialImg)},
		{AssetBundleDataKey.Bgm, new AssetBundleData(AssetBundleTopName.sb_.ToString(), Defs.NUMBER_FORMAT_BGM_ID, 0)},
		{AssetBundleDataKey.Se, new AssetBundleData(AssetBundleTopName.ss_.ToString(), Defs.NUMBER_FORMAT_SE_ID, 0)},
		{AssetBundleDataKey.NaviVoice, new AssetBundleData(AssetBundleTopName.sn_.ToString(), Defs.NUMBER_FORMAT_NAVI_VOICE, 0)},
		{AssetBundleDataKey.TutorialVoice, new AssetBundleData(AssetBundleTopName.st_.ToString(), Defs.NUMBER_FORMAT_TUTORIAL_VOICE, 0)},
		{AssetBundleDataKey.Event, new AssetBundleData(AssetBundleTopName.ev_.ToString(), Defs.NUMBER_FORMAT_EVENT, 0)},
		{AssetBundleDataKey.ExchangeShop, new AssetBundleData(AssetBundleTopName.ep_.ToString(), Defs.NUMBER_FORMAT_EXCHANGE_SHOP, 0)},
		{AssetBundleDataKey.QuestSelectBanner, new AssetBundleData(AssetBundleTopName.qb_.ToString(), Defs.NUMBER_FORMAT_QUESTSELECTBANNER_ID, 0)},
		{AssetBundleDataKey.CircleFacility, new AssetBundleData(AssetBundleTopName.cf_.ToString(), Defs.NUMBER_FORMAT_CIRCLE_FACILITY, 0)},
		{AssetBundleDataKey.ChatsStamp, new AssetBundleData(AssetBundleTopName.cs_.ToString(), Defs.NUMBER_FORMAT_CIRCLE_STAMP, 0)},
		{AssetBundleDataKey.GachaBgChara, new AssetBundleData(AssetBundleTopName.gbc_.ToString(), Defs.NUMBER_FORMAT_GACHA_BG, 0)},
		{AssetBundleDataKey.GachaBgEquip, new AssetBundleData(AssetBundleTopName.gbe_.ToString(), Defs.NUMBER_FORMAT_GACHA_BG, 0)},
		{AssetBundleDataKey.GachaDetail, new AssetBundleData(AssetBundleTopName.gd_.ToString(), Defs.NUMBER_FORMAT_GACHA_BG, 0)},
		{AssetBundleDataKey.GachaRecommend, new AssetBundleData(AssetBundleTopName.gr_.ToString(), Defs.NUMBER_FORMAT_GACHA_BG, 0)} // [E] ガチャLBの推薦背景追加
	};

	private Dictionary<string, List<Sprite>> _thumbnailSpriteList = new Dictionary<string, List<Sprite>>();
	// assetbundleをloadするのにかかる時間が長いため、処理を重複させないように。
	private HashSet<string> loadingAssetBundles = new HashSet<string>();
	/// <summary>
	/// Holds URLs whose download returned null. load gives up at once for these, and nothing in
	/// this class removes them, so this instance never retries a failed URL. Both sets are instance
	/// fields, so the duplicate check only covers coroutines on the same component.
	/// </summary>
	private HashSet<string> loadingAssetBundlesError = new HashSet<string>();


	/// <summary>
	/// Coroutine that makes sure the bundle at url is registered in AssetBundleListManager under
	/// key; if the key is already registered, nothing is downloaded. A second call for a URL that
	/// is still downloading waits one frame at a time, then checks the error set again so it does
	/// not retry a download that just failed. Callers must wait for it before they read assets.
	/// </summary>
	protected IEnumerator load(string url, string key)
	{
		if (loadingAssetBundlesError.Any(x => x == url))
		{
			yield break;
		}
		while (loadingAssetBundles.Any(x => x == url))
		{
			yield return null;
		}
		if (loadingAssetBundlesError.Any(x => x == url))
		{
			yield break;
		}

		AssetBundle bundle = AssetBundleListManager.getAssetBundle(key);
		if (bundle == null) {
			// Marked before the download starts so that concurrent calls wait instead of
			// downloading twice. It is removed on both outcomes below so that waiting calls are
			// released.
			loadingAssetBundles.Add(url);
			yield return StartCoroutine(AssetBundleManager.loadAssetBundle(url, result => {
				bundle = result;
			}));
			if (bundle != null) {
				AssetBundleListManager.setAssetBundle(key, bundle);
				loadingAssetBundles.Remove(url);
			}
			else
			{
				loadingAssetBundlesError.Add(url);
				Debug.LogErrorFormat ("AssetBundle Load Error : {0}", url);
				loadingAssetBundles.Remove(url);
			}
		}
	}
	
	/// <summary>
	/// Releases only when a bundle is registered under key, passing unloadAllLoadedObjects on to
	/// the list manager.
	/// </summary>
	protected void unload(string url, string key, bool unloadAllLoadedObjects = false) {
		AssetBundle bundle = AssetBundleListManager.getAssetBundle(key);
		if (bundle != null) {
			AssetBundleListManager.releaseAssetBundle(key, bundle, unloadAllLoadedObjects);
		}
	}

	/// <summary>
	/// True when the value has a fractional part; getAtlasCount uses this to round up.
	/// </summary>
	private static bool isSurplusValue(double dValue) {
		return 0 < (dValue - Math.Floor(dValue)) ? true : false;
	}

	/// <summary>
	/// Gives the ceiling of id / atlasSetMaxCnt, the 1-based atlas index that holds id. With 40 per
	/// atlas, id 1 gives 0.025 and so 1, id 40 gives exactly 1 and so 1, and id 41 gives 1.025,
	/// floored to 1 plus 1, so 2. Id 0 gives 0. getFileName calls it only with a positive count.
	/// </summary>
	private static int getAtlasCount(int id, int atlasSetMaxCnt) {
		double dValue = (double)id / atlasSetMaxCnt;
		int intValue = (int)Math.Floor(dValue);
		return isSurplusValue(dValue) ? intValue + 1 : (int)dValue; 
	}

	/// <summary>
	/// アセット取得時に使用するファイル名称をアセット化された情報から取得します。
	/// <para>
	/// 取得するアセットがアトラス化されている場合、
	/// idをアトラスの最大数で割った値の小数点切り上げを数値としたファイル名称となります。
	/// </para>
	/// </summary>
	/// <param name="key">アセットに対応したAssetBundleDataKey</param>
	/// <param name="id">取得するアセットidを設定</param>
	/// <returns>AssetBundleファイル名称</returns>
	/// <see cref="AssetBundleUseBase.getFileName(AssetBundleDataKey, string)"/>
	protected static string getFileName(AssetBundleDataKey key, int id) {
		string name = string.Empty;
		if (isAssetBundleSetupDatas(key)) {
			AssetBundleData assetBundleData = getAssetBundleData(key);
			if (!string.IsNullOrEmpty(assetBundleData._topName)) {
				// For atlas keys the number is the atlas index, not the id: CardThumbnail id 41
				// with 40 per atlas gives "ct_" followed by 2 in the card-id format. Other keys
				// format the id itself.
				string number = 0 < assetBundleData._atlasSetMaxCnt ? getAtlasCount(id, assetBundleData._atlasSetMaxCnt).ToString(assetBundleData._numberFormat) : id.ToString(assetBundleData._numberFormat);
				name = assetBundleData._topName + number;
			}
		}
		return name;
	}

	/// <summary>
	/// アセット化されたアドレスとバージョンが結合されたURLからアセット取得時に使用するファイル名称をアセット化された情報から取得します。
	/// <para>
	/// バージョンを除いたURLの末尾から、ファイル名称と数値の桁数分を切り出したものとなります。
	/// </para>
	/// </summary>
	/// <param name="key">アセットに対応したAssetBundleDataKey</param>
	/// <param name="urlAndVersion">アセットのURLとURLVersionの結合文字列</param>
	/// <returns>AssetBundleファイル名称</returns>
	protected static string getFileName(AssetBundleDataKey key, string urlAndVersion) {
		string name = string.Empty;
		if (isAssetBundleSetupDatas(key)) {
			// Removes the cache-version part so that the string ends with the file name.
			string url = ResourceManager.getUrlSubStringCacheVersion(urlAndVersion);
			AssetBundleData assetBundleData = getAssetBundleData(key);
			if (!string.IsNullOrEmpty(url)) {
				// Takes as many rightmost characters as the prefix length plus the format string's
				// length, so it relies on the formatted number being exactly as long as the format
				// string.
				name = StringRelation.substringRight (url, assetBundleData._topName.Length + assetBundleData._numberFormat.Length);
			}
		}
		return name;
	}
	
	/// <summary>
	/// アセット化された名称からアセットidを結合数値の形で返します。
	/// </summary>
	/// <param name="key">アセットに対応したAssetBundleDataKey</param>
	/// <param name="id">取得するアセットid</param>
	/// <returns>アセット名称(アセットidが結合された形式)</returns>
	protected static string getAssetsName(AssetBundleDataKey key, int id) {
		// Returns the same string as the int overload of getFileName, so for atlas keys the asset
		// name is the atlas-level name built from the atlas index.
		return getFileName (key, id);
	}
	
	/// <summary>
	/// AssetBundleData定義から変更しようとしているAssetbundleDataの定義を取得します。
	/// </summary>
	/// <param name="key">変更させたいAssetBundleData定義のAssetBundleDataKey</param>
	/// <returns>AssetBundle定義情報</returns>
	protected static AssetBundleData getAssetBundleData(AssetBundleDataKey key) {
		if (isAssetBundleSetupDatas(key)) {
			return _assetBundleSetupDatas[key];
		}
		// Only reached for a key missing from the table. The default struct has null strings and a
		// count of 0, which isAtlas treats as non-atlas.
		return new AssetBundleData();
	}
	
	/// <summary>
	/// AssetBundle情報の生成情報
	/// </summary>
	/// <returns>AssetbundleKeyが生成定義情報に含まれているかの判断結果</returns>
	protected static bool isAssetBundleSetupDatas(AssetBundleDataKey key) {
		return _assetBundleSetupDatas.ContainsKey(key);
	}
	
	/// <summary>
	/// AssetBundleからファイル名称とAssetsName
	/// からSpriteを返す。
	/// </summary>
	protected static Sprite getSprite(AssetBundleDataKey key, string fileName, string assetsName) {
		return getSprite(key, fileName, assetsName, string.Empty);
	}
	
	/// <summary>
	/// アトラス化されているSpriteが含まれているAssetBundleからファイル名称とAssetsName
	/// からアトラス化されているSpriteリスト型を返す。
	/// </summary>
	protected static List<Sprite> getSpriteList(AssetBundleDataKey key, string fileName, string assetsName) {
		object obj = null;
		AssetBundle assetBundle = AssetBundleListManager.getAssetBundle (fileName);
		if (assetBundle != null) {
			// Loads every Sprite sub-asset of the named asset, that is all slices of an atlas
			// texture, as a list. The result is null if no bundle is registered under fileName.
			obj = assetBundle.LoadAssetWithSubAssets<Sprite>(assetsName).ToList();		
		}
		return obj as List<Sprite>;
	}
	
	/// <summary>
	/// AssetBundle情報を取得するAssetBundleDataKeyとファイル名称とAssetsNameからアセット取得処理を行う。
	/// </summary>
	protected static Sprite getSprite(AssetBundleDataKey key, string fileName, string assetsName, string atlasTargetName) {
		Sprite sprite = null;
		object assetObject = loadAsset (key, fileName, assetsName);
		if (assetObject != null) {
			// For atlas keys loadAsset returned the list of slices, and the sprite is picked by
			// name. FirstOrDefault gives null when no slice is named atlasTargetName.
			if (isAtlas(key)) {
				List<Sprite> atlasSpriteList = assetObject as List<Sprite>;
				sprite = atlasSpriteList.FirstOrDefault(s => s.name == atlasTargetName);
			} else {
				sprite = assetObject as Sprite;
			}
		}
		return sprite;
	}
	
	/// <summary>
	/// AssetBundle情報を取得するAssetBundleDataKeyとファイル名称とAssetsNameからアセット取得処理を行う。
	/// </summary>
	protected static AudioClip getAudioClip(AssetBundleDataKey key, string fileName, string assetsName) {
		AudioClip audioClip = null;
		object assetObject = loadAsset (key, fileName, assetsName);
		if (assetObject != null) {
			// Only CardVoice makes loadAsset load an AudioClip. For other keys the object is a
			// Sprite or a list, so this cast gives null.
			audioClip = assetObject as AudioClip;
		}

		return audioClip;
	}
	
	/// <summary>
	/// AssetBundle情報を取得するAssetBundleDataKeyとファイル名称とAssetsNameからアセット取得処理を行う。
	/// </summary>
	private static object loadAsset(AssetBundleDataKey key, string fileName, string assetsName) {
		object obj = null;
		AssetBundle assetBundle = AssetBundleListManager.getAssetBundle (fileName);
		if (assetBundle != null) {
			// CardVoice is tested first so that voice bundles never take the sprite paths.
			if (key == AssetBundleDataKey.CardVoice){
				obj = assetBundle.LoadAsset<AudioClip>(assetsName);
			} else {
				if (isAtlas (key)) {
					obj = assetBundle.LoadAssetWithSubAssets<Sprite>(assetsName).ToList();		
				} else {
					obj = assetBundle.LoadAsset<Sprite>(assetsName);
				}
			}
		}
		return obj;
	}

	/// <summary>
	/// アトラス化されている情報か否かを判定する
	/// </summary>
	private static bool isAtlas(AssetBundleDataKey key) {
		AssetBundleData assetBundleData = getAssetBundleData(key);
		// True for CardThumbnail, Item, EquipmentThumbnail and TutorialImg, the keys with a
		// positive count. CardVoice is excluded by the second test whatever its count.
		return 0 < assetBundleData._atlasSetMaxCnt && key != AssetBundleDataKey.CardVoice ? true : false;
	}

	/// <summary>
	/// アトラス化されているアセット化は最大いくつまで含まれるか
	/// </summary>
	protected int getMaxAtlasCnt(AssetBundleDataKey key) {
		// Gives 0 for keys that are not atlases.
		return getAssetBundleData(key)._atlasSetMaxCnt;
	}
}
