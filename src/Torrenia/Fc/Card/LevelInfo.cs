/*
 * Derives a card's level cap from its rarity and limit-break count. It builds an enum member name
 * from the CardRarity name, "LimitBreak" and the count, then parses that name in
 * CardLevelMaxRarityLimitBreakCountEnum. A rarity not defined in CardRarity yields level 1.
 */
namespace Torrenia.Fc.Card
{
    public class LevelInfo
    {
        /** 各カードレアリティ毎の限界突破回数に対するマスタリストのキー */
        static readonly string limitBreakKey = "LimitBreak";

        /// <summary>
        /// Several members share numeric values; lookups here go by name, so parsing still returns
        /// each member's own value.
        /// </summary>
        public enum CardLevelMaxRarityLimitBreakCountEnum : int
        {
            NLimitBreak0 = 20,  // N限界の突破0(一度も限界突破できないカードは 20)
            NLimitBreak1 = 25,
            NLimitBreak2 = 30,
            NLimitBreak3 = 30,	// 限界突破は 2回

            ANLimitBreak0 = 35,	// AN限界の突破0(一度も限界突破できないカードは 35)
            ANLimitBreak1 = 35,
            ANLimitBreak2 = 35,
            ANLimitBreak3 = 35,	// 限界突破は 0回

            RLimitBreak0 = 35,	// R限界の突破0(一度も限界突破できないカードは 35)
            RLimitBreak1 = 40,
            RLimitBreak2 = 50,
            RLimitBreak3 = 60,	// 限界突破は 3回

            ARLimitBreak0 = 70, // AR限界の突破0(一度も限界突破できないカードは 70)
            ARLimitBreak1 = 70,
            ARLimitBreak2 = 70,
            ARLimitBreak3 = 70,	// 限界突破は 0回

            SRLimitBreak0 = 60,	// SR限界の突破0(一度も限界突破できないカードは 60)
            SRLimitBreak1 = 70,
            SRLimitBreak2 = 80,
            SRLimitBreak3 = 80,	// 限界突破は 2回

            ASRLimitBreak0 = 90,// ASR限界の突破0(一度も限界突破できないカードは 90)
            ASRLimitBreak1 = 90,
            ASRLimitBreak2 = 90,
            ASRLimitBreak3 = 90,// 限界突破は 0回

            SSRLimitBreak0 = 80,// SSR限界の突破0(一度も限界突破できないカードは 80)
            SSRLimitBreak1 = 90,
            SSRLimitBreak2 = 100,
            SSRLimitBreak3 = 100,// 限界突破は 2回

            ASSRLimitBreak0 = 110,// ASSR限界の突破0(一度も限界突破できないカードは 110)
            ASSRLimitBreak1 = 110,
            ASSRLimitBreak2 = 110,
            ASSRLimitBreak3 = 110,// 限界突破は 0回

            URLimitBreak0 = 100,// UR限界の突破0(一度も限界突破できないカードは 100)
            URLimitBreak1 = 110,
            URLimitBreak2 = 120,
            URLimitBreak3 = 120// 限界突破は 2回
        }

        public static int getCardMaxLevel(int rarity, int limitBreakCnt)
        {
            // Fallback cap used when the rarity code is not a CardRarity value.
            int maxLevel = (int)CardMaxLevleEnum.Level1;
            if (System.Enum.IsDefined(typeof(CardRarity), rarity))
            {
                CardRarity type = (CardRarity)rarity;
                // For a rarity named R and a count of 2 the name is "RLimitBreak2", which parses
                // to 50. A count outside 0 to 3, or a rarity name with no matching member, makes
                // the case-sensitive Enum.Parse throw ArgumentException.
                string maxLevleString = type.ToString() + limitBreakKey + limitBreakCnt.ToString();
                maxLevel = (int)System.Enum.Parse(typeof(CardLevelMaxRarityLimitBreakCountEnum), maxLevleString);
            }
            return maxLevel;
        }

        public enum CardMaxLevleEnum : int
        {
            Level1 = 1,
            Level20 = 20,
            Level25 = 25,
            Level30 = 30,
            Level35 = 35,
            Level40 = 40,
            Level45 = 45,
            Level50 = 50,
            Level55 = 55,
            Level60 = 60,
            Level65 = 65,
            Level70 = 70,
            Level75 = 75,
            Level80 = 80,
            Level85 = 85,
            Level90 = 90,
            Level95 = 95,
            Level100 = 100,
            Level105 = 105,
            Level110 = 110,
            Level120 = 120
        }
    }
}
