/*
 * Plays the start cut-in. create fills both sides with leader names, images, element backgrounds
 * and leader skill texts, and keeps two callbacks. startAnimation plays the intro from the idle
 * state. finishAnimation, reached by a tap or by the skip flow, jumps to the end state, waits
 * until the animator's current state completes and then calls the change-scene callback.
 * onClickSkip only forwards to the skip callback, leaving confirmation to its owner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Animator))]
public class UserBattleStartCutInManager : MonoBehaviour
{
    [SerializeField] private Image _playerCharaImage;
    [SerializeField] private Image _playerCharaBgImage;
    [SerializeField] private Text _playerNameText;
    [SerializeField] private Text _playerSkillNameText;
    [SerializeField] private Text _playerSkillEffectText;
    [SerializeField] private Image _enemyCharaImage;
    [SerializeField] private Image _enemyCharaBgImage;
    [SerializeField] private Text _enemyNameText;
    [SerializeField] private Text _enemySkillNameText;
    [SerializeField] private Text _enemySkillEffectText;
    [SerializeField] private ButtonEx _tapButton;

    /// <summary>
    /// Exposed so the owner can disable tapping while a skip simulation runs.
    /// </summary>
    public ButtonEx _TapButton { get { return _tapButton; } }

    private Animator _animator;

    private UnityAction _changeSceneAction;

    private UnityAction _skipAction;

    private Coroutine _tapFinishCoroutine;

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void create(UserBattleAnimModel model, UnityAction action, UnityAction skipAction)
    {
        _skipAction = skipAction;
        _changeSceneAction = action;
        // RequireComponent guarantees the Animator exists. It is fetched here, so create must run
        // before any animation method.
        _animator = gameObject.GetComponent<Animator>();
        _playerNameText.text = model._battlePlayerName;
        _enemyNameText.text = model._battleEnemyName;
        _playerCharaImage.sprite = ResourceManager.getSprite(model._GetPlayerLeaderCardModel._cardImagePath);
        _enemyCharaImage.sprite = ResourceManager.getSprite(model._GetEnemyLeaderCardModel._cardImagePath);
        // The player's background uses the left-hand set and the enemy's uses the right-hand set.
        _playerCharaBgImage.sprite = getBackGroundSprite(model._GetPlayerLeaderCardModel, true);
        _enemyCharaBgImage.sprite = getBackGroundSprite(model._GetEnemyLeaderCardModel, false);
        setLeaderSkillName(model);
    }

    /// <summary>
    /// 背景画像取得
    /// </summary>
    /// <returns></returns>
    private Sprite getBackGroundSprite(UserBattleAnimCardModel model, bool isPlayer)
    {
        // The path is prefix, then side, then element; a player Fighter gives
        // "UserBattleAnim/bg_left_fighter". An element outside the three cases leaves the element
        // part empty.
        string BG_PATH = "UserBattleAnim/bg_";
        string typePath = isPlayer ? "left_" : "right_";
        string path = string.Empty;
        CardElement.Element elementType = CardElement.getElementType(model._data.getStatus(CardStatus.Element));
        switch (elementType)
        {
            case CardElement.Element.Fighter:
                path = "fighter";
                break;
            case CardElement.Element.Speeder:
                path = "speeder";
                break;
            case CardElement.Element.AllRounder:
                path = "all-rounder";
                break;
        }
        Lg.d(BG_PATH + typePath + path);
        return Resources.Load<Sprite>(BG_PATH + typePath + path);
    }

    /// <summary>
    /// スキル名を格納する
    /// </summary>
    /// <param name="model"></param>
    private void setLeaderSkillName(UserBattleAnimModel model)
    {
        // Skill text comes from the cached skill master, looked up by the leader's skill id. When
        // no master is found, a placeholder name and explanation are shown for that side.
        var playerSkillMaster = CacheMasterDataManager.getSkillMasterByPrimaryKey(model._GetPlayerLeaderCardModel._data.getId(CardStatusId.LeaderSkillId));
        if (playerSkillMaster != null)
        {
            _playerSkillNameText.text = JsonObject.GetStringForKey(playerSkillMaster, DefsJsonKey.Skill.NAME);
            _playerSkillEffectText.text = JsonObject.GetStringForKey(playerSkillMaster, DefsJsonKey.Skill.EXPLANATION);
        }
        else
        {
            _playerSkillNameText.text = DefsStr.Skill.NONE_SKILL_NAME;
            _playerSkillEffectText.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
        }

        var enemySkillMaster = CacheMasterDataManager.getSkillMasterByPrimaryKey(model._GetEnemyLeaderCardModel._data.getId(CardStatusId.LeaderSkillId));
        if (enemySkillMaster != null)
        {
            _enemySkillNameText.text = JsonObject.GetStringForKey(enemySkillMaster, DefsJsonKey.Skill.NAME);
            _enemySkillEffectText.text = JsonObject.GetStringForKey(enemySkillMaster, DefsJsonKey.Skill.EXPLANATION);
        }
        else
        {
            _enemySkillNameText.text = DefsStr.Skill.NONE_SKILL_NAME;
            _enemySkillEffectText.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
        }
    }

    /// <summary>
    /// アニメーションの開始
    /// </summary>
    public void startAnimation()
    {
        // 開始前のステート状態がNoneならアニメーションを開始する
        // アニメーション中に押した場合の挙動抑制
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("VS_None"))
        {
            // A zero transition time jumps straight into the intro.
            _animator.CrossFade("Start_anim", 0);
        }
    }

    /// <summary>
    /// スキップボタン
    /// </summary>
    public void onClickSkip()
    {
        _skipAction();
    }

    /// <summary>
    /// ボタン叩き判定
    /// </summary>
    public void onTapButton()
    {
        if (_tapFinishCoroutine != null)
        {
            return;
        }
        _tapFinishCoroutine = StartCoroutine(finishAnimation());
    }

    private void OnDisable()
    {
        // Coroutines stop when the object is disabled, so taps are accepted again afterwards.
        _tapFinishCoroutine = null;
    }

    /// <summary>
    /// アニメーションを終わらせて遷移する
    /// </summary>
    public IEnumerator finishAnimation()
    {
        AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);

        // Only the waiting state is cut to VS_End. From any other state the current animation
        // simply runs out before the callback fires.
        if (currentState.IsName("VS_waitTap"))
        {
            _animator.CrossFade("VS_End", 0);
        }
        yield return StartCoroutine(waitAnimation());
        if (_changeSceneAction != null)
        {
            _changeSceneAction();
        }
        else
        {
            Lg.d("アクションが格納されておりません。");
        }
    }

    /// <summary>
    /// アニメーションリクエスト処理
    /// </summary>
    /// <returns>The animation.</returns>
    private IEnumerator waitAnimation()
    {
        // The do-while yields at least one frame before checking, so the state it reads is the one
        // the CrossFade switched to.
        do
        {
            yield return null;
        } while (isPlayAnimation());
        yield return true;
    }

    /// <summary>
    /// アニメーション実行中判定
    /// </summary>
    /// <returns></returns>
    private bool isPlayAnimation()
    {
        // normalizedTime counts how far the current state has played; values below 1, such as 0.6,
        // mean it has not reached its end yet.
        return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f ? true : false;
    }
}
