/*
 * Loads thumbnail sprites once and hands them out by name, by element and rarity, or by
 * limit-break count. initialize fills the single sprites through getSpriteNotCache and can also
 * take three extra sprites from the expansion atlas. It then builds a frame lookup for every
 * element and rarity pair and a limit-break table for counts 0 to 3. clear empties these again.
 * Both tables are filled with Dictionary.Add, so initialize must not run twice without a clear in
 * between.
 */
using Modules.PackedSprite;
using System;
using System.Collections.Generic;
using UnityEngine;
using Torrenia.Fc.Card;
namespace Torrenia.Fc.Thumbnail
{
    public class ThumbnailSpriteCache : LocalSpriteCache
    {
        /// <summary>
        /// When false, initialize and clear skip the New, Selection and StorageKey sprites, so
        /// those getters return null.
        /// </summary>
        [SerializeField]
        private bool interactableUpdate = false;

        /// <summary>
        /// setLimitBreakSprite also reads this regardless of interactableUpdate, so initialize
        /// needs it assigned.
        /// </summary>
        [SerializeField]
        protected SpriteAtlas _expansionAtlas;

        private Sprite _blankThumbnail;
        public Sprite _BlankThumbnail { get { return _blankThumbnail; } }

        private Sprite _hiddenThumbnail;
        public Sprite _HiddenThumbnail { get { return _hiddenThumbnail; } }

        private Sprite _defaultFrame;
        public Sprite _DefaultFrame { get { return _defaultFrame; } }

        private Sprite _deluxeFrame;
        public Sprite _DeluxeFrame { get { return _deluxeFrame; } }

        private Sprite _allRounderBossFrame;
        public Sprite _AllRounderBossFrame { get { return _allRounderBossFrame; } }

        private Sprite _fighterBossFrame;
        public Sprite _FighterBossFrame { get { return _fighterBossFrame; } }

        private Sprite _speederBossFrame;
        public Sprite _SpeederBossFrame { get { return _speederBossFrame; } }

        private Sprite _new;
        public Sprite _New { get { return _new; } }

        private Sprite _selection;
        public Sprite _Selection { get { return _selection; } }

        private Sprite _storageKey;
        public Sprite _StorageKey { get { return _storageKey; } }

        // カードの属性,レアリティ別の名前も含むアイコン枠
        private Dictionary<ElementInfo.Element, Dictionary<RarityInfo.CardRarity, Sprite>> _frameSpriteList =
            new Dictionary<ElementInfo.Element, Dictionary<RarityInfo.CardRarity, Sprite>>();

        /// <summary>
        /// Keys are limit-break counts 0 to 3, filled by setLimitBreakSprite.
        /// </summary>
        private Dictionary<int, Sprite> _limitBreakSpriteList = new Dictionary<int, Sprite>();

        private static readonly string LIMITBREAK_COUNT_PATH = "LimitBreakCount_";

        public void initialize()
        {
            _blankThumbnail = getSpriteNotCache("BlankThumbnail");

            _hiddenThumbnail = getSpriteNotCache("HiddenThumbnail");

            _defaultFrame = getSpriteNotCache("DefaultFrame");

            _deluxeFrame = getSpriteNotCache("DeluxeFrame");

            _allRounderBossFrame = getSpriteNotCache("AllRounderBossFrame");

            _fighterBossFrame = getSpriteNotCache("FighterBossFrame");

            _speederBossFrame = getSpriteNotCache("SpeederBossFrame");

            if (interactableUpdate)
            {
                _new = _expansionAtlas.GetSprite("New");

                _selection = _expansionAtlas.GetSprite("Selection");

                _storageKey = _expansionAtlas.GetSprite("StorageKey");
            }

            setElementFrameSprite();

            setLimitBreakSprite();
        }

        /// <summary>
        /// Plain double lookup; an element or rarity that setElementFrameSprite never added throws
        /// KeyNotFoundException.
        /// </summary>
        public Sprite getThumbnailFrameSprite(ElementInfo.Element element, RarityInfo.CardRarity rarity)
        {
            return _frameSpriteList[element][rarity];
        }

