/*
 * Shows rewards one at a time. SetRewords flattens every tier's items into a queue, and each close
 * of the reward window dequeues the next one. An empty queue closes the popup and its touch
 * blocker. Initialize must run before SetRewords, because it creates the queue and hooks the
 * window's close event.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using UniRx;

using Extensions;



namespace Torrenia.Fc.FlappyCircus
{
    public class RewardPopupView : MonoBehaviour
    {
        [SerializeField]
        private RewardWindowView rewardWindowView = null;

        [SerializeField]
        private GameObject touchBlock = null;

        private Queue<Tuple<string,string,RewardItemInfo>> rewardQueue = null;

        public void Initialize(ResultTrainingModel model)
        {
            this.rewardQueue = new Queue<Tuple<string, string, RewardItemInfo>>();

            rewardWindowView.Initialize();
            rewardWindowView.OnCloseCompleteAsObservable().Subscribe(_ => ShowNextReword()).AddTo(this);

            UnityUtility.SetActive(this.gameObject, false);
        }

        public void Open()
        {
            UnityUtility.SetActive(this.touchBlock, true);
            UnityUtility.SetActive(this.gameObject, true);
        }

        public void Close()
        {
            UnityUtility.SetActive(this.touchBlock, false);
            UnityUtility.SetActive(this.gameObject, false);
        }

        public void SetRewords(ResultRewardInfo[] rewards)
        {
            this.rewardQueue.Clear();

            foreach(var i in rewards)
            {
                foreach (var j in i.Items)
                {
                    // Each entry keeps its tier's description and title, so a tier with three
                    // items shows three windows with the same header texts.
                    this.rewardQueue.Enqueue(Tuple.Create(i.Description, i.Title, j));
                }
            }

            // Starts the chain; later items come from the close subscription made in Initialize.
            ShowNextReword();
        }

        private void ShowNextReword()
        {
            if (this.rewardQueue.Any())
            {
                var it = this.rewardQueue.Dequeue();
                this.rewardWindowView.SetParams(it.Item1, it.Item2, it.Item3);
                this.rewardWindowView.Open().Subscribe().AddTo(this);
            }
            else
            {
                Close();
            }
        }
    }
}
