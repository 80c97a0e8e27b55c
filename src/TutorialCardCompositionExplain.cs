/*
 * Marks the card composition explanation step by sending its scene ID to the tutorial check API,
 * then runs TutorialManager's filter-view coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// カード合成説明画面
/// </summary>
public class TutorialCardCompositionExplain : TutorialMonoBehaviourBase
{
	// 実行
	public override IEnumerator openScene(){
        Dictionary<string,object> param = new Dictionary<string, object>() {
            {"tutorial_id", (int)SceneManager.Scenes.TutorialCardCompositionExplain}
        };
        //Apiチュートリアル実行
        yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi (
            Api.Url.TUTORIAL_CHECK_EXE,
            null,
            param
        );

        // Starts only after the API request has finished.
        yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());
    }
}
