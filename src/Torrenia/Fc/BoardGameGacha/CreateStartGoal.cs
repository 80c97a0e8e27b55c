/*
 * Draws a start or goal square from one of two sources. With an atlas, the cloud takes the given
 * sprite name and the start label a fixed sprite name. Otherwise a single ready-made sprite is
 * used.
 */
using UnityEngine;
using UnityEngine.UI;
using Modules.PackedSprite;

namespace Torrenia.Fc.BoardGameGacha
{
	public class CreateStartGoal : MonoBehaviour
	{
		[SerializeField] private Image image;
		[SerializeField] private SpriteAtlasImage cloudSpriteAtlas;
		[SerializeField] private SpriteAtlasImage startSpriteAtlas;

		/// <summary>
		/// スタートとゴールを初期化
		/// </summary>
		/// <param name="atlas"></param>
		/// <param name="spriteName"></param>
		public void Create(SpriteAtlas atlas = null, string spriteName = "")
		{
			// With a null atlas nothing is changed, so both images keep the sprites they already
			// had.
			if (atlas != null)
			{
				cloudSpriteAtlas.SetAtlas(atlas);
				startSpriteAtlas.SetAtlas(atlas);
				cloudSpriteAtlas.SetSprite(spriteName);
				startSpriteAtlas.SetSprite("sheet_START！");
			}
		}

		public void Create(Sprite sprite)
		{
			// A null sprite leaves the image as it is.
			if (sprite != null)
			{
				image.sprite = sprite;
			}
		}
	}
}
