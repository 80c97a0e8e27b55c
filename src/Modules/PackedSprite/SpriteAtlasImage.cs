using UnityEngine;
using UnityEngine.UI;

namespace Modules.PackedSprite
{
	/// <summary>
	/// Shows one sprite of a SpriteAtlas, chosen by name, on the Image of its object.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class SpriteAtlasImage : MonoBehaviour
	{
		[SerializeField]
		private SpriteAtlas atlas;
		[SerializeField]
		private string spriteName;

		private Image targetImage;

		public Image TargetImage
		{
			get { return targetImage ?? (targetImage = GetComponent<Image>()); }
		}

		/// <summary>The sprite shown after the next Apply.</summary>
		public string SpriteName
		{
			get { return spriteName; }
			set { spriteName = value; }
		}

		public void SetAtlas(SpriteAtlas atlas)
		{
			this.atlas = atlas;
		}

		public void SetSprite(string spriteName)
		{
			this.spriteName = spriteName;
			Apply();
		}

		/// <summary>Puts the named sprite of the atlas on the Image.</summary>
		public void Apply()
		{
			TargetImage.sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
		}
	}
}
