/*
 * Shows an icon for each active item effect. The model's skill-used, speed-up, point-up, suction
 * and invincible streams each call CreateItem with the matching type when they turn true.
 * CreateItem reuses the icon already made for that type or instantiates one with a sprite from the
 * atlas. False values are ignored because an icon hides itself when its timer runs out. Sprites
 * are cached in a static dictionary shared by all enabled instances.
 */
using UnityEngine;
using UnityEngine.UI;
using Modules.PackedSprite;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using System;
using Extensions;

namespace Torrenia.Fc.FlappyCircus
{
    public class ItemIconView : MonoBehaviour
	{
        [SerializeField]
        private GameObject iconRoot;

        [SerializeField]
        private GameObject iconPrefab;

        [SerializeField]
        private SpriteAtlas atlas;

        /// <summary>
        /// Inspector mapping from item type to sprite name in atlas; CreateItem uses the first
        /// entry whose type matches.
        /// </summary>
        [System.Serializable]
        internal class iconSpriteInfo
        {
            [SerializeField]
            public FlappyItemType type;

            [SerializeField]
            public string spriteName = string.Empty;
        }

        [SerializeField]
        private iconSpriteInfo[] iconSpriteInfos = new iconSpriteInfo[] { };

        private FlightTrainingModel model;

        private List<ItemIconViewItem> itemIconList;

        /// <summary>
        /// Shared by every instance and reference counted through OnEnable and OnDisable. It is
        /// created when the count goes from 0 to 1 and dropped when the count returns to 0, so
        /// CreateItem needs at least one enabled instance.
        /// </summary>
        private static Dictionary<string, Sprite> spriteCache;

        private static int refCount;

        private void OnEnable()
        {
            if (refCount == 0)
            {
                spriteCache = new Dictionary<string, Sprite>();
            }
            refCount++;
        }

        private void OnDisable()
        {
            refCount--;
            if (refCount == 0)
            {
                spriteCache = null;
            }
        }

        public void Initialize(FlightTrainingModel model)
        {
            this.model = model;

            this.model.Player.OnUsedSkillAsObservable().Subscribe(x => this.OnUsedSkill(x)).AddTo(this);
            this.model.Player.OnChangeSpeedUpStateAsObservable().Subscribe(x => this.OnChangeSpeedupState(x)).AddTo(this);
            this.model.OnChangePointUpStateAsObservable().Subscribe(x => this.OnChangePointupState(x)).AddTo(this);
            this.model.Player.OnChangeSuctionStateAsObservable().Subscribe(x => this.OnChangeSuctionState(x)).AddTo(this);
            this.model.Player.OnChangeInvincibleStateAsObservable().Subscribe(x => this.OnChangeInvincible(x)).AddTo(this);

            this.itemIconList = new List<ItemIconViewItem>();

        }

        private void OnUsedSkill(bool isUsed)
        {
            if (isUsed)
            {
                this.CreateItem(FlappyItemType.UsedSkill);
            }
        }

        private void OnChangeSpeedupState(bool isSpeedup)
        {
            if (isSpeedup)
            {
                this.CreateItem(FlappyItemType.SpeedUp);
            }
        }

        private void OnChangePointupState(bool isPointup)
        {
            if (isPointup)
            {
                this.CreateItem(FlappyItemType.PointUp);
            }
        }

        private void OnChangeSuctionState(bool isSuck)
        {
            if (isSuck)
            {
                this.CreateItem(FlappyItemType.ItemSuction);
            }
        }

        private void OnChangeInvincible(bool isInvincible)
        {
            if (isInvincible)
            {
                this.CreateItem(FlappyItemType.Invincible);
            }
        }

        /// <summary>
        /// Existing icons are searched first; a match is reactivated with its blink reset, and no
        /// new object is made.
        /// </summary>
        private void CreateItem(FlappyItemType type)
        {
            var itemList = itemIconList.ToArray();
            if (itemList.Count() > 0)
            {
                foreach (var item in itemList)
                {
                    if (item.GetItemType == type)
                    {
                        item.SetActiveItem(true);
                        return;
                    }
                }
            }

            // The new icon subscribes to its type's timer in Initialize. It joins itemIconList
            // only when iconSpriteInfos has an entry for the type. An icon without one is never
            // found for reuse, so each later event of that type makes another.
            var icon = UnityUtility.Instantiate<ItemIconViewItem>(iconRoot, iconPrefab, false);
            icon.Initialize(model, type);
            var iconInfo = iconSpriteInfos.FirstOrDefault(x => x.type == type);
            if (iconInfo != null)
            {
                // Each sprite name is looked up in the atlas once; later icons of any instance
                // take the cached sprite.
                Sprite sprite = spriteCache.GetValueOrDefault(iconInfo.spriteName, null);
                if (sprite == null)
                {
                    sprite = atlas.GetSprite(iconInfo.spriteName);
                    spriteCache.Add(iconInfo.spriteName, sprite);
                }
                icon.SetSprite(sprite);

                itemIconList.Add(icon);
            }
        }
    }
}
