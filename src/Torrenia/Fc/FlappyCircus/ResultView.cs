/*
 * Builds and animates the score block of the result screen. Prepar turns the model's ResultInfo
 * into four rows: distance, bonus, score and high score. It creates one hidden row view per entry
 * under the matching contentRoot slot and hides the title and button animations.
 * PlayResultAnimation then opens the title, slides the rows in one at a time and opens the button
 * area. ResultInfo must be set on the model before Prepar runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using UniRx;

using Extensions;
using Modules.Effect;



namespace Torrenia.Fc.FlappyCircus
{
    public class ResultView : MonoBehaviour
    {
        [SerializeField]
        private EffectController titleAnimation = null;

        [SerializeField]
        private EffectController buttonAnimation = null;

        [SerializeField]
        private GameObject contentPrefab = null;

        [SerializeField]
        private GameObject[] contentRoot = null;

        private ResultTrainingModel model;

        /// <summary>
        /// Filled by Prepar in row order, which is also the order in which the rows slide in.
        /// </summary>
        private List<ResultContentItemView> resultContents = new List<ResultContentItemView>();

        public void Initialize(ResultTrainingModel model)
        {
            this.model = model;
        }

        public IObservable<UniRx.Unit> Prepar()
        {
            var resultInfo = model.ResultInfo;

            // Only the score row uses the Pink type. Each value string carries its unit; for
            // example, a distance of 120 becomes 120m and a bonus of 50 becomes 50pt.
            var list = new ResultItemInfo[]
            {
                new ResultItemInfo()
                {
                    title = "飛距離",
                    type = ResultItemInfoType.Blue,
                    value = $"{resultInfo.Distance}m",
                },
                new ResultItemInfo()
                {
                    title= "獲得ボーナス",
                    type = ResultItemInfoType.Blue,
                    value = $"{resultInfo.Bonus}pt",
                },
                new ResultItemInfo()
                {
                    title = "スコア",
                    type = ResultItemInfoType.Pink,
                    value = $"{resultInfo.Score}pt",
                },
                new ResultItemInfo()
                {
                    title = "ハイスコア",
                    type = ResultItemInfoType.Blue,
                    value = $"{resultInfo.HighScore}pt",
                },
            };

            foreach (var i in Enumerable.Range(0, list.Length))
            {
                // Row i goes under contentRoot[i], so contentRoot needs at least as many entries
                // as the list, which is four here.
                var it = UnityUtility.Instantiate<ResultContentItemView>(contentRoot[i], contentPrefab, false);
                UnityUtility.SetActive(it.gameObject, false);
                it.SetParams(list[i]);
                this.resultContents.Add(it);
            }

            UnityUtility.SetActive(this.titleAnimation.gameObject, false);
            UnityUtility.SetActive(this.buttonAnimation.gameObject, false);

            // Setup is synchronous, so it returns a completed Unit to fit the parallel prepare in
            // ResultTrainingView.
            return Observable.ReturnUnit();
        }

        public IObservable<UniRx.Unit> PlayResultAnimation()
        {
            return this.PlayResultAnimationInternal().ToObservable();
        }

        private IEnumerator PlayResultAnimationInternal()
        {
            UnityUtility.SetActive(this.titleAnimation.gameObject, true);
            yield return this.titleAnimation.Play("Open").ToYieldInstruction();

            foreach (var resultContent in resultContents)
            {
                UnityUtility.SetActive(resultContent.gameObject, true);
                yield return resultContent.EffectController.Play("SlideIn").ToYieldInstruction();
            }

            UnityUtility.SetActive(this.buttonAnimation.gameObject, true);
            yield return this.buttonAnimation.Play("Open");
        }
    }
}
