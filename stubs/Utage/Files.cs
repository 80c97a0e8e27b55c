// Stands in for Utage's file layer: the file manager component (AssetFileManager), the cache folder
// (FileIOManagerBase.SdkTemporaryCachePath), the path joiner (FilePathUtil) and the movie player (WrapperMoviePlayer).
// The stand-in caches no files; no video decoder is here, so a movie ends as soon as it is played.
using System.IO;
using UnityEngine;

namespace Utage
{
	public class AssetFileManager : MonoBehaviour
	{
	}

	public class FileIOManagerBase : MonoBehaviour
	{
		public static string SdkTemporaryCachePath
		{
			get { return Path.Combine(Application.temporaryCachePath, "Utage"); }
		}
	}

	public static class FilePathUtil
	{
		// Joins with "/", which both URLs and file paths take.
		public static string Combine(string path1, string path2)
		{
			if (string.IsNullOrEmpty(path1))
			{
				return path2;
			}
			return path1.TrimEnd('/') + "/" + path2.TrimStart('/');
		}
	}

	public static class WrapperMoviePlayer
	{
		public static void Play(string path, bool isLoop)
		{
		}

		public static void Cancel()
		{
		}

		public static bool IsPlaying()
		{
			return false;
		}
	}
}
