/*
 * Drives the Animator on this object for the leader select screen. setAnimetion fetches the
 * component, gives it a fresh copy of a controller loaded from Resources and sets the isLeft and
 * isIn bools. After that, moveLeft and moveRight jump straight to the move-out states. The move
 * calls do nothing until setAnimetion has assigned the animator.
 */
using UnityEngine;

/// <summary>
/// リーダー選択画面のアニメーター.
/// </summary>
[RequireComponent(typeof(Animator))]
public class LeaderSelectAnimator : MonoBehaviour
{
    /// <summary>
    /// Stays null until setAnimetion runs; _isAnimator tests it to gate the move calls.
    /// </summary>
    private Animator _animator;

    private readonly string ParameterNameIsLeft = "isLeft";
    private readonly string ParameterNameIsIn = "isIn";

    private readonly string StartNameMoveOutLeft = "MoveOutLeft";
    private readonly string StartNameMoveOutRight = "MoveOutRight";

    /// <summary>アニメータープロパティ.</summary>
    public bool _isAnimator { get { return ((_animator == null)) ? false : true; } }

    /// <summary>再生中プロパティ.</summary>
    public bool _isPlayAnimation { get { return isPlayAnimation(); } }

    /// <summary>
    /// アニメーション設定.
    /// </summary>
    /// <param name="isLeft">左フラグ.</param>
    /// <param name="isIn">入るフラグ.</param>
    public void setAnimetion(bool isLeft, bool isIn)
    {
        _animator = gameObject.GetComponent<Animator>();
        // Each call instantiates a new copy of the loaded controller and assigns it before the two
        // bools below are written to it.
        _animator.runtimeAnimatorController = Instantiate(Resources.Load("LoadAnimation/Tutorial/LeaderSelect/LeaderSelectAnimator")) as RuntimeAnimatorController;
        _animator.SetBool(ParameterNameIsLeft, isLeft);
        _animator.SetBool(ParameterNameIsIn, isIn);
    }

    /// <summary>
    /// 左へ移動
    /// </summary>
    public void moveLeft()
    {
        if (_isAnimator)
        {
            // A fade time of zero switches to the state at once.
            _animator.CrossFade(StartNameMoveOutLeft, 0.0f);
        }
    }

    /// <summary>
    /// 右へ移動
    /// </summary>
    public void moveRight()
    {
        if (_isAnimator)
        {
            _animator.CrossFade(StartNameMoveOutRight, 0.0f);
        }
    }

    /// <summary>
    /// 自身を削除する.
    /// </summary>
    public void destroyObj()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 再生中確認.
    /// </summary>
    public bool isPlayAnimation()
    {
        // Counts as playing while the current state on layer 0 has normalizedTime below 1; this
        // reads _animator directly, so setAnimetion must have run first.
        return (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f) ? true : false;
    }
}
