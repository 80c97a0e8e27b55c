using UnityEngine;

namespace Torrenia.Fc
{
	/// <summary>
	/// Base of a sprite cache kept on a scene's own object: the sprites come from the atlas set on
	/// it, and the subclass keeps what it takes.
	/// </summary>
	public abstract class LocalSpriteCache : MonoBehaviour
	{
		[SerializeField]
		protected global::Modules.PackedSprite.SpriteAtlas _atlas;

		/// <summary>
		/// The named sprite straight from the atlas, without keeping it here.
		/// </summary>
		protected Sprite getSpriteNotCache(string spriteName)
		{
			return _atlas.GetSprite(spriteName);
		}
	}
}
