/*
 * Sorts a list of card thumbnail objects by a chosen status and runs the sort popup. The sort type
 * is loaded lazily from encrypted player prefs under a key built from the current scene, and
 * closeSort writes it back only when it has changed. sort(type) orders _objList with a comparer
 * that reads each object's CreateThumbnailNode status and reorders the objects in the hierarchy.
 * It then rebuilds the grids in _objNodeList and refreshes the label and every button in
 * _buttonList. Assigning _ObjList or flipping the direction re-sorts at once.
 */
using Extensions;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// カードソートクラス
/// </summary>
[RequireComponent(typeof(Animator))]
public class CardSort : MonoBehaviour
{
    /// <summary>
    /// ポップアップカメラ
    /// </summary>
    [SerializeField]
    private Camera _popupCamera;


    /// <summary>
    /// ボタンリスト
    /// </summary>
    [SerializeField]
    private List<CardSortButton> _buttonList;

    
    /// <summary>
    /// 昇順テキスト
    /// </summary>
    [SerializeField]
    private Text _ascendingOrderText;
    

    /// <summary>
    /// ソート情報を変えるテキスト
    /// </summary>
    [SerializeField]
    private Text _sortButtonText;


    /// <summary>
    /// アニメーター
    /// </summary>
    private Animator _animator;

    
    /// <summary>
    /// ソートしているかの判定
    /// </summary>
    private bool _isSort;

    
    /// <summary>
    /// 昇順に並んでいるかの判定
    /// </summary>
    private bool _isAscendingOrder;


    /// <summary>
    /// プレイヤープレフスから取得した値
    /// </summary>
    private int _PlayerPrefsValue = -1;


    /// <summary>
    /// ソートタイプ
    /// </summary>
    private ThumbnailSortType _NowSortType = ThumbnailSortType.None;

    
    /// <summary>
    /// 初期化
    /// </summary>
	void Start ()
    {
        // The animator is fetched before sort() because isPlayAnimation and openSort need it. The
        // ascending flag starts false, so the label first shows the descending text.
        _animator = GetComponent<Animator>();
        changeAscendingOrderText();
        changeSortButtonText();
        sort();
	}


    /// <summary>
    /// セーブキー取得
    /// </summary>
    private string _playerPrefsKey
    {
        get
        {
            // The key joins the sort key name with the current scene, so each scene keeps its own
            // saved sort type.
            return (Defs.PLAYER_PREFS_KEY.CARD_SORT_KEY.ToString() + SceneManager.Instance._currentScene);    
        }
    }


    /// <summary>
    /// セーブ処理から取得する
    /// </summary>
    private int _playerPrefsValue
    {
        get
        {
            // Reads storage on every access and caches the result in _PlayerPrefsValue. An empty
            // string counts as 0, and a non-numeric stored string makes int.Parse throw.
            string prefsStr = EncryptPlayerPrefs.getString(_playerPrefsKey);
            _PlayerPrefsValue = (prefsStr == string.Empty) ? 0 : int.Parse(prefsStr);
            return _PlayerPrefsValue;
        }
    }


    /// <summary>
    /// 現在のソートタイプ
    /// </summary>
    public ThumbnailSortType _nowSortType
    {
        get
        {
            // None means the type has not been loaded yet. The saved value is used only if it is
            // positive and a defined ThumbnailSortType, so a stored 0 or an empty entry gives
            // CardId.
            if (_NowSortType == ThumbnailSortType.None)
            {
                _NowSortType = (0 < _playerPrefsValue && System.Enum.IsDefined(typeof(ThumbnailSortType), _playerPrefsValue)) ? (ThumbnailSortType)_playerPrefsValue : ThumbnailSortType.CardId;
            }

            return _NowSortType;
        }
        private set { _NowSortType = value; }
    }


    /// <summary>
    /// オブジェクトリストのセッター
    /// </summary>
    public List<GameObject> _ObjList
    {
        get { return _objList; }
        set
        {
            // Replacing the list re-sorts it at once with the current type; _ObjNodeList has no
            // such step.
            _objList = value;
            sort();
        }
    }


    /// <summary>
    /// オブジェクトリストのセッター
    /// </summary>
    public List<GameObject> _ObjNodeList
    {
        get { return _objNodeList; }
        set { _objNodeList = value; }
    }


    /// <summary>
    /// オブジェクトリスト
    /// </summary>
    private List<GameObject> _objList = new List<GameObject>();


    /// <summary>
    /// オブジェクトノードリスト
    /// </summary>
    private List<GameObject> _objNodeList = new List<GameObject>();


    /// <summary>
    /// オブジェクトの削除
    /// </summary>
    public void removeObject(GameObject obj)
    {
        // Only drops the object from the sort list; the object is not destroyed and the remaining
        // order is not recomputed.
        _objList.Remove(obj);
    }


    /// <summary>
    /// 昇順で並べるかの判定
    /// </summary>
    public bool _IsAscendingOrder
    {
        get { return _isAscendingOrder; }
        set { _isAscendingOrder = value; }
    }


