/*
 * Loads circle facility asset bundles and reads sprites from them. Each bundle's name is the
 * CircleFacility prefix followed by the id padded to four digits, and sprite keys come from the
 * SpriteType member names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Torrenia.Fc.Circle
{
	public class CircleAssetBundleManager : AssetBundleUseBase
	{

		public enum SpriteType{
			bg,
			facility_

		};

		public IEnumerator load(int id,string path)
		{
			// routineの終了を待機
			yield return StartCoroutine(loadAssetBundle(id,path));
		}

		/// <summary>
		/// Registers the path in the cache before loading, then waits for the base class load to
		/// finish.
		/// </summary>
		private IEnumerator loadAssetBundle(int id,string path)
		{
			
			string topName = getAssetBundleData (AssetBundleUseBase.AssetBundleDataKey.CircleFacility)._topName;
			AssetBundleCache.setCache (AssetBundleUseBase.AssetBundleDataKey.CircleFacility,path);
			// プレハブ準備完了まで 待機
			yield return StartCoroutine(load(path,topName + id.ToString ("0000")));
		}

		public Sprite getBgSprite(int id)
		{
			// 各スプライト読み出し
			var spriteKey = AssetBundleUseBase.AssetBundleDataKey.CircleFacility;
			var topName = getAssetBundleData (AssetBundleUseBase.AssetBundleDataKey.CircleFacility)._topName;
			// Uses the enum member name as a string, so renaming "bg" changes the key that is
			// looked up.
			return getSprite(spriteKey, topName + id.ToString ("0000"), SpriteType.bg.ToString());
		}

		/// <summary>
		/// 表示する画像の取得
		/// </summary>
		public Sprite getFacilitySprite(int id , int facilityNo, int graphicId)
		{
			// 各スプライト読み出し
			var spriteKey = AssetBundleUseBase.AssetBundleDataKey.CircleFacility;
			var topName = getAssetBundleData (AssetBundleUseBase.AssetBundleDataKey.CircleFacility)._topName;
			// facilityNo 2 gives the list key "facility_0002"; graphicId 5 then matches the sprite
			// named "05", or the result is null if none matches.
			var spriteList = getSpriteList(spriteKey, topName + id.ToString("0000"), SpriteType.facility_.ToString() + facilityNo.ToString("0000"));
			return System.Array.Find(spriteList.ToArray(), (Sprite sprite) => sprite.name.Equals(graphicId.ToString("00")));

		}

	}
}
