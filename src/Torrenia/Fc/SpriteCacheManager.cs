/*
 * On Start, instantiates the two serialized thumbnail cache prefabs under this object, initializes
 * them, and publishes them through static properties. Those properties stay null until Start has
 * run. SpriteCacheBase declares a serialized atlas plus an initialize/clear pair for subclasses to
 * implement.
 */
using Torrenia.Fc.SpriteCache;
using UnityEngine;

namespace Torrenia.Fc
{
	public abstract class SpriteCacheBase : MonoBehaviour
	{
		[SerializeField]
		protected global::Modules.PackedSprite.SpriteAtlas _atlas;

		public abstract void initialize();
		public abstract void clear();
	}

	public class SpriteCacheManager : MonoBehaviour
	{
		[SerializeField]
		GameObject					_thumbnail;
		[SerializeField]
		GameObject					_thumbnailExpansion;

		/// <summary>
		/// These fields are static, so every caller shares them, and a second manager's Start would
		/// replace them.
		/// </summary>
		private static ThumbnailSpriteCache			_thumbnailSpriteCache;
		private static ThumbnailSpriteExpansionCache	_thumbnailSpriteExpansionCache;

		public static ThumbnailSpriteCache		_ThumbnailSpriteCache			{ get { return _thumbnailSpriteCache; } }
		public static ThumbnailSpriteExpansionCache	_ThumbnailSpriteExpansionCache	{ get { return _thumbnailSpriteExpansionCache; } }

		private void Start()
		{
			_thumbnailSpriteCache = Create(_thumbnail).GetComponent<ThumbnailSpriteCache>();
			_thumbnailSpriteCache.initialize();

			_thumbnailSpriteExpansionCache = Create(_thumbnailExpansion).GetComponent<ThumbnailSpriteExpansionCache>();
			_thumbnailSpriteExpansionCache.initialize();
		}

		public static void ClearAll()
		{
			// Clears only the thumbnail cache; the expansion cache is left untouched.
			_thumbnailSpriteCache.clear();
		}
		
		private GameObject Create(GameObject obj)
		{
			GameObject	go = Instantiate<GameObject>(obj);
			// Parents the clone under the manager, then copies the prefab's name so the clone
			// drops Unity's "(Clone)" suffix.
			go.transform.SetParent(this.gameObject.transform);
			go.name = obj.name;
			return go;
		}
	}
}
