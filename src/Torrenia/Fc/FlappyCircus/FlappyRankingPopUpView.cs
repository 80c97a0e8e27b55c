/*
 * A popup that lists ranking entries per category, switches categories through a dropdown and
 * reuses row views from a pool. Initialize must run first, because it builds the dictionaries, the
 * pool and the button and dropdown subscriptions. RegisterContents then fills in category labels
 * and entries, and Prepar pre-creates pooled rows across several frames. Open and Close play the
 * matching effects and toggle the popup and its touch block. A dropdown selection releases the
 * current rows and builds new rows for the chosen key.
 */
namespace Torrenia.Fc.FlappyCircus
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Extensions;
    using global::Modules.ObjectPool;
    using UniRx;
    using UnityEngine;
    using UnityEngine.UI;

    public class FlappyRankingPopUpView : MonoBehaviour
    {
        [SerializeField] private global::Modules.Effect.EffectController effectController;
        [SerializeField] private Text titleText;
        [SerializeField] private ScrollRect rankingScrollRect;
        [SerializeField] private DropdownExtension selectionDropdown;
        [SerializeField] private ButtonExtension closeButton;
        [SerializeField] private GameObject itemPrefab;
        [SerializeField] private int itemCacheCount;
        [SerializeField] private GameObject touchBlock;
        /// <summary>
        /// CreateCache uses this to spread pool creation over frames.
        /// </summary>
        private const int FrameCreateCount = 5;
        private bool cached;
        /// <summary>
        /// Holds the rows currently shown. ReleaseContents returns exactly these to the pool.
        /// </summary>
        private List<FlappyRankingItemView> itemViews;
        private InstancePool<FlappyRankingItemView> itemCache;
        private Dictionary<int, string> labelNames;
        private Dictionary<int, RankingListInfo[]> rankingInfos;
        private FlappyEventTopModel model;

        public void Initialize(string title)
        {
            this.labelNames = new Dictionary<int, string>();
            this.rankingInfos = new Dictionary<int, RankingListInfo[]>();
            this.closeButton.Button.OnClickAsObservable().Subscribe((_) =>
            {
                this.Close().Subscribe();
            }).AddTo(this);
            // The selected value is used directly as the key into rankingInfos and labelNames.
            this.selectionDropdown.OnUpdateSelection().Subscribe(x =>
            {
                Observable.FromCoroutine(() =>
                {
                    return this.UpdateContents(x);
                }).Subscribe().AddTo(this);
            }).AddTo(this);
            var parent = this.rankingScrollRect.content.gameObject;
            this.itemViews = new List<FlappyRankingItemView>();
            this.itemCache = new InstancePool<FlappyRankingItemView>(parent, this.itemPrefab, "item", false);
            this.itemCache.OnGetInstanceAsObservable().Subscribe(x =>
            {
                UnityUtility.SetActive(x.gameObject, true);
            }).AddTo(this);
            this.titleText.text = title;
        }

        public void SetModel(FlappyEventTopModel model)
        {
            this.model = model;
        }

        public IObservable<Unit> Open()
        {
            UnityUtility.SetActive(this.touchBlock.gameObject, true);
            UnityUtility.SetActive(this.gameObject, true);
            // Until the Open effect emits, the scroll view is forced back to the top on every late
            // update. The subscription is also tied to this component's lifetime.
            var resetPositionDisposable = Observable.EveryLateUpdate().Subscribe(_ =>
            {
                this.ResetPosition();
            }).AddTo(this);
            // With no options, the dropdown is hidden and no category is selected.
            if (this.selectionDropdown.GetOptions.Count != 0)
            {
                this.selectionDropdown.Selection(0);
            }
            else
            {
                this.selectionDropdown.SetActive(false);
            }
            return this.effectController.Play("Open").Do(_ =>
            {
                resetPositionDisposable.Dispose();
            });
        }

        public IObservable<Unit> Prepar()
        {
            return Observable.FromCoroutine(() =>
            {
                return this.CreateCache();
            });
        }

        public IObservable<Unit> Close()
        {
            return this.effectController.Play("Close").Do(_ =>
            {
                UnityUtility.SetActive(this.touchBlock.gameObject, false);
                UnityUtility.SetActive(this.gameObject, false);
            }).AsUnitObservable();
        }

        public void RegisterContents(string labelName, RankingListInfo[] rankingListInfos)
        {
            // Always uses key 0 with Dictionary.Add, so it throws if key 0 already exists. Unlike
            // the typed overload, it does not refresh the dropdown options.
            this.labelNames.Add(0, labelName);
            this.rankingInfos.Add(0, rankingListInfos);
        }

        public void RegisterContents(int type, string labelName, RankingListInfo[] rankingListInfos)
        {
            if (this.rankingInfos.ContainsKey(type))
            {
                this.labelNames[type] = labelName;
                this.rankingInfos[type] = rankingListInfos;
            }
            else
            {
                this.labelNames.Add(type, labelName);
                this.rankingInfos.Add(type, rankingListInfos);
            }
            // 値が変更されたら変更する
            var names = this.labelNames.OrderBy(x => x.Key).Select(x => x.Value).ToArray();
            this.selectionDropdown.UpdateContents(names);
        }

        private IEnumerator UpdateContents(int type)
        {
            this.ReleaseContents();
            // The previous rows are released before this check, so an unknown key leaves the list
            // empty.
            if (!this.rankingInfos.ContainsKey(type))
            {
                yield break;
            }
            var infos = this.rankingInfos[type];
            var parent = this.rankingScrollRect.content.gameObject;
            var label = string.Empty;
            if (this.labelNames.Count > 0)
            {
                label = this.labelNames[type];
            }
            foreach (var info in infos)
            {
                var itemView = this.itemCache.Get(parent, false);
                // Rows are filled and tracked only when SetModel has supplied a model.
                if (this.model != null)
                {
                    itemView.SetModel(this.model);
                    // The flag passed to SetRankingItem is true only when the category label
                    // equals this literal.
                    if (label == "ハイスコアランキング")
                    {
                        itemView.SetRankingItem(info, true);
                    }
                    else
                    {
                        itemView.SetRankingItem(info, false);
                    }
                    this.itemViews.Add(itemView);
                }
            }
            yield return null;
        }

        private void ReleaseContents()
        {
            foreach (var itemView in this.itemViews)
            {
                this.itemCache.Release(itemView, false);
            }
            this.itemViews.Clear();
        }

        private IEnumerator CreateCache()
        {
            if (this.cached)
            {
                yield break;
            }
            var createCount = 0;
            for (var i = 0; i < this.itemCacheCount; i++)
            {
                this.itemCache.Prepar();
                // Because of the post-increment, the first six iterations run in the opening frame
                // (createCount 0 to 5 fail the test). From the seventh iteration on, a frame is
                // yielded after every item.
                if (FrameCreateCount < createCount++)
                {
                    yield return null;
                }
            }
            // This is set only after the loop completes, so later Prepar calls skip creation.
            this.cached = true;
        }

        private void ResetPosition()
        {
            this.rankingScrollRect.verticalNormalizedPosition = 1.0f;
        }
    }
}
