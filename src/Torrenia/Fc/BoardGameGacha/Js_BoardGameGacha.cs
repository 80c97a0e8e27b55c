/*
 * Holds data for the board-game gacha. SugorokuGachaResultInfo copies a
 * SugorokuGachaResultInfoResponse, whose members keep the snake_case response names, into
 * read-only properties. BoardGameSheet is a ScriptableObject asset holding a serialized array of
 * board positions, each with a thumbnail size.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Torrenia.Fc.BoardGameGacha
{
	public class BoardGameModel
	{
		public class SugorokuGachaResultInfo
		{
			public SugorokuGachaResultInfo(SugorokuGachaResultInfoResponse response)
			{
				Magnification = response.sugoroku_magnification;
				// Each response entry becomes a RewardGroupInfo; a null sugoroku_popup_list makes
				// Select throw ArgumentNullException.
				PopupList = response.sugoroku_popup_list.Select(x => new RewardGroupInfo(x)).ToArray();
				ProgressCnt = response.sugoroku_progress_cnt;
				NextMagnification = response.sugoroku_next_magnification;
				CharaId = response.sugoroku_character_id;
			}
			public int Magnification
			{
				get;
				private set;
			}

			public RewardGroupInfo[] PopupList
			{
				get;
				private set;
			}

			public int ProgressCnt
			{
				get;
				private set;
			}

			public int NextMagnification
			{
				get;
				private set;
			}

			public int CharaId
			{
				get;
				private set;
			}
		}

		public class SugorokuGachaResultInfoResponse
		{
			public int sugoroku_magnification
			{
				get;
				private set;
			}

			public RewardGroupInfo.Response[] sugoroku_popup_list
			{
				get;
				private set;
			}

			public int sugoroku_progress_cnt
			{
				get;
				private set;
			}

			public int sugoroku_next_magnification
			{
				get;
				private set;
			}

			public int sugoroku_character_id
			{
				get;
				private set;
			}
		}
	}

	public class BoardGameSheet : ScriptableObject
	{
		public BoardPosition[] Positions
		{
			get { return positions; }
		}

		[SerializeField]
		BoardPosition[] positions = new BoardPosition[0];

		[Serializable]
		public class BoardPosition
		{
			public Vector2 position = Vector2.zero;
			public Vector2 thumbnailSize = Vector2.zero;
		}

	}
}
