/*
 * Fills one row of the circle ranking list from a CircleEventRankingModel, writing the rank,
 * points, level and name texts and updating the leader thumbnail.
 */
using Torrenia.Fc.Test.Thumbnail;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Torrenia.Fc.CircleEvent {
    public class CircleEventRankingNode : NodeObject {

        [SerializeField] Text circleRankingText;
        [SerializeField] Text circlePointText;
        [SerializeField] Text circleLevelText;
        [SerializeField] Text circleNameText;
        [SerializeField] GameObject leaderThumbnail;

        public override void create(object data, List<UnityAction<object>> callBackList) {
           
            // data must be a CircleEventRankingModel: the as cast yields null for anything else,
            // and the first text write then throws. Level shows as Lv followed by the number, e.g.
            // Lv12.
            CircleEventRankingModel model = data as CircleEventRankingModel;
            circleRankingText.text = model.CircleRanking.ToString() + "位";
            circlePointText.text = model.CirclePoint.ToString() + "pt";
            circleLevelText.text = "Lv" + model.CircleLevel;
            circleNameText.text = model.CircleName;
            leaderThumbnail.GetComponent<Test.Thumbnail.Thumbnail>().UpdateContents(model.ThumbnailInfo, false);
            
        }

        public override void createNone() {
        }
    }
}
