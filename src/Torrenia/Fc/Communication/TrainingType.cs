/*
 * Numbers training choices: None is 0, three training kinds run 1 to 3, and Skip is set apart at
 * 9.
 */
namespace Torrenia.Fc.Communication {
    public enum TrainingType {

        /// <summary>何もしない</summary>
        None = 0,
        /// <summary>体力トレーニング</summary>
        PhysicalFitness = 1,
        /// <summary>座学トレーニング</summary>
        ClassroomLearning = 2,
        /// <summary>大空を飛ぶトレーニング</summary>
        Fly = 3,
        /// <summary>スキップ</summary>
        Skip = 9,

    }
}
