/*
 * Drives the slide-in and slide-out animation of one list item. init picks a controller resource
 * path from the enum, and setAnimetion then loads that controller into the Animator and sets its
 * entry parameters. moveLeft and moveRight jump to the exit states. _isPlayAnimation reports
 * whether the current state on layer 0 is still running. The order has to be init, then
 * setAnimetion, then the move calls, because before setAnimetion the cached Animator is null and
 * the move calls do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Torrenia;

/// <summary>
/// サブクラス化を考慮した横スライド用アニメーター
/// </summary>
[RequireComponent (typeof (Animator))]
public class MoveLaterallyAnimator : MonoBehaviour {
	
	#region private
	/*-----------------------------------------------------------------------------------*/

    /// LoadされるAnimationのpathがKeyに入っている
    public enum LoadAnimationType
    {
        /// <summary>
        /// Each value must have an entry in the path dictionary. A value without one leaves the
        /// load path unchanged.
        /// </summary>
        LeaderSelectAnimator,
        GachaDetailSelectAnimator,
        GachaRecommendAnimator
    }

    /// コンポーネントから持ってくるAnimator
    private Animator ___animator;

    /// LoadされるAnimationが入っている
    private readonly Dictionary<LoadAnimationType, string> _loadAnimationPathByTypeKeys =
        new Dictionary<LoadAnimationType, string>()
        {
            { LoadAnimationType.LeaderSelectAnimator, DefsClient.LoadAnimationPaths.TUTORIAL_LEADER_SELECT_PATH },
            { LoadAnimationType.GachaDetailSelectAnimator, DefsClient.LoadAnimationPaths.GACHA_DETAIL_SELECT_PATH },
            { LoadAnimationType.GachaRecommendAnimator, DefsClient.LoadAnimationPaths.GACHA_RECOMMEND_IMAGE_PATH },
        };

    /// アニメーション再生中かどうか
	bool ___IsPlayAnimation = false;

    /// Loadされるアニメーションのpath
	string _loadAnimationPath = string.Empty;

    /// プロパティ名：左から来て左に移動
    readonly string ParameterNameIsLeft = "isLeft";

    /// プロパティ名：左から来て右に移動
    readonly string ParameterNameIsIn = "isIn";

    /// Animator名：左から出て行く
    readonly string StartNameMoveOutLeft = "MoveOutLeft";

    /// Animator名：右から出て行く
    readonly string StartNameMoveOutRight = "MoveOutRight";

	/*-----------------------------------------------------------------------------------*/
	#endregion
	
	#region public property
	/*-----------------------------------------------------------------------------------*/

    /// Animatorを持っているゲームオブジェクトかどうか
    public bool _isAnimator
    {
        get
        {
            // The field stays null until setAnimetion assigns it, even though RequireComponent
            // guarantees an Animator exists.
            return (___animator != null) ? true : false;
        }
    }

    /// アニメーションが再生中かどうか
	public bool _isPlayAnimation
    {
        get
        {
            // Without an Animator this returns the last cached value, which starts as false.
            if (_isAnimator)
			{
				//正規化時間が1を超えていなかったら再生中
				AnimatorStateInfo animatorStateInfo = ___animator.GetCurrentAnimatorStateInfo(0);
				// normalizedTime counts completed loops. A value of 0.4 means 40% through the
				// first pass, so the state counts as playing. A value of 1.0 or more counts as
				// finished.
				___IsPlayAnimation = (animatorStateInfo.normalizedTime < 1f) ? true : false;
			}
			
            return ___IsPlayAnimation;
        }
    }
	
	/*-----------------------------------------------------------------------------------*/
	#endregion
	
	#region public method

    /// <summary>
    /// LoadしてくるアニメーションのKeyを引数として結合する
    /// </summary>
    /// <param name="type">(key) LoadするアニメーションType</param>
    public void init(LoadAnimationType type)
    {
        // An unknown type keeps the previous path. This must run before setAnimetion, because
        // setAnimetion loads from _loadAnimationPath.
        if (_loadAnimationPathByTypeKeys.ContainsKey(type))
        {
            //Loadするクリップをセット
            _loadAnimationPath = _loadAnimationPathByTypeKeys[type];
        }
    }

    /// <summary>
    /// Animation設定処理
    /// </summary>
    /// <param name="isLeft">アニメーターのプロパティ名左から来て左に移動</param>
    /// <param name="isIn">アニメーターのプロパティ名左から来て右に移動</param>
    public void setAnimetion(bool isLeft, bool isIn)
    {
        //Animation付加処理
        //コンポーネントから持ってくる
        ___animator = gameObject.GetComponent<Animator>();

        //ランタイムコントローラーのload
        ___animator.runtimeAnimatorController =
            (RuntimeAnimatorController)Instantiate(Resources.Load(_loadAnimationPath));
        
        //プロパティセット
        ___animator.SetBool(ParameterNameIsLeft, isLeft);
        // Both parameters are set after the new controller is assigned, because assigning a
        // controller replaces the parameter set the values would otherwise be written to.
        ___animator.SetBool(ParameterNameIsIn, isIn);
    }

    /// <summary>
    /// Animatorで左に移動する（出て行く）
    /// </summary>
    public void moveLeft()
    {
        if (_isAnimator)
        {
            // A fade duration of 0 switches straight to the state and restarts its normalizedTime,
            // so _isPlayAnimation reads true again until the exit finishes.
            ___animator.CrossFade(StartNameMoveOutLeft, 0);
        }
    }

    /// <summary>
    /// Animatorで右に移動する（出て行く）
    /// </summary>
    public void moveRight()
    {
        if (_isAnimator)
        {
            // This is the same immediate switch, to the right-hand exit state.
            ___animator.CrossFade(StartNameMoveOutRight, 0);
        }
    }

    /// <summary>
    /// GameObjectの破棄
    /// </summary>
    public void destroyObj()
    {
        // Removes the whole GameObject, including its Animator.
        Destroy(gameObject);
    }
			
	/*-----------------------------------------------------------------------------------*/
	#endregion
}
