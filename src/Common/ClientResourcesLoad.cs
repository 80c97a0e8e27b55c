using UnityEngine;

namespace Common
{
	/// <summary>
	/// Resources内のアトラスからスプライトを読む
	/// </summary>
	public class ClientResourcesLoad
	{
		public static Sprite[] atlasSpriteLoadAll(string path)
		{
			return Resources.LoadAll<Sprite>(path);
		}

		/// <summary>
		/// 名前の一致するスプライト、無ければnull
		/// </summary>
		public static Sprite loadFindSprite(Sprite[] sprites, string name)
		{
			foreach (Sprite sprite in sprites) {
				if (sprite.name == name) {
					return sprite;
				}
			}
			return null;
		}
	}
}