        public Sprite getThumbnailFrameSprite(int element, int rarity)
        {
              ElementInfo.Element setElement = ElementInfo.getElementType(element);
              RarityInfo.CardRarity setRarity = RarityInfo.getThumbnailFrameRarity(rarity);
             return getThumbnailFrameSprite(setElement, setRarity);

        }

        /// <summary>
        /// Any count at or above the maximum maps to the count-3 sprite; for example, count 4 with
        /// maximum 4 gives key 3. Counts below the maximum are used as keys directly, so with a
        /// maximum of 5, count 4 throws KeyNotFoundException, and so does a negative count.
        /// </summary>
        public Sprite getLimitBreakSprite(int limitBreakCount, int limitBreakCountMax)
        {
            // 限界突破回数が最大に達している場合は、最大回数の画像を返す
            if (limitBreakCount >= limitBreakCountMax)
            {
                return _limitBreakSpriteList[3];
            }
            else
            {
                return _limitBreakSpriteList[limitBreakCount];
            }
        }

        private void setElementFrameSprite()
        {
            Array elementArray = Enum.GetValues(typeof(ElementInfo.Element));
            Array rarityArray = Enum.GetValues(typeof(RarityInfo.CardRarity));

            // Every value of both enums is combined, so the nested table holds one entry per
            // element and rarity pair. Each entry needs a sprite whose name joins the converted
            // element and rarity with an underscore.
            foreach (int element in elementArray)
            {
                Dictionary<RarityInfo.CardRarity, Sprite> rarityFrameSpriteDic =
                new Dictionary<RarityInfo.CardRarity, Sprite>();

                foreach (int rarity in rarityArray)
                {
                    string elementName = ElementInfo.getElementType(element).ToString();
                    string rarityName = RarityInfo.getThumbnailFrameRarityToInt(rarity).ToString();
                    string frameName = elementName + "_" + rarityName;

                    // Keys are the raw enum values, while the sprite name uses the converted forms
                    // above.
                    rarityFrameSpriteDic.Add(
                                    (RarityInfo.CardRarity)rarity, getSpriteNotCache(frameName)
                                    );
                }
                _frameSpriteList.Add((ElementInfo.Element)element, rarityFrameSpriteDic);
            }
        }

        private void setLimitBreakSprite()
        {
            // Fills keys 0 through 3 inclusive and zero-pads each count to two digits; for
            // example, 2 becomes "LimitBreakCount_02".
            for (int limitBreakCount = 0; limitBreakCount <= 3; limitBreakCount++)
            {
                _limitBreakSpriteList.Add(limitBreakCount,
                                          _expansionAtlas.GetSprite(LIMITBREAK_COUNT_PATH + limitBreakCount.ToString().PadLeft(2, '0')));
            }
        }

        /// <summary>
        /// After this, frame and limit-break lookups throw KeyNotFoundException until initialize
        /// runs again.
        /// </summary>
        public void clear()
        {
            _blankThumbnail = null;

            _hiddenThumbnail = null;

            _defaultFrame = null;

            _deluxeFrame = null;

            _allRounderBossFrame = null;

            _fighterBossFrame = null;

            _speederBossFrame = null;

            if (interactableUpdate)
            {
                _new = null;

                _selection = null;

                _storageKey = null;
            }

            clearElementFrameSprite();
        }

        private void clearElementFrameSprite()
        {
            foreach (KeyValuePair<ElementInfo.Element, Dictionary<RarityInfo.CardRarity, Sprite>> pair in _frameSpriteList)
            {
                // Each inner table is emptied before the outer one is cleared; the limit-break
                // table is cleared here as well, not in clear itself.
                pair.Value.Clear();
            }

            _frameSpriteList.Clear();

            _limitBreakSpriteList.Clear();
        }
    }
}
