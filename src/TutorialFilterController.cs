/*
 * Pages through explanation texts and sprites that DefsTutorial lists for the current scene and
 * pushes each page to TutorialFilterView. _clickCount is the zero-based page index; init and
 * onClickNext change it, rebuild _model and refresh the view. The filter hides once both lists are
 * exhausted for the current index. In scenes that have a simple-tutorial PlayerPrefs key, a stored
 * marker keeps the filter hidden after the first viewing. The moment the filter goes from shown to
 * hidden, the marker is saved and a registration request is sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// チュートリアルフィルターコントローラー.
/// </summary>
public class TutorialFilterController : MonoBehaviour
{
    private readonly int INIT_CLICK_COUNT = 0;

    [SerializeField]
    private TutorialFilterView _tutorialFilterView;

    [SerializeField]
    private TutorialAssetBundleManager _tutorialAssetBundleManager;

    /// <summary>
    /// Marker written to the scene's PlayerPrefs key; any stored value containing it counts as
    /// already viewed.
    /// </summary>
    private readonly string SIMPLE_TUTORIAL_VIEW_END = "viewEnd";
    private int _clickCount = 0;
    private int _maxCount = 0;
    private int _simpleTutorialId = 0;
    /// <summary>
    /// Holds the previous page's state between updates; isSetSimpleTutorialPlayerPrefs reads its
    /// _setActive before it is overwritten, so updateModel must check before deserializing.
    /// </summary>
    private TutorialFilterModel _model = new TutorialFilterModel();

    /// <summary>
    /// 初期化.
    /// </summary>
    public void init()
    {
        // Restarts at the first page.
        _clickCount = INIT_CLICK_COUNT;
        updateData();
    }

    /// <summary>
    /// 次へボタンが押されたら呼び出される処理.
    /// </summary>
    public void onClickNext()
    {
        // Stepping past the last entry of both lists yields empty text and sprite name, which
        // hides the filter.
        _clickCount++;
        updateData();
    }

    /// <summary>
    /// モデルデータ、表示データの更新処理.
    /// </summary>
    private void updateData()
    {
        updateModel();
        updateView();
    }

    #region API

    /// <summary>
    /// チュートリアルフィルター描画APIを実行する処理.
    /// </summary>
    private IEnumerator regApi()
    {
        // An id of 0 means the scene has no registration entry, so no request is sent.
        if (_simpleTutorialId > 0)
        {
            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                { Api.AddParamKey.REG_SIMPLE_TUTORIAL_ID, _simpleTutorialId },
            };

            ApiResult callback = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.REG_SIMPLE_TUTORIAL, (ApiResult result) =>
            {
                callback = result;
            }, param));
        }

        yield return null;
    }

    #endregion

    /// <summary>
    /// チュートリアルフィルターAPI用の現在のシーンキーを取得する.
    /// </summary>
    /// <param name="scene">シーン.</param>
    private int getRegApiId(SceneManager.Scenes scene)
    {
        // Scenes without an entry give 0, which regApi treats as nothing to register.
        if (!SingletonMonoBehaviour<DefsTutorial>.Instance.simpleTutorialScenesRegId.ContainsKey(scene))
        {
            return 0;
        }
        return SingletonMonoBehaviour<DefsTutorial>.Instance.simpleTutorialScenesRegId[scene];
    }

    /// <summary>
    /// モデルデータの更新処理.
    /// </summary>
    private void updateModel()
    {
        string text = getText();
        string spriteName = getSpriteName();
        // Hidden only when both lookups are empty, for example once _clickCount reaches the length
        // of both lists.
        bool setActive = (string.IsNullOrEmpty(text) && string.IsNullOrEmpty(spriteName)) ? false : true;

        // 簡易チュートリアル
        // 一度以上表示していないシーンであること
        if (isSimpleTutorialScene())
        {
            // A scene already marked as viewed stays hidden even when it still has content.
            if (isSimpleTutorialPlayerPrefsOnceView())
            {
                setActive = false;
            }
            else
            {
                // 閉じた状態を検知する
                // 表示が終了した状態を保存する
                if (isSetSimpleTutorialPlayerPrefs(setActive))
                {
                    // Reached only on the update where the filter switches from shown to hidden,
                    // so the marker and request happen once per closing.
                    setSimpleTutorialPlayerPrefs();
                }
            }
        }

        // getSpriteName runs a second time here, so _maxCount ends as the sprite list's count when
        // that list exists, otherwise the text list's; with neither list it keeps its earlier
        // value.
        Sprite sprite = _tutorialAssetBundleManager.getTutorialSprite(_clickCount + 1, getSpriteName());

        // Pages are shown one-based: _clickCount 0 is page 1.
        Dictionary<string, object> jsonObj = new Dictionary<string, object>()
        {
            { DefsJsonKey.Tutorial.TutorialFilter.SET_ACTIVE, setActive },
            { DefsJsonKey.Tutorial.TutorialFilter.TEXT, text },
            { DefsJsonKey.Tutorial.TutorialFilter.SPRITE, sprite },
            { DefsJsonKey.Tutorial.TutorialFilter.NOW_PAGE, _clickCount + 1 },
            { DefsJsonKey.Tutorial.TutorialFilter.MAX_PAGE, _maxCount }
        };
        _model.DeSerialize(jsonObj);
    }

    /// <summary>
    /// 表示データの更新処理.
    /// </summary>
    public void updateView()
    {
        _tutorialFilterView.setData(_model);
    }

    /// <summary>
    /// 文字列リストを取得する.
    /// </summary>
    /// <param name="dic">ディクショナリ.</param>
    private List<string> getListFromSceneKey(Dictionary<SceneManager.Scenes, List<string>> dic)
    {
        return getListFromSceneKey(dic, SingletonMonoBehaviour<SceneManager>.Instance._currentScene);
    }

    /// <summary>
    /// 文字列リストを取得する.
    /// </summary>
    /// <param name="scene">シーン.</param>
    /// <param name="dic">ディクショナリ.</param>
    private List<string> getListFromSceneKey(Dictionary<SceneManager.Scenes, List<string>> dic, SceneManager.Scenes scene)
    {
        if (!dic.ContainsKey(scene))
        {
            return null;
        }
        return dic[scene];
    }

    /// <summary>
    /// クリックに対応する文字列データの取得処理.
    /// </summary>
    /// <param name="list">リスト.</param>
    private string getClickCountData(List<string> list)
    {
        if(list != null)
        {
            // _maxCount is updated as a side effect of every non-null lookup.
            _maxCount = list.Count();
        }

        // Out-of-range index or missing list returns an empty string; with two entries,
        // _clickCount 2 gives empty.
        if (list == null || _clickCount >= list.Count())
        {
            return string.Empty;
        }

        return list[_clickCount];
    }

    /// <summary>
    /// チュートリアルテキストを取得する.
    /// </summary>
    private string getText()
    {
        List<string> list = getListFromSceneKey(SingletonMonoBehaviour<DefsTutorial>.Instance.filterViewExplainTextsByScene);
        return getClickCountData(list);
    }

    /// <summary>
    /// チュートリアル画像を取得する.
    /// </summary>
    private string getSpriteName()
    {
        List<string> list = getListFromSceneKey(SingletonMonoBehaviour<DefsTutorial>.Instance.filterViewExplainSpriteNamesByScene);
        return getClickCountData(list);
    }

    /// <summary>
    /// 簡易チュートリアルplayerPrefsを保存するかの条件チェック.
    /// </summary>
    /// <param name="setActive">非表示.</param>
    private bool isSetSimpleTutorialPlayerPrefs(bool setActive)
    {
        // True only when the new state is hidden, the previous model was shown and the scene is a
        // simple-tutorial scene. The fresh model starts hidden, so a scene with no content at all
        // never saves the marker.
        return (!setActive && _model._setActive != setActive && isSimpleTutorialScene()) ? true : false;
    }

    /// <summary>
    /// 簡易チュートリアルシーンの調査.
    /// </summary>
    private bool isSimpleTutorialScene(SceneManager.Scenes scene)
    {
        // A scene counts as a simple tutorial when it has a PlayerPrefs key entry.
        return (SingletonMonoBehaviour<DefsTutorial>.Instance.simpleTutorialScenesPlayerPrefsKey.ContainsKey(scene));
    }

    /// <summary>
    /// 簡易チュートリアルシーンの調査.
    /// </summary>
    private bool isSimpleTutorialScene()
    {
        return isSimpleTutorialScene(SingletonMonoBehaviour<SceneManager>.Instance._currentScene);
    }

    /// <summary>
    /// 一度以上表示していないシーンかのチェック.
    /// </summary>
    /// <param name="scene">シーン.</param>
    private bool isSimpleTutorialPlayerPrefsOnceView(SceneManager.Scenes scene)
    {
        bool isViewed = false;
        Defs.PLAYER_PREFS_KEY playerPrefsKey = getSimpleTutorialKey(scene);
        if (playerPrefsKey != Defs.PLAYER_PREFS_KEY.None)
        {
            string value = EncryptPlayerPrefs.getString(playerPrefsKey);
            // Any occurrence of the marker in the stored string marks the scene as viewed.
            isViewed = (value.LastIndexOf(SIMPLE_TUTORIAL_VIEW_END) > -1) ? true : false;
        }
        return isViewed;
    }

    /// <summary>
    /// 一度以上表示していないシーンかのチェック.
    /// </summary>
    private bool isSimpleTutorialPlayerPrefsOnceView()
    {
        return isSimpleTutorialPlayerPrefsOnceView(SingletonMonoBehaviour<SceneManager>.Instance._currentScene);
    }

    /// <summary>
    /// チュートリアルフィルター描画済みのplayerPrefsの保存.
    /// </summary>
    /// <param name="scene">シーン.</param>
    private void setSimpleTutorialPlayerPrefs(SceneManager.Scenes scene)
    {
        Defs.PLAYER_PREFS_KEY playerPrefsKey = getSimpleTutorialKey(scene);
        if (playerPrefsKey != Defs.PLAYER_PREFS_KEY.None)
        {
            // Saving the marker also records the scene's registration id and starts the request
            // coroutine.
            EncryptPlayerPrefs.setString(playerPrefsKey, SIMPLE_TUTORIAL_VIEW_END);
            _simpleTutorialId = getRegApiId(scene);
            StartCoroutine(regApi());
        }
    }

    /// <summary>
    /// チュートリアルフィルター描画済みのplayerPrefsの保存.
    /// </summary>
    private void setSimpleTutorialPlayerPrefs()
    {
        setSimpleTutorialPlayerPrefs(SingletonMonoBehaviour<SceneManager>.Instance._currentScene);
    }

    /// <summary>
    /// チュートリアルフィルター描画済みのPlayerPrefsを取得する.
    /// </summary>
    /// <param name="scene">シーン.</param>
    private Defs.PLAYER_PREFS_KEY getSimpleTutorialKey(SceneManager.Scenes scene)
    {
        return isSimpleTutorialScene(scene) ? SingletonMonoBehaviour<DefsTutorial>.Instance.simpleTutorialScenesPlayerPrefsKey[scene] : Defs.PLAYER_PREFS_KEY.None;
    }

    /// <summary>
    /// API未送信時にPlayerPrefsが未設定の場合、指定シーンのPrefsを設定する
    /// </summary>
    /// <param name="scene">シーン.</param>
    public void setSimpleTutorialPlayerPrefsByApiData(SceneManager.Scenes scene)
    {
        // Lets other code mark a given scene as viewed, and send its registration, without
        // touching the page state or the view; scenes already marked are left alone.
        if (isSimpleTutorialScene(scene) && !isSimpleTutorialPlayerPrefsOnceView(scene))
        {
            setSimpleTutorialPlayerPrefs(scene);
        }
    }
}
