/*
 * Holds one ranking entry as an immutable record and fills one ranking row from it: rank, name,
 * level, points, rank badge and the deck card thumbnail. The player's own row is made interactable
 * and coloured apart from the others.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;
using Torrenia.Fc.UserBattle;

namespace Torrenia.Fc.UserBattle
{
	public class UserBattleRankingInfo
	{
		public int Ranking{ get; private set; }
		public string UserName{ get; private set; }
		public int UserLevel{ get; private set; }
		public int UserRank{ get; private set; }
		public int UserPoint{ get; private set; }
		public int DeckCardId{ get; private set; }

		public UserBattleRankingInfo(int ranking, string name, int level, int rank, int point, int cardId)
		{
			this.Ranking = ranking;
			this.UserName = name;
			this.UserLevel = level;
			this.UserRank = rank;
			this.UserPoint = point;
			this.DeckCardId = cardId;
		}
	}

	public class RankingUserInfoView : MonoBehaviour
	{
		[SerializeField]
		private Text rankNumber;

		[SerializeField]
		private Text userName;

		[SerializeField]
		private Text userLevel;

		[SerializeField]
		private Text userPoint;

		[SerializeField]
		private UserRankView rankView;

		[SerializeField]
		private Button UserPointObject;

		[SerializeField]
		private GameObject thumbnailPrefab;

		[SerializeField]
		private GameObject thumbnailRoot;

		private ThumbnailView thumbnailView;

		[SerializeField]
		private float thumbnailSize = 100;

		[SerializeField]
		private Color playerColor;

		[SerializeField]
		private Color otherColoor;

		/// <summary>
		/// Ranking 3 with 1200 points shows as "3位" and "1200pt"; the level shows as "Lv." followed
		/// by the number.
		/// </summary>
		public void Initialize(UserBattleRankingInfo info, bool IsPlayer = false)
		{
			this.rankNumber.text = info.Ranking + "位";
			this.userName.text = info.UserName;
			this.userLevel.text = "Lv." + info.UserLevel;
			this.userPoint.text = info.UserPoint + "pt";

			// Only the player's row enables the point button; other rows disable it.
			this.UserPointObject.interactable = IsPlayer;
			this.userName.color = (!IsPlayer) ? this.otherColoor : this.playerColor;
			// The badge view clamps out-of-range ranks to its first or last sprite.
			this.rankView.setSprite(info.UserRank);

			// Created on the first call and reused, so a row initialised again keeps a single
			// thumbnail.
			if (thumbnailView == null)
			{
				thumbnailView = thumbnailRoot.Instantiate<ThumbnailView>(thumbnailPrefab);
				thumbnailView.SetSize(thumbnailSize, thumbnailSize);
			}

			var thumbnailType = Torrenia.Fc.ThumbnailType.Card;
			thumbnailView.SetThumbnail(thumbnailType, info.DeckCardId);
		}
	}
}
