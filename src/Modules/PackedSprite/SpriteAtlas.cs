namespace Modules.PackedSprite
{
	using UnityEngine;

	/// <summary>
	/// The sprites packed into one atlas asset, looked up by name.
	/// </summary>
	public class SpriteAtlas : ScriptableObject
	{
		[SerializeField]
		private Sprite[] sprites = new Sprite[0];

		/// <summary>null when the atlas holds no sprite of that name.</summary>
		public Sprite GetSprite(string spriteName)
		{
			foreach (var sprite in sprites)
			{
				if (sprite != null && sprite.name == spriteName)
				{
					return sprite;
				}
			}
			return null;
		}
	}
}
