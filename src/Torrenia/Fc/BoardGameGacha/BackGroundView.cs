/*
 * Draws the sheet background from the loaded atlas as three images: left and right end pieces and
 * a centre piece. The centre is switched to tiled mode so that it repeats across its area. Each
 * image needs the atlas set before its sprite name is applied.
 */
using UnityEngine;
using Modules.PackedSprite;

namespace Torrenia.Fc.BoardGameGacha
{
	public class BackGroundView : MonoBehaviour
	{
		[SerializeField] private SpriteAtlasImage center;
		[SerializeField] private SpriteAtlasImage left;
		[SerializeField] private SpriteAtlasImage right;

		public void Create(SpriteAtlas atlas)
		{
			center.SetAtlas(atlas);
			left.SetAtlas(atlas);
			right.SetAtlas(atlas);

			center.SetSprite("sheet_bg_c");
			center.TargetImage.type = UnityEngine.UI.Image.Type.Tiled;
			left.SetSprite("sheet_bg_l");
			right.SetSprite("sheet_bg_r");
		}
	}
}
