/*
 * Serves as the entry screen for scenarios. On open it first waits for the tutorial filter
 * coroutine and then slides in the main menu, and each button handler pushes the character, event
 * or quest scenario scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScenarioTop : ScenarioBase {
    public override IEnumerator openScene() {
        yield return StartCoroutine(TutorialManager.Instance.setActiveFilterViewByInTutorial());
        SceneManager.Instance.slideInMainMenu();
        yield return true;
    }

    /// <summary>
    /// キャラクターシナリオへ
    /// </summary>
    public void onClickCharacterButton() {
        SceneManager.Instance.pushScene(SceneManager.Scenes.ScenarioCharacter);
    }

    /// <summary>
    /// イベントシナリオへ
    /// </summary>
    public void onClickEventButton() {
        SceneManager.Instance.pushScene(SceneManager.Scenes.ScenarioEvent);
    }

    /// <summary>
    /// クエストシナリオへ
    /// </summary>
    public void onClickQuestButton() {
        SceneManager.Instance.pushScene(SceneManager.Scenes.ScenarioQuest);
    }
}
