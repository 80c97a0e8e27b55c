/*
 * Sets up one board square. It sets the square's atlas sprite, shows or hides the number text and
 * item thumbnail, and fills the number and the thumbnail scale. A mask covers prizes already won.
 * Create decides what is visible and the other setters fill in content; SetThumbnail builds its
 * thumbnail on first use and reuses it after that.
 */
using UnityEngine;
using Modules.PackedSprite;
using UnityEngine.UI;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;

namespace Torrenia.Fc.BoardGameGacha
{
	public class CreateSquare : MonoBehaviour
	{
		[SerializeField] GameObject numTextObj;
		[SerializeField] Text numText;

		[SerializeField] GameObject thumbnailObj;
		[SerializeField] RectTransform thumbnailRoot;
		[SerializeField] GameObject thumbnailPrefab;

		[SerializeField] GameObject maskObj;

		[SerializeField] SpriteAtlasImage squareSpriteAtlas;

		Test.Thumbnail.Thumbnail thumbnail;

		/// <summary>
		/// マスの初期化
		/// </summary>
		/// <param name="isNum"></param>
		/// <param name="isThumbnail"></param>
		/// <param name="atlas"></param>
		/// <param name="spriteName"></param>
		public void Create(bool isNum, bool isThumbnail, SpriteAtlas atlas = null, string spriteName = "")
		{
			// Without an atlas the square keeps its current sprite, but the visibility flags are
			// still applied.
			if (atlas != null)
			{
				squareSpriteAtlas.SetAtlas(atlas);
				squareSpriteAtlas.SetSprite(spriteName);
			}
			UnityUtility.SetActive(numTextObj, isNum);
			UnityUtility.SetActive(thumbnailObj, isThumbnail);
		}

		public void SetNumText(int num)
		{
			numText.text = num.ToString();
		}

		public void SetThumbnailSize(Vector2 size)
		{
			// This scales the thumbnail object instead of resizing it; the Vector2 becomes a
			// Vector3 with z set to 0.
			thumbnailObj.transform.localScale = size;
		}

		public void SetThumbnail(ItemInfo info, bool isGet)
		{
			//アイテムの情報
			if (thumbnail == null)
			{
				thumbnail = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(thumbnailRoot.gameObject, thumbnailPrefab, false);
				thumbnail.SetSize(thumbnailRoot.GetSize().x, thumbnailRoot.GetSize().y);
			}
			// Item and Card are drawn the same way; other types leave the existing thumbnail
			// content in place.
			switch (info.Type)
			{
				case ItemType.Item:
					thumbnail.UpdateContents(info, false, false);
					break;

				case ItemType.Card:
					thumbnail.UpdateContents(info, false, false);
					break;

				default:
					break;
			}
			thumbnail.ExpansionController.ChangeLimitBreakActive(false);
			// The mask is shown exactly when isGet is true and hidden otherwise.
			UnityUtility.SetActive(maskObj, isGet);
		}
	}
}
