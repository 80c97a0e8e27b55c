/*
 * Converts integer card rarity codes into sort labels, gacha animation tiers and thumbnail frame
 * tiers, and parses rarity from text. The static methods are independent and share only the enum
 * and a read-only label table.
 */
using System;
using System.Collections.Generic;

namespace Torrenia.Fc.Card
{
	public class RarityInfo
	{
		public enum CardRarity
		{
			/// <summary>
			/// Each base tier is a multiple of ten, and each A variant is its base plus one (AN is
			/// 11, AR is 21). The range checks below depend on this spacing.
			/// </summary>
			N = 10,
			AN,
			R = 20,
			AR,
			SR = 30,
			ASR,
			SSR = 40,
			ASSR,
			UR1 = 50,
			EX = 90,
			ALL = 1000
		}

		/// <summary>
		/// Each A variant takes the label of the next tier up, so AN sorts as "R" and ASSR sorts as
		/// "UR".
		/// </summary>
		static readonly Dictionary<CardRarity, string> _sortTextList = new Dictionary<CardRarity, string>() {
			{CardRarity.N, "N"},
			{CardRarity.AN, "R"},
			{CardRarity.R, "R"},
			{CardRarity.AR, "SR"},
			{CardRarity.SR, "SR"},
			{CardRarity.ASR, "SSR"},
			{CardRarity.SSR, "SSR"},
			{CardRarity.ASSR, "UR"},
			{CardRarity.UR1, "UR"},
			{CardRarity.EX, "EX"},
		};

		public static string getThumbnailSortRarityToStr(int rarity)
		{
			// IsDefined rejects codes that no member names, such as 15, and the method returns an
			// empty string for them.
			if (Enum.IsDefined(typeof(CardRarity), rarity)) {
				return _sortTextList[(CardRarity)rarity];
			} else {
				return string.Empty;
			}
		}

		public static CardRarity getGachaAnimRarity(int rarity)
		{
			// Half-open ranges round down to the base tier, so 25 gives R and 41 gives SSR.
			if (rarity < (int)CardRarity.R) {
				return CardRarity.N;
			} else if (rarity < (int)CardRarity.SR) {
				return CardRarity.R;
			} else if (rarity < (int)CardRarity.SSR) {
				return CardRarity.SR;
			} else if (rarity < (int)CardRarity.UR1) {
				return CardRarity.SSR;
			} else {
				return CardRarity.N;
			}
		}

		public static CardRarity getThumbnailFrameRarity(int rarity)
		{
			// Inclusive upper bounds round up to the next frame tier: 11 gives R, 41 gives UR1 and
			// 95 gives EX.
			if (rarity <= (int)CardRarity.N) {
 				return CardRarity.N;
			} else if (rarity <= (int)CardRarity.R) {
				return CardRarity.R;
			} else if (rarity <= (int)CardRarity.SR) {
				return CardRarity.SR;
			} else if (rarity <= (int)CardRarity.SSR) {
				return CardRarity.SSR;
			} else if (rarity <= (int)CardRarity.UR1) {
				return CardRarity.UR1;
			} else if (rarity >= (int)CardRarity.EX)
			{
				return CardRarity.EX;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Uses the same bounds as getThumbnailFrameRarity but returns the numeric code.
		/// </summary>
		public static int getThumbnailFrameRarityToInt(int rarity)
		{
			if (rarity <= (int)CardRarity.N) {
 				return (int)CardRarity.N;
			} else if (rarity <= (int)CardRarity.R) {
				return (int)CardRarity.R;
			} else if (rarity <= (int)CardRarity.SR) {
				return (int)CardRarity.SR;
			} else if (rarity <= (int)CardRarity.SSR) {
				return (int)CardRarity.SSR;
			} else if (rarity <= (int)CardRarity.UR1) {
				return (int)CardRarity.UR1;
			} else if (rarity >= (int)CardRarity.EX) {
				return (int)CardRarity.EX;
			} else {
				return 0;
			}
		}

		public static int getThumbnailFrameRarityToInt(CardRarity rarity)
		{
			int r = (int)rarity;
			if (r <= (int)CardRarity.N) {
 				return (int)CardRarity.N;
			} else if (r <= (int)CardRarity.R) {
				return (int)CardRarity.R;
			} else if (r <= (int)CardRarity.SR) {
				return (int)CardRarity.SR;
			} else if (r <= (int)CardRarity.SSR) {
				return (int)CardRarity.SSR;
			} else if (r <= (int)CardRarity.UR1) {
				return (int)CardRarity.UR1;
			} else if (r >= (int)CardRarity.EX) {
				return (int)CardRarity.EX;
			} else {
				return 0;
			}
		}

		public static CardRarity getStringToRarityType(string type)
		{
			// Parsing ignores case, so "ssr" yields SSR, and an unknown name throws instead of
			// returning a default.
			return (CardRarity)Enum.Parse(typeof(CardRarity), type, true);
		}
	}
}
