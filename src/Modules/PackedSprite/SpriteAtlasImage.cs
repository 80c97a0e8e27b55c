namespace Modules.PackedSprite
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// An Image that shows a sprite of an atlas, chosen by name.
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

		public string SpriteName
		{
			get { return spriteName; }
			set { spriteName = value; }
		}

		public void SetAtlas(SpriteAtlas spriteAtlas)
		{
			atlas = spriteAtlas;
		}

		public void SetSprite(string name)
		{
			spriteName = name;
			Apply();
		}

		/// <summary>Shows the atlas's sprite of SpriteName (none when the atlas lacks it).</summary>
		public void Apply()
		{
			TargetImage.sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
		}
	}
}
