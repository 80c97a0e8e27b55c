/*
 * Shows the evolution result window after the animation scene. openScene may first report a
 * tutorial step to the API. It redirects the back button when the result is equipment, builds a
 * result model from the cached evolution response and sets the grid's column count before filling
 * the window. OnClickOK returns to the card scene.
 */
using System.Collections; using System.Collections.Generic; using System; using UnityEngine; using UnityEngine.UI;

public class CardEvolutionResult : MonoBehaviourBase {

    [SerializeField]
    private CardResultWindow _resultWindow;

    [SerializeField]
    private GridLayoutGroup _grid;

    public override IEnumerator openScene()
    {
        // チュートリアルミッションをクリア済みでなければ実行
        if (!SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
        {
            // The tutorial id sent is this scene's enum value cast to int.
            var param = new Dictionary<string, object>
            {
                {"tutorial_id", (int)SceneManager.Scenes.CardEvolutionResult}
            };

            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);
        }

        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu();

        var json = (Dictionary<string, object>)Cache.getInstance().get(DefsCache.ApiResultData.CARD_EVOLUTION_RESULT);
        var model = CardResultWindowModel.factory(CardCompositionCache.getCardType(), CardResultWindowModel.ResultType.EVOLUTION);

        // かなり強引な処理だが、猶予がなく他の方法が見つけ出せなかったので泣く泣く…。
        // 進化結果の扱いを帰ってくるたびに引数に渡しているのでそれに乗っかる形で戻る処理の振り先をページ単位で変更。
        // 問題の発生しない処理なのでリターンパスには問題なしの判断。
        if (model._cardType == Defs.CardType.Equipment)
        {
            // Only equipment results point the back button at the equipment result page; card
            // results leave it as it was.
            SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.EquipmentEvolutionResult);
        }

        // Uses the same cached response the animation scene parsed, read again from the cache.
        model.DeSerialize(json);

        // Four columns for cards and three for equipment; any other type keeps the prefab's column
        // count.
        if (model._cardType == Defs.CardType.Card)
        {
            _grid.constraintCount = 4;
        }
        else if (model._cardType == Defs.CardType.Equipment)
        {
            _grid.constraintCount = 3;
        }

        // The window is filled only after the grid has been configured.
        yield return StartCoroutine(_resultWindow.setCompositionResult(model));
    }

    public void OnClickOK()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Card);
    }
}
