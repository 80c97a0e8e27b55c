using System;
using UnityEngine;

namespace Modules.PackedSprite
{
	/// <summary>
	/// The sprites packed into one texture, looked up by their names.
	/// </summary>
	public class SpriteAtlas : ScriptableObject
	{
		[SerializeField]
		private Sprite[] sprites = new Sprite[0];

		/// <summary>The sprite of that name; null when the atlas holds none.</summary>
		public Sprite GetSprite(string spriteName)
		{
			return Array.Find(sprites, x => x != null && x.name == spriteName);
		}
	}
}
