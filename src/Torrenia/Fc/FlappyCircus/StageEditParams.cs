/*
 * Holds stage tuning values as a ScriptableObject asset: the time limit, the number of score
 * objects placed, and obstacle generation ranges. For each of distance, crevice and height
 * difference there is a minimum, a maximum, an update interval and a step size. Going by the
 * tooltips, distance and height difference grow over the run while the crevice shrinks.
 */
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{
    public class StageEditParams : ValidateScriptableObject
    {
    	[SerializeField]
    	private bool isEditMode = false;
    	public bool IsEditMode { get { return false; } }
    	
        [Tooltip("制限時間")]
        public float time_limit = 60.0f;
        
        [Tooltip("スコアオブジェクトの配置数")]
        public int navigation_count = 5;

        [Tooltip("障害物情報")]
        public Obstacle obstacle = new Obstacle();

        /// <summary>
        /// Each minimum and maximum pair bounds a value that the matching update count and step
        /// value adjust over time.
        /// </summary>
        [System.Serializable]
        public class Obstacle
        {
            [Tooltip("生成距離最小値")]
            public float distance_min = 2f;

            [Tooltip("生成距離最大値")]
            public float distance_max = 12f;

            [Tooltip("生成距離更新間隔")]
            public int distance_update_count = 10;

            [Tooltip("生成距離増加値")]
            public float distance_update_value = 0.08f;

            [Tooltip("隙間最小値")]
            public float crevice_min = 0.6f;

            [Tooltip("隙間最大値")]
            public float crevice_max = 2.5f;

            [Tooltip("隙間更新間隔")]
            public int crevice_update_count = 5;

            [Tooltip("隙間減少値")]
            public float crevice_update_value = 0.02f;

            /// <summary>
            /// Range limits only the inspector slider to 0 through 1. A value assigned from code or
            /// written into the asset by other means is not clamped.
            /// </summary>
            [Tooltip("高低差最小値")]
            [Range(0, 1f)]
            public float height_diff_min = 0.1f;

            [Tooltip("高低差最大値")]
            [Range(0, 1f)]
            public float height_diff_max = 0.8f;

            [Tooltip("高低差更新間隔")]
            public int height_update_count = 8;

            [Tooltip("高低差増加値")]
            public float height_update_value = 0.05f;
        }
    }
}