    /// <summary>
    /// ソートを開く
    /// </summary>
    public void openSort()
    {
        // Ignored while the layer 0 state is still playing, so open and close cannot cut each
        // other off.
        if ( isPlayAnimation() == false )
        {
            _popupCamera.gameObject.SetActive(true);

            _animator.CrossFade("OpenAnimation", 0.0f);
        }
    }

    /// <summary>
    /// ソートを閉じる
    /// </summary>
    public void closeSort()
    {
        if ( isPlayAnimation() == false )
        {
            _animator.CrossFade("CloseAnimation", 0.0f);

            // Saves only when the current type differs from the stored one, which is read from
            // storage again here. The direction flag is not saved.
            int type = (int)_nowSortType;
            if ( type != _playerPrefsValue )
            {
                EncryptPlayerPrefs.setString(_playerPrefsKey, type + "");
            }
        }
    }


    /// <summary>
    /// 昇順か降順を入れ替える
    /// </summary>
    public void changeAscendingOrder()
    {
        // The flag is flipped before sorting because the comparer reads _isAscendingOrder
        // directly.
        _IsAscendingOrder = !_IsAscendingOrder;
        sort(_nowSortType);
        changeAscendingOrderText();
    }
    
    
    /// <summary>
    /// 昇順、降順のテキスト変更
    /// </summary>
    private void changeAscendingOrderText()
    {
        if (_IsAscendingOrder)
        {
            _ascendingOrderText.text = "昇順";
        }
        else
        {
            _ascendingOrderText.text = "降順";
        }
    }


    /// <summary>
    /// ソートを変えるボタンのテキストを変える
    /// </summary>
    private void changeSortButtonText()
    {
        _sortButtonText.text = CreateThumbnailNodeController.getStatusText(_nowSortType);
    }


    /// <summary>
    /// ソートする
    /// </summary>
    public void sort()
    {
        sort(_nowSortType);
    }


    /// <summary>
    /// ソートする
    /// </summary>
    public void sort(ThumbnailSortType type)
    {
        // _isSort blocks a nested sort started during the sorting pass. The layout refresh and
        // button update below still run in either case.
        if ( _isSort == false )
        {
            _isSort = true;
            _nowSortType = type;
            _objList.Sort((obj1, obj2) => sort(type, obj1, obj2));

            foreach ( var obj in _objList )
            {
                // Each object is moved to sibling index Count-1 in sorted order. When the objects
                // share one parent that holds only them, the hierarchy ends up in list order.
                obj.GetComponent<RectTransform>().SetSiblingIndex(_objList.Count - 1);
                obj.GetComponent<CreateThumbnailNode>().changeStatusText(type);
            }

            _isSort = false;
        }

        foreach ( var obj in _objNodeList )
        {
            // Disabling and re-enabling each GridLayoutGroup makes Unity rebuild its layout, so
            // the new sibling order shows.
            obj.GetComponent<GridLayoutGroup>().enabled = false;
            obj.GetComponent<GridLayoutGroup>().enabled = true;
        }

        changeSortButtonText();
        foreach ( var obj in _buttonList )
        {
            obj.changeSortButtonImage(_nowSortType);
        }
    }


    /// <summary>
    /// ソートのロジック
    /// </summary>
    /// <param name="type"></param>
    /// <param name="obj1"></param>
    /// <param name="obj2"></param>
    /// <returns></returns>
    private int sort(ThumbnailSortType type, GameObject obj1, GameObject obj2)
    {
        CreateThumbnailNode node1, node2;
        // For descending order the two nodes are swapped, so a larger status comes first. For
        // example, with status 5 on obj1 and 3 on obj2, 3 - 5 = -2 puts obj1 ahead.
        if (_isAscendingOrder)
        {
            node1 = obj1.GetComponent<CreateThumbnailNode>();
            node2 = obj2.GetComponent<CreateThumbnailNode>();
        }
        else
        {
            node1 = obj2.GetComponent<CreateThumbnailNode>();
            node2 = obj1.GetComponent<CreateThumbnailNode>();
        }
        int status1 = node1.getStatus(type);
        int status2 = node2.getStatus(type);

        if (status1 != status2)
        {
            return status1 - status2;
        }

        // Ties fall back to CardId taken in obj1, obj2 order, so equal statuses are ordered by
        // ascending card id in either direction.
        node1 = obj1.GetComponent<CreateThumbnailNode>();
        node2 = obj2.GetComponent<CreateThumbnailNode>();
        return node1.getStatus(ThumbnailSortType.CardId) - node2.getStatus(ThumbnailSortType.CardId);
    }


    /// <summary>
    /// アニメーションの再生判定
    /// </summary>
    /// <returns></returns>
    public bool isPlayAnimation()
    {
        // normalizedTime below 1 on layer 0 means the current state has not finished one full
        // play.
        return (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);
    }
}
