/*
 * Animation event target that tells the stage boss manager the fade-in has finished.
 */
using UnityEngine;

public class StagebossAnim : UnityEngine.MonoBehaviour
{
    #region アニメーション終了時に呼ばれるメソッド
    public void OnStageBossFadInAnimEnd()
    {
        SingletonMonoBehaviour<StageBossManager>.Instance.endAnim();
    }
    #endregion
}
