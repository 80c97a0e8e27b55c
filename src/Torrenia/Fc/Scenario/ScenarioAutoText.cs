/*
 * Makes the AUTO label and symbol pulse by changing one shared alpha a little on each Flashing
 * call, with the step growing by 1.2 times per call. The alpha bounces between -0.5 and 2, beyond
 * the visible 0 to 1 range, so the text stays fully clear or fully opaque for part of each swing.
 * SetAlpha sets both colors directly and leaves the pulse state unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Scenario
{
    /// <summary>
    /// AUTOの文字列を点滅表示させるクラス
    /// </summary>
    public class ScenarioAutoText : MonoBehaviour
    {

        [SerializeField]
        private Text autoText;

        [SerializeField]
        private Text autoSymbol;

        private float alpha = 0.5f;
        private float value = 0.05f;
        private float speed = 0.002f;

        /// <summary>
        /// 徐々に点滅させる処理
        /// </summary>
        public void Flashing()
        {
            // The extra step grows geometrically, for example 0.002, then 0.0024, so the first
            // call moves alpha from 0.5 to 0.5524.
            speed *= 1.2f;
            alpha += value + speed;
            autoText.color = new Color(1, 1, 1, alpha);
            autoSymbol.color = new Color(1, 1, 1, alpha);

            // At the low end alpha restarts from 0, value turns positive and the extra step resets
            // to a small positive 0.002.
            if (alpha <= -0.5f)
            {
                alpha = 0;
                value *= -1f;
                speed = 0.002f;
            }
            else if (alpha >= 2f)
            {
                // At the high end alpha is clamped to 2, value turns negative, and the extra step
                // becomes -0.001, which then grows more negative each call.
                alpha = 2;
                value *= -1f;
                speed = -0.001f;
            }
        }

        /// <summary>
        /// 強制的にalphaの値を変更する処理
        /// </summary>
        /// <param name="alpha"></param>
        public void SetAlpha(float alpha)
        {
            // Does not touch the stored alpha, so the next Flashing call continues from the old
            // value.
            autoText.color = new Color(1, 1, 1, alpha);
            autoSymbol.color = new Color(1, 1, 1, alpha);
        }
    }
}
