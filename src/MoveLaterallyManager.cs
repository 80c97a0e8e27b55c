/*
 * Implements a left/right carousel that shows one list item in the centre. init records the last
 * valid index and the start index, calls the subclass delegate to build the first object, and
 * animates it in from the left. A slide plays the click sound, sends the current object out, moves
 * the index with wrap-around, has the delegate build the object for the new index, and animates it
 * in from the opposite side. The delegate must hand its new object to setObject, because
 * createAnimation reads _prefabObj. A slide is ignored while the current animation still runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Torrenia;

/// <summary>
/// 横スライド画像リスト（ベースクラス）
/// 左右から取り出してセンターで表示する共通動作を実装
/// </summary>
public abstract class MoveLaterallyBaseManager : MonoBehaviour {
	
	#region abstract method
	/*-----------------------------------------------------------------------------------*/
	
	protected delegate void Delegate ();
	
	/*-----------------------------------------------------------------------------------*/

    protected abstract void slideMoveLeft(Delegate delegateCreateGameObj);

    /// <summary>
    /// Both slide methods take the subclass's object-building step as a delegate, so the shared
    /// sequence can run it at the right point.
    /// </summary>
    protected abstract void slideMoveRight(Delegate delegateCreateGameObj);

    #endregion
}

/// <summary>
/// サブクラス化を考慮した横スライドリストの抽象クラス
/// </summary>
public abstract class MoveLaterallyManager : MoveLaterallyBaseManager {

    #region private property
    /*-----------------------------------------------------------------------------------*/

    /// 移動前のPrefabObj
    private GameObject _prefabObjBefore;

    /// 現在のPrefabObj
    private GameObject _prefabObj;

    /// Animatorの情報
    protected MoveLaterallyAnimator _animator;

    /// LoadするAnimation系のTypeセット
    private MoveLaterallyAnimator.LoadAnimationType _loadAnimationtype;

    /// Indexを格納する
    private int _SelectIndex = 0;

    /// 処理チェック用のINDEX
    private int _chkSelectIndex;

    /// SE
    private DefsSound.SE _se;

    /*-----------------------------------------------------------------------------------*/
    #endregion

    #region abstract method
    /*-----------------------------------------------------------------------------------*/

    /// <summary>
    /// 左への移動入力
    /// </summary>
    public abstract void onClickMoveLeft();

    /// <summary>
    /// 右への移動入力
    /// </summary>
    public abstract void onClickMoveRight();

    /*-----------------------------------------------------------------------------------*/
    #endregion

    #region public property
    /*-----------------------------------------------------------------------------------*/

    /// <summary>
    /// SelectingIndex
    /// </summary>
    public int _selectIndex
    {
        get { return _SelectIndex; }

        set
        {
            // With 3 items the last index is 2, so setting -1 gives 2 and setting 3 gives 0. With
            // an empty list the last index is -1, and every value ends as 0.
            if (value < 0)
            {
                _SelectIndex = _listMaxIndex;
            }
            else if (_listMaxIndex < value)
            {
                _SelectIndex = 0;
            }
            else
            {
                _SelectIndex = value;
            }
        }
    }

    /// <summary>
    /// リストの最大値
    /// </summary>
    public int _listMaxIndex { get; private set; }

    /// <summary>
    /// SelectingIndexの変更チェック
    /// </summary>
    private bool _isChangeSelectIndex
    {
        get
        {
            // Reading this updates the snapshot, so a second read with no index change in between
            // returns false.
            bool chk = (_chkSelectIndex == _selectIndex) ? false : true;
            _chkSelectIndex = _selectIndex;
            return chk;
        }
    }

    /*-----------------------------------------------------------------------------------*/
    #endregion
    
    #region public method
    /*-----------------------------------------------------------------------------------*/

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <typeparam name="T">リストの型</typeparam>
    /// <param name="list">リスト</param>
    /// <param name="delegateCreateGameObj">
    /// デリゲート
    /// 左右に出て行くオブジェクトの生成処理を代入
    /// </param>
    /// <param name="loadAnimationtype">Loadするアニメーションのタイプ</param>
    /// <param name="startIndex">Indexの初期値を指定</param>
    /// <param name="se">再生するSEがあればセット</param>
    protected void init<T>(List<T> list, Delegate delegateCreateGameObj, MoveLaterallyAnimator.LoadAnimationType loadAnimationtype, int startIndex, DefsSound.SE se = DefsSound.SE.None)
    {
        //Indexなので-1
        _listMaxIndex = list.Count - 1;
        
        //アニメーションのタイプをセット
        _loadAnimationtype = loadAnimationtype;
        // Goes through the wrapping setter, so an out-of-range start index wraps. _chkSelectIndex
        // is not set here, so the first change check compares against 0.
        _selectIndex = startIndex;
        _se = se;

        //生成処理を実行
        delegateCreateGameObj();

        //操作オブジェクトを作る
        firstCreate();
    }

    /*-----------------------------------------------------------------------------------*/
    #endregion
    
    #region protected,public method
    /*-----------------------------------------------------------------------------------*/

