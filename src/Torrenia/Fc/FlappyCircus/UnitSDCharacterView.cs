/*
 * Loads and shows a card's SD character image. LoadSDCharacter loads the bundle keyed by rarity,
 * keeps three sprites for the card's character id, unloads the bundle and shows the first sprite.
 * Initialize must supply the bundle manager first.
 */
using System;
using Extensions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.FlappyCircus
{
	/// <summary>
	/// SDキャラクターの表示を扱うクラス
	/// </summary>
	public class UnitSDCharacterView : MonoBehaviour
	{

		[SerializeField]
		private Image sdCharacterImage;

		/// <summary>
		/// Created by LoadSDCharacter with variants 1 to 3 in slots 0 to 2, and null until then.
		/// </summary>
		private Sprite[] sdCharacterSprites;

		private CardAssetBundleManager cardAssetBundleManager;

		public void Initialize(PreparTrainingModel model, CardAssetBundleManager cardAssetBundleManager)
		{
			this.cardAssetBundleManager = cardAssetBundleManager;
		}

		public void SetSDCharacter(FaceType faceType)
		{
			// Shows slot 0 whatever face type is given, and hides the image when that sprite is
			// null. It needs LoadSDCharacter to have created the array.
			sdCharacterImage.sprite = sdCharacterSprites[0];
			UnityUtility.SetActive(sdCharacterImage.gameObject, sdCharacterSprites[0] != null);
		}

		public IObservable<Unit> LoadSDCharacter(CardData? cardData)
		{
			var key = AssetBundleUseBase.AssetBundleDataKey.SdCharacter;
			// Value throws InvalidOperationException when cardData is null.
			var rarity = cardData.Value.getStatus(CardStatus.Rarity);
			var characterId = cardData.Value.getId(CardStatusId.CharacterId);

			//レアリティでキャラクター1を追加読み込み
			return Observable.FromCoroutine(() => cardAssetBundleManager.load(key, rarity, false))
				.Do(_ => {
					sdCharacterSprites = new Sprite[3];
					sdCharacterSprites[0] = CardAssetBundleManager.getSdCharacterSprite(characterId, 1);
					sdCharacterSprites[1] = CardAssetBundleManager.getSdCharacterSprite(characterId, 2);
					sdCharacterSprites[2] = CardAssetBundleManager.getSdCharacterSprite(characterId, 3);
					cardAssetBundleManager.unload(key, rarity, true);
					SetSDCharacter(FaceType.Default);
				})
				.AsUnitObservable();
		}

		public enum FaceType
		{
			Default = 0,

			Smile,

			Damage
		}
	}
}
