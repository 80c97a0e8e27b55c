/*
 * Loads the sheet artwork from asset bundles and hands it to the background and the squares.
 * Prepare works in a fixed order. It loads the logo sprite from the sheet bundle, then BGAtlas
 * from the sheet bundle for the background, then CloudAtlas from the common bundle for the
 * squares. The atlas field carries each loaded atlas to the step that uses it, so loads and uses
 * must stay in this order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;
using System;

namespace Torrenia.Fc.BoardGameGacha
{
	public class BoardGameGachaGameView : MonoBehaviour
	{
		[SerializeField] private SquaresView squaresView;
		[SerializeField] private BackGroundView bgView;
		[SerializeField] private Image logoImage;

		private BoardGameGachaModel gachaModel;
		private global::Modules.PackedSprite.SpriteAtlas atlas;
		private string logoSpriteName = string.Empty;

		public void Initialize()
		{
			gachaModel = new BoardGameGachaModel();
			squaresView.Initialize();
		}

		public IEnumerator Prepare(BoardGameGachaModel model)
		{
			gachaModel = model;
			if (gachaModel != null)
			{
				// Each load is awaited, so atlas holds the right atlas when the following line
				// reads it.
				yield return LoadLogoImage("logo").ToYieldInstruction();
				yield return LoadSpriteAtlas("BGAtlas", gachaModel.BoardGameInfo.SheetInfo.SheetAssetUrl).ToYieldInstruction();
				bgView.Create(atlas);
				bgView.SetActive(true);
				yield return LoadSpriteAtlas("CloudAtlas", gachaModel.BoardGameInfo.SheetInfo.CommonAssetUrl).ToYieldInstruction();
				yield return StartCoroutine(squaresView.Prepare(gachaModel, atlas));
				// Cleared after the squares are built, so the field no longer refers to the cloud
				// atlas.
				atlas = null;
			}
			yield return null;
		}

		private IObservable<Unit> LoadLogoImage(string spriteName)
		{
			// A request for the sprite name already shown returns at once, without loading again.
			if (logoSpriteName == spriteName)
			{
				return Observable.ReturnUnit();
			}
			logoSpriteName = spriteName;

			string assetUrl = gachaModel.BoardGameInfo.SheetInfo.SheetAssetUrl;
			return AssetBundleLoader
				.Load<Sprite>(assetUrl, spriteName, true)
				.Do(x =>
				{
					logoImage.sprite = x;
				})
				.AsUnitObservable();
		}

		private IObservable<Unit> LoadSpriteAtlas(string atlasName, string assetUrl)
		{
			return AssetBundleLoader
				.Load<global::Modules.PackedSprite.SpriteAtlas>(assetUrl, atlasName, false)
				.Do(x =>
				{
					atlas = x;
					Debug.Log(x);
				})
				.Do(x =>
				{
					// The bundle is released as soon as the atlas has been stored in the field.
					AssetBundleLoader.Release(assetUrl, false);
				})
				.AsUnitObservable();
		}
	}
}
