/*
 * Puts a character's SD sprite on sdCharaImage. Create wraps CreateInternal as an observable;
 * CreateInternal loads the character's SD asset bundle, reads the sprite for the requested
 * expression and unloads the bundle again. PlayAnim plays the "Float" effect independently.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Extensions;
using UniRx;
using Torrenia.Fc.Master;

namespace Torrenia.Fc
{
	public class CreateSdCharacter : MonoBehaviour
	{
		/// <summary>
		/// The expression numbers Create takes; Normal is the plain face, expression 1.
		/// </summary>
		public static class CharacterSize
		{
			public const int Normal = 1;
		}

		[SerializeField]
		private Image sdCharaImage;

		[SerializeField]
		private global::Modules.Effect.EffectController anim;

		public IObservable<Unit> Create(int charaId ,int expression)
		{
			// The coroutine does not start until the observable is subscribed to.
			return Observable.FromCoroutine(() => this.CreateInternal(charaId, expression)).AsUnitObservable();
		}

		private IEnumerator CreateInternal(int charaId, int expression)
		{
			var cardAssetBundleManager = CommonObject.Instance._CardAssetBundleManager;
			AssetBundleUseBase.AssetBundleDataKey key = AssetBundleUseBase.AssetBundleDataKey.SdCharacter;

			//sdキャラのアセットバンドルを取得する
			CharacterMasterData charaMaster = CharacterMaster.GetMasterByCharacterId(charaId);
			// The character's SD asset URL is registered under the same key that load uses on the
			// next line.
			AssetBundleCache.setCache(key, charaMaster.SdCharaAssetUrl);
			yield return StartCoroutine(cardAssetBundleManager.load(key, charaId, true));

			// The sprite is read while the bundle is loaded, between the load above and the unload
			// below.
			sdCharaImage.sprite = CardAssetBundleManager.getSdCharacterSprite(charaId, expression);
			cardAssetBundleManager.unload(key, charaId, true);
		}

		public void PlayAnim()
		{
			StartCoroutine(anim.Play("Float").ToYieldInstruction());
		}
	}
}
