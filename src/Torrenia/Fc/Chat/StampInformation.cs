using UnityEngine;

namespace Torrenia.Fc.Chat
{
	/// <summary>
	/// 取得したスタンプ一つ
	/// </summary>
	public class StampInformation {

		// 取得した一括ID
		private int _groupId;
		public int _GroupId { get { return _groupId; }}

		// ID
		private int _id;
		public int _Id { get { return _id; }}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public StampInformation (int gid, int id)
		{
			_groupId = gid;
			_id = id;
		}
	}
}
