/*
 * Loads every sprite from the thumbnail resource path in initialize and serves them through
 * name-based lookups: single named overlays, frames per element and rarity, equipment frames per
 * rarity, and limit-break icons for counts 0 to 3. Card, item and equipment thumbnails sit in
 * separate per-id caches that coroutines fill one id per frame, and their getters return null for
 * ids not yet loaded. initialize must run before the frame and limit-break getters, which index
 * their dictionaries directly and throw KeyNotFoundException otherwise. clear empties every cache,
 * so initialize and the thumbnail loads must then run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.Card;

namespace Torrenia.Fc.Thumbnail
{
	/// <summary>
	/// サムネイル用スプライトの管理
	/// </summary>
	public class ThumbnailSpriteManager : MonoBehaviour
	{
		private Sprite[] _sprites;
		private Sprite _unsetThumbnailFrameSprite;
		private Sprite _unknownSprite;
		private Sprite _noSettingsSprite;
		private Sprite _shadowSprite;
		private Sprite _keyLockSprite;
		private Sprite _selectSprite;
		private Sprite _equipmentSelectSprite;
		private Sprite _usingSprite;
		private Sprite _newSprite;
		private Sprite _equippedSprite;
		private Sprite _useOtherCardSprite;
		private Sprite _equippedIconSprite;

		/// <summary>
		/// Maps element to rarity to frame sprite. Every inner dictionary holds all rarities, with
		/// null where no sprite of the expected name exists.
		/// </summary>
		private Dictionary<ElementInfo.Element, Dictionary<RarityInfo.CardRarity, Sprite>> _frameSpriteList = new Dictionary<ElementInfo.Element, Dictionary<RarityInfo.CardRarity, Sprite>>();
		private Dictionary<RarityInfo.CardRarity, Sprite> _frameEquipSpriteList = new Dictionary<RarityInfo.CardRarity, Sprite>();
		private Dictionary<int, List<Sprite>> _thumbnailAtlasList = new Dictionary<int, List<Sprite>>();
		private Dictionary<int, Sprite> _thumbnailSpriteList = new Dictionary<int, Sprite>();
		private Dictionary<int, Sprite> _thumbnailEquipSpriteList = new Dictionary<int, Sprite>();
		private Dictionary<int, Sprite> _cardThumbnailSpriteList = new Dictionary<int, Sprite>();
		private Dictionary<int, Sprite> _itemThumbnailSpriteList = new Dictionary<int, Sprite>();
		private Dictionary<int, Sprite> _limitBreakSpriteList = new Dictionary<int, Sprite>();

		/// <summary>
		/// 限界突破アイコン名
		/// </summary>
		private static readonly string LIMITBREAK_COUNT_ICON = "LimitBreak";

		/// <summary>
		/// サムネイルの種類
		/// </summary>
		public enum ThumbnailType : int
		{
			CARD = 0,
			ITEM = 1,
		}

		public ThumbnailSpriteManager()
		{
		}

		public Sprite _UnsetThumbnailFrameSprite { get { return _unsetThumbnailFrameSprite; } }
		public Sprite _UnknownSprite { get { return _unknownSprite; } }
		public Sprite _NoSettingsSprite { get { return _noSettingsSprite; } }
		public Sprite _ShadowSprite { get { return _shadowSprite; } }
		public Sprite _KeyLockSprite { get { return _keyLockSprite; } }
		public Sprite _SelectSprite { get { return _selectSprite; } }
		public Sprite _EquipmentSelectSprite { get { return _equipmentSelectSprite; } }
		public Sprite _UsingSprite { get { return _usingSprite; } }
		public Sprite _NewSprite { get { return _newSprite; } }
		public Sprite _EquippedSprite { get { return _equippedSprite; } }
		public Sprite _UseOtherCardSprite { get { return _useOtherCardSprite; } }
		public Sprite _EquippedIconSprite { get { return _equippedIconSprite; } }

		/// <summary>
		/// 初期化
		/// </summary>
		public void initialize()
		{
			// This one array serves every name lookup below and in the set methods, so it must be
			// loaded before they run.
			_sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);

			// Array.Find returns the first sprite with that exact name, or null when none matches,
			// so a missing sprite leaves its property null instead of failing here.
			_unsetThumbnailFrameSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("UnsetThumbnailFrame"));
			_unknownSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("Unknown"));
			_noSettingsSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("NoSettings"));
			_shadowSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("Shadow"));
			_keyLockSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("KeyLock"));
			_selectSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("Check"));
			_usingSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("tx_thumbnail_select"));
			_newSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("New"));
			_equipmentSelectSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("frame_select"));
			_equippedSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("tx_thumbnail_select_Equipment"));
			_useOtherCardSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("tx_thumbnail_use_Equipment"));
			_equippedIconSprite = System.Array.Find(_sprites, sprite => sprite.name.Equals("Gurashu"));

			setElementFrameSprite();
			setEquipFrameSprite();
			setLimitBreakSprite();
		}

		/// <summary>
		/// サムネイルスプライトを読み込む
		/// </summary>
		public Coroutine setThumbnailSpriteList(List<int> IdList, ThumbnailType type = ThumbnailType.CARD)
		{
			// Any type other than CARD loads item thumbnails. The returned Coroutine lets a caller
			// yield on it and continue once every id is cached.
			if (type == ThumbnailType.CARD)
			{
				return StartCoroutine(setCardThumbnailSpriteListCoroutine(IdList));
			}
			return StartCoroutine(setItemThumbnailSpriteListCoroutine(IdList));
		}

		private IEnumerator setCardThumbnailSpriteListCoroutine(List<int> IdList)
		{
			// Distinct drops ids repeated within one call, and ids cached by earlier calls are
			// skipped with a log, so each id is loaded at most once until clear. The yield after
			// every id, skipped or not, spreads the work one id per frame: ids [5, 5, 7] take two
			// frames.
			List<int> tmpList = IdList.Distinct().ToList();
			foreach (int id in tmpList)
			{
				if (!_cardThumbnailSpriteList.ContainsKey(id))
				{
					_cardThumbnailSpriteList.Add(id, CardAssetBundleManager.getCardThumbnailSprite(id));
				}
				else
				{
					Debug.Log("メモリリークがあります。");
				}
				yield return null;
			}
		}

		private IEnumerator setItemThumbnailSpriteListCoroutine(List<int> IdList)
		{
			// Same pattern as the card loader, but it puts the default item thumbnail type into
			// the item cache.
			List<int> tmpList = IdList.Distinct().ToList();
			foreach (int id in tmpList)
			{
				if (!_itemThumbnailSpriteList.ContainsKey(id))
				{
					_itemThumbnailSpriteList.Add(id, ItemAssetBundleManager.getSprite(id, ItemAssetBundleManager.ThumbnailType.Default));
				}
				else
				{
					Debug.Log("メモリリークがあります。");
				}
				yield return null;
			}
		}

		/// <summary>
		/// 装備のサムネイルスプライトを読み込む
		/// </summary>
		public Coroutine setEquipThumbnailSpriteList(List<int> idList)
		{
			return StartCoroutine(setEquipThumbnailSpriteListCoroutine(idList));
		}

		private IEnumerator setEquipThumbnailSpriteListCoroutine(List<int> idList)
		{
			// Same one-id-per-frame pattern, filling the equipment cache that
			// getEquipThumbnailSprite reads.
			List<int> tmpList = idList.Distinct().ToList();
			foreach (int id in tmpList)
			{
				if (!_thumbnailEquipSpriteList.ContainsKey(id))
				{
					_thumbnailEquipSpriteList.Add(id, EquipmentAssetBundleManager.getCardThumbnailSprite(id));
				}
				else
				{
					Debug.Log("メモリリークがあります。");
				}
				yield return null;
			}
		}

		public Sprite getThumbnailSprite(int cardId, ThumbnailType type = ThumbnailType.CARD)
		{
			if (type == ThumbnailType.CARD)
			{
				// With ITEM, the id is looked up in the item cache despite the parameter name.
				// Null means the id is not yet loaded or was cleared.
				return _cardThumbnailSpriteList.ContainsKey(cardId) ? _cardThumbnailSpriteList[cardId] : null;
			}
			return _itemThumbnailSpriteList.ContainsKey(cardId) ? _itemThumbnailSpriteList[cardId] : null;
		}

		public Sprite getEquipThumbnailSprite(int id)
		{
			return _thumbnailEquipSpriteList.ContainsKey(id) ? _thumbnailEquipSpriteList[id] : null;
		}

		/// <summary>
		/// 属性とレアリティごとの枠スプライトを設定
		/// </summary>
		private void setElementFrameSprite()
		{
			foreach (ElementInfo.Element element in System.Enum.GetValues(typeof(ElementInfo.Element)))
			{
				var raritySprites = new Dictionary<RarityInfo.CardRarity, Sprite>();
				foreach (RarityInfo.CardRarity rarity in System.Enum.GetValues(typeof(RarityInfo.CardRarity)))
				{
					// Frame sprites are named from the element type and the frame rarity number,
					// so element E with rarity number R looks for "E_R".
					string elementStr = ElementInfo.getElementType((int)element).ToString();
					string rarityStr = RarityInfo.getThumbnailFrameRarityToInt((int)rarity).ToString();
					Sprite frame = System.Array.Find(_sprites, sprite => sprite.name.Equals(elementStr + "_" + rarityStr));
					raritySprites.Add(rarity, frame);
				}
				// If initialize runs twice without clear, the first set of frames is kept and the
				// newly built one is discarded.
				if (!_frameSpriteList.ContainsKey(element))
				{
					_frameSpriteList.Add(element, raritySprites);
				}
			}
		}

		/// <summary>
		/// 装備の枠スプライトを設定
		/// </summary>
		private void setEquipFrameSprite()
		{
			foreach (RarityInfo.CardRarity rarity in System.Enum.GetValues(typeof(RarityInfo.CardRarity)))
			{
				if (_frameEquipSpriteList.ContainsKey(rarity))
				{
					continue;
				}
				string rarityStr = RarityInfo.getThumbnailFrameRarityToInt((int)rarity).ToString();
				// Equipment frames ignore the element and are named "Gurashu_" plus the frame
				// rarity number.
				Sprite frame = System.Array.Find(_sprites, sprite => sprite.name.Equals("Gurashu_" + rarityStr));
				_frameEquipSpriteList.Add(rarity, frame);
			}
		}

		/// <summary>
		/// 限界突破アイコンを設定
		/// </summary>
		private void setLimitBreakSprite()
		{
			for (int count = 0; count < 4; count++)
			{
				// PadLeft gives two digits, so counts 0 to 3 look for LimitBreak00 through
				// LimitBreak03. Array.Find runs the lambda at once, so the captured count is the
				// current value.
				Sprite icon = System.Array.Find(_sprites, sprite => sprite.name.Equals(LIMITBREAK_COUNT_ICON + count.ToString().PadLeft(2, '0')));
				if (!_limitBreakSpriteList.ContainsKey(count))
				{
					_limitBreakSpriteList.Add(count, icon);
				}
			}
		}

		/// <summary>
		/// 解放
		/// </summary>
		public void clear()
		{
			_unsetThumbnailFrameSprite = null;
			_unknownSprite = null;
			_noSettingsSprite = null;
			_shadowSprite = null;
			_keyLockSprite = null;
			_selectSprite = null;
			_usingSprite = null;
			_newSprite = null;
			_useOtherCardSprite = null;
			_equippedSprite = null;
			_equipmentSelectSprite = null;
			_equippedIconSprite = null;
			// Cache contents are dropped through clearElementFrameSprite, which also releases the
			// loaded sprite array.
			clearElementFrameSprite();
		}

		private void clearElementFrameSprite()
		{
			foreach (var pair in _frameSpriteList)
			{
				pair.Value.Clear();
			}
			_sprites = null;
			_frameSpriteList.Clear();
			_frameEquipSpriteList.Clear();
			_thumbnailAtlasList.Clear();
			_thumbnailSpriteList.Clear();
			_thumbnailEquipSpriteList.Clear();
			_cardThumbnailSpriteList.Clear();
			_itemThumbnailSpriteList.Clear();
			_limitBreakSpriteList.Clear();
		}

		public Sprite getThumbnailFrameSprite(ElementInfo.Element element, RarityInfo.CardRarity rarity)
		{
			// Throws KeyNotFoundException before initialize or after clear. It may return null
			// when that frame sprite was missing from the atlas.
			return _frameSpriteList[element][rarity];
		}

		public Sprite getThumbnailEquipFrameSprite(RarityInfo.CardRarity rarity)
		{
			return _frameEquipSpriteList[rarity];
		}

		public Sprite getLimitBreakSprite(int limitBreakCount, int limitBreakCountMax)
		{
			// Any count at or above the max uses the last icon. Count 2 with max 4 gives
			// LimitBreak02, while count 4 with max 4, or 5 with max 3, gives LimitBreak03. Counts
			// below the max must lie in 0 to 3, because only those keys exist.
			if (limitBreakCount >= limitBreakCountMax)
			{
				return _limitBreakSpriteList[3];
			}
			return _limitBreakSpriteList[limitBreakCount];
		}
	}
}