    /// <summary>
    /// Animationセット
    /// </summary>
    /// <param name="isLeft">左から来る</param>
    /// <param name="isIn">中央に来る</param>
    private void createAnimation(bool isLeft, bool isIn)
    {
        // _animator always points at the newest object, so later move-out calls act on the object
        // now in the centre.
        _animator = _prefabObj.GetComponent<MoveLaterallyAnimator>();
        if (_animator != null)
        {
            _animator.init(_loadAnimationtype);
            _animator.setAnimetion(isLeft, isIn);
        }
    }

    /// <summary>
    /// 移動で使われたオブジェクトを破棄する
    /// </summary>
    protected void destroyPrefab()
    {
        // Removes the object that slid out and the current one.
        Destroy(_prefabObjBefore);
        Destroy(_prefabObj);
    }

    /// <summary>
    /// 一番初めにするフェーズ
    /// </summary>
    private void firstCreate()
    {
        // The first object always enters from the left.
        leftCreate();
    }

    /// <summary>
    /// 左側からオブジェクトを作成
    /// </summary>
    private void leftCreate()
    {
        createAnimation(true, true);
    }

    /// <summary>
    /// 右側からオブジェクトを作成
    /// </summary>
    private void rightCreate()
    {
        createAnimation(false, true);
    }

    /// <summary>
    /// Indexをインクリメント(+1)する
    /// </summary>
    private void nextIndexByIncrement()
    {
        nextIndex(true);
    }

    /// <summary>
    /// Indexをデクリメント(-1)する
    /// </summary>
    private void nextIndexByDecrement()
    {
        nextIndex(false);
    }

    /// <summary>
    /// Indexをインクリメント/デクリメントする
    /// </summary>
    /// <param name="isIncrement">Indexをインクリメント</param>
    private void nextIndex(bool isIncrement)
    {
        // The setter wraps the result: with a last index of 2, index 2 + 1 becomes 0, and index 0
        // - 1 becomes 2.
        _selectIndex = (isIncrement) ? _selectIndex + 1 : _selectIndex - 1;
    }

    /// <summary>
    /// モデルを左に出す（移動もする）
    /// </summary>
    protected void moveOutLeft()
    {
        // Leaving to the left advances to the next item, and leaving to the right goes back one.
        _animator.moveLeft();
        nextIndexByIncrement();
    }

    /// <summary>
    /// モデルを右に出す（移動もする）
    /// </summary>
    protected void moveOutRight()
    {
        _animator.moveRight();
        nextIndexByDecrement();
    }

    /// <summary>
    /// 指数の移動フェーズ
    /// </summary>
    protected bool moveIndexLeft()
    {
        // The index moves only once the current animation has finished. The return value says
        // whether it differs from the last check.
        if (! _animator._isPlayAnimation)
        {
            nextIndexByIncrement();
        }

        return _isChangeSelectIndex;
    }

    /// <summary>
    /// 指数の移動フェーズ
    /// </summary>
    protected bool moveIndexRight()
    {
        if (! _animator._isPlayAnimation)
        {
            nextIndexByDecrement();
        }

        return _isChangeSelectIndex;
    }

    /// <summary>
    /// 左にスライドしてもとい場所に戻る
    /// </summary>
    /// <param name="delegateCreateGameObj">生成処理の実装を追加</param>
    protected override void slideMoveLeft(Delegate delegateCreateGameObj)
    {
        // This guard keeps a second click from starting a slide while the current object is still
        // animating.
        if (!_animator._isPlayAnimation)
        {
            playSEonClickMove();
            // The order matters. The index must advance before the delegate builds the object for
            // it, and the old object must get its exit state before rightCreate points _animator
            // at the new one.
            moveOutLeft(); //左に移動しながら消える
            delegateCreateGameObj(); //右に新しく作る
            rightCreate();
        }
    }

    /// <summary>
    /// 右にスライドしてもとい場所に戻る
    /// </summary>
    /// <param name="delegateCreateGameObj">生成処理の実装を追加</param>
    protected override void slideMoveRight(Delegate delegateCreateGameObj)
    {
        if (!_animator._isPlayAnimation)
        {
            playSEonClickMove();
            // Mirrors the left slide: the old object exits to the right, the index steps back, and
            // the new object comes in from the left.
            moveOutRight(); //右に移動しながら消える
            delegateCreateGameObj(); //左に新しく作る
            leftCreate();
        }
    }

    /// <summary>
    /// オブジェクトをセットしてPrefabの前回保存分として保持しておく
    /// </summary>
    /// <param name="obj">オブジェクト</param>
    protected void setObject(GameObject obj)
    {
        // Only one earlier object is kept. It is the one that just slid out, and destroyPrefab can
        // still reach it.
        _prefabObjBefore = _prefabObj;
        _prefabObj = obj;
    }

    private void playSEonClickMove()
    {
        if (_se == DefsSound.SE.None)
        {
            // When no sound was given, the button tap sound replaces None the first time and then
            // stays in _se.
            _se = DefsSound._buttonTapSe;
        }
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(_se);
    }

    /*-----------------------------------------------------------------------------------*/
    #endregion
}
