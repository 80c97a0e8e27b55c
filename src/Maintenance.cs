/*
 * Shows the maintenance screen. Opening it hides the main menu and puts the cached maintenance
 * message into the text; the title button pushes the Title scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メンテナンス表示クラス
/// </summary>
public class Maintenance : MonoBehaviourBase {

    /// <summary> メンテナンス文言 </summary>
    [SerializeField]
    private Text _contentText;

    /// <summary>
    /// シーンを開く
    /// </summary>
    /// <returns></returns>
    public override IEnumerator openScene() {
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);
        string message = Cache.getInstance().get(DefsCache.ApiResultData.GET_MANTENANCE_MESSAGE).ToString();
        // The entry is removed right after it is read, so the cache holds the message only until
        // this screen has taken it.
        Cache.getInstance().remove(DefsCache.ApiResultData.GET_MANTENANCE_MESSAGE);
        setContentText(message);
        yield return true;
    }

    /// <summary>
    /// コンテンツテキストを文言をセットする
    /// </summary>
    /// <param name="text"></param>
    void setContentText(string text) {
        _contentText.text = text;
    }

    /// <summary>
    /// タイトルへプッシュ
    /// </summary>
    public void onClickTitle() {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Title);
    }
}
