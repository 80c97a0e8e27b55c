/*
 * Drives the boss battle scene. openScene builds and fetches the model, loads its sprites and sets
 * up the view in that order, since each step reads what the step before it filled.
 */
using System.Collections;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.BossAnim {

/// <summary>
/// レイドバトルシーン
/// </summary>
public class BossAnimScene : MonoBehaviourBase {
    [SerializeField] private BossAnimView bossAnimView;

    private BossAnimModel bossAnimModel;

    /// <summary>
    /// 開始アニメーション
    /// </summary>
    public override IEnumerator openScene() {
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);

        bossAnimModel = new BossAnimModel();
        bossAnimModel.Initialize();
        yield return bossAnimModel.FetchBossInfo().ToYieldInstruction();

        yield return StartCoroutine(
            SingletonMonoBehaviour<BossAnimAssetBundle>.Instance.Initialize(bossAnimModel));

        yield return StartCoroutine(bossAnimView.Initialize(bossAnimModel));
    }

    public override IEnumerator openAnimation() {
        // The animation is started but not awaited, so openAnimation returns at once.
        StartCoroutine(bossAnimView.StartAnimation());
        yield break;
    }

    /// <summary>
    /// 終了アニメーション
    /// </summary>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene) {
        // On leaving, frees assets that are no longer referenced and turns the background back on.
        Resources.UnloadUnusedAssets();
        SingletonMonoBehaviour<BackgroundManager>.Instance.gameObject.SetActive(true);
        yield break;
    }
}
}
