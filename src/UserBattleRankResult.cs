/*
 * Opens the rank result screen from a model left in the cache, loads the card image and prepares
 * the view. After a one-second delay, openAnimation signals the point animation to start. A
 * screen-button event then returns to the battle scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class UserBattleRankResult : MonoBehaviourBase
{
    [SerializeField] private UserBattleRankResultView _view;

    UserBattleRankResultModel _model = new UserBattleRankResultModel();

    public override IEnumerator openScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true,true);
        _model = (UserBattleRankResultModel)Cache.getInstance().get(DefsCache.UserBattle.USER_BATTLE_RANK_RESULT);
        // The entry is removed once read, so each result is shown only once; when no entry exists,
        // an empty model is used.
        Cache.getInstance().remove(DefsCache.UserBattle.USER_BATTLE_RANK_RESULT);

        if (_model == null)
        {
            _model = new UserBattleRankResultModel();
        }

        yield return StartCoroutine( ResourceManager.loadTexture(_model.card_img_path,
            (Texture2D texture) =>
            {
                if (texture == null)
                {
                    Lg.e("画像がありません");
                    return;
                }
                // The sprite covers the whole texture, with its pivot at the bottom-left corner.
                _model.charaSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }));
        _model.Deserialize();

        _view.Initialise(_model);


        _model.screanButtonSubJect
            .Subscribe(_=>PushScene())
            .AddTo(this);
        yield return true;
    }

    public override IEnumerator openAnimation()
    {
        yield return new WaitForSeconds(1.0f);
        _model.pointUpSubJect.OnNext(UniRx.Unit.Default);
        yield return true;
    }

    void PushScene()
    {
       SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattle);
    }
}
