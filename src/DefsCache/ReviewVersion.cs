/*
 * Holds the string key "review_version" as a single static constant.
 */
using UnityEngine;

namespace DefsCache
{
	class ReviewVersion
	{
		/// <summary>
		/// Reviewが必要なバージョンの保存再現場
		/// </summary>
		public static readonly string REVIEW_VERSION = "review_version";
	}
}
