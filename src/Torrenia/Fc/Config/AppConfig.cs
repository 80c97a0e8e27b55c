/*
 * Holds build settings (publish type, URL type, version, build hash, report URL) in a
 * ScriptableObject asset set in the editor. The asset is loaded from Resources on first access to
 * Instance, cached in a static field, and exposed through read-only properties.
 */
namespace Torrenia.Fc.Config
{
	using UnityEngine;

	using Torrenia.Fc.Core;


	public class AppConfig : ScriptableObject
	{
#region Static
		/// <summary>
		/// This path is relative to a Resources folder and has no extension.
		/// </summary>
		private const string AssetPath = "AppConfig";
        private static AppConfig instance = null;
#endregion


		[SerializeField]
		private Torrenia.Fc.Core.PublishType publishType = default(Torrenia.Fc.Core.PublishType);
		[SerializeField]
		private Torrenia.Fc.Core.URLType     urlType = default(Torrenia.Fc.Core.URLType);
        [SerializeField]
		private string                   version = string.Empty;
        [SerializeField]
		private string                   buildHash = string.Empty;
        [SerializeField]
		private string                   postReportUrl = string.Empty;


		public static AppConfig Instance
		{
		    get
		    {
		        // If no asset is found, instance stays null and each access tries the load again.
		        return instance ?? (instance = LoadInstance());
		    }
		}

		public Torrenia.Fc.Core.PublishType PublishType
		{
			get
			{
				return publishType;
			}
		}

		public Torrenia.Fc.Core.URLType URLType
		{
			get
			{
				return urlType;
			}
		}

		public string PostReportURL
		{
			get
			{
				return postReportUrl;
			}
		}

		public string Version
		{
			get
			{
				return version;
			}
		}

		public string BuildHash
		{
			get
			{
				return buildHash;
			}
		}


		private static AppConfig LoadInstance()
		{
		    return Resources.Load<AppConfig>(AssetPath);
		}
	}
}
