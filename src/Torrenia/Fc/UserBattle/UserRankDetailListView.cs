/*
 * Holds one user's rank, points and item list. It also wraps a rank-detail scroll view: the first
 * initialization subscribes to model updates, while later calls and each update only refresh its
 * contents.
 */
using System;
using UniRx;
using UnityEngine;
using Torrenia.Fc;

namespace Torrenia.Fc.UserBattle
{
    public class UserRankDetailInfo
    {
        public UserRankDetailInfo(int rank, int point, ItemInfo[] list)
        {
            UserRank = rank;
            UserPoint = point;
            ItemList = list;
        }

        public int UserRank { get; private set; }
        public int UserPoint { get; private set; }
        public ItemInfo[] ItemList { get; private set; }
    }

    public class UserRankDetailListView : MonoBehaviour
    {
        [SerializeField]
        private UserRankDetailScrollView scrollView;

        bool initialized;

        /// <summary>
        /// 初期化
        /// </summary>
        public IObservable<Unit> Initialize(UserRankDetailModel model)
        {
            if (!initialized)
            {
                initialized = true;

                // The subscription lasts until this component is destroyed, and each update
                // notification refreshes the scroll view.
                model.OnUpdateRankDetailAsObservable().Subscribe(x => OnUpdateRankDetail(x)).AddTo(this);
                // Defer runs scrollView.Initialize only when the returned observable is
                // subscribed.
                IObservable<Unit>[] functions = {
                Observable.Defer(() => { return scrollView.Initialize(model); }),
                }; return Observable.WhenAll(functions).AsUnitObservable();
            }
            return scrollView.UpdateContents();

        }

        
        public IObservable<Unit> UpdateContents()
        {
            return scrollView.UpdateContents();

        }

        private void OnUpdateRankDetail(UserRankDetailInfo[] rankingInfos)

        {
            // Subscribing here is what starts the refresh, since no caller receives this
            // observable.
            UpdateContents().Subscribe().AddTo(this);
        }

    }
}
