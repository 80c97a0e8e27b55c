using UnityEngine;

namespace Modules.ResourcesLoader
{
	/// <summary>
	/// Loads the sprite named AssetName from Resources.
	/// </summary>
	public class ResourcesImageLoader : MonoBehaviour
	{
		[SerializeField]
		private string assetName;

		public string AssetName
		{
			get { return assetName; }
			set { assetName = value; }
		}

		public Sprite Load()
		{
			return Resources.Load<Sprite>(assetName);
		}
	}
}
