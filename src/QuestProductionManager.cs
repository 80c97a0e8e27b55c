/*
 * Runs the quest production panel. setProduction shows exactly one of four stage objects and
 * passes the type to the production Animator as an integer, and _isPlayAnimation reports whether
 * that animation is still running. onTouchSkip stops sounds and hides the animator and got-item
 * objects, which also keeps _isPlayAnimation false until the next setProduction. levelUp and
 * questClear show their objects and wait frame by frame until their Animator's current state
 * reaches its end.
 */
using UnityEngine;
using System.Collections;

public class QuestProductionManager : SingletonMonoBehaviour<QuestProductionManager> {
    
    /// <summary>
    /// 演出タイプ
    /// </summary>
    public enum ProductionType
    {
        /// <summary>
        /// setProduction sends these numbers as the Animator's productionType integer, so the
        /// Animator's conditions depend on them.
        /// </summary>
        PhysicalFitness = 1,
        ClassroomLearning = 2,
        Fly = 3,
        Full = 4,
    }
    [SerializeField]
    private GameObject _productionObj;

    [SerializeField]
    private GameObject _production1Obj;

    [SerializeField]
    private GameObject _production2Obj;

    [SerializeField]
    private GameObject _production3Obj;

    [SerializeField]
    private GameObject _productionFullObj;

    [SerializeField]
    private Animator _productionAnimator;

    readonly string ANIMATOR_SET_INTEGER_PRODUCTION_TYPE_NAME = "productionType";

    // 演出中に戻るボタンを制御するため　スキップされていない=> 演出している
    public bool _isPlayAnimation
    {
        get
        {
            // Layer 0 normalizedTime counts passes through the current state, so 0.4 gives true
            // (still playing) and 1.0 or more gives false; a skip forces false.
            return (_productionAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 || isSkip) ? false : true;
        }
    }


    [SerializeField]
    private GameObject _objGetItem;

    [SerializeField]
    private GameObject _objGetCard;

    [SerializeField]
    private GameObject _objGetMessage;

    [SerializeField]
    private UnityEngine.UI.Text _questmsg;

    [SerializeField]
    private GameObject frame;

    [SerializeField]
    private GameObject _clearObj;
    [SerializeField]
    private GameObject _levelUpObj;

    [SerializeField]
    private Animator _levelUpAnimator;

    [SerializeField]
    private Animator _clearAnimator;

    [SerializeField]
    private UnityEngine.UI.Text _levelupMessage;

    [SerializeField]
    private GameObject _productionFullImageObj;


    private bool isSkip;

    public void setProduction(ProductionType type)
    {
        // Clears a previous skip so that _isPlayAnimation follows the animator again.
        isSkip = false;
        
        var flg1 = (type == ProductionType.PhysicalFitness) ? true : false;

        var flg2 = (type == ProductionType.ClassroomLearning) ? true : false;
        var flg3 = (type == ProductionType.Fly) ? true : false;
        var flg4 = (type == ProductionType.Full) ? true : false;

        _production1Obj.SetActive(flg1);
        _production2Obj.SetActive(flg2);
        _production3Obj.SetActive(flg3);
        _productionFullObj.SetActive(flg4);
        _productionFullImageObj.SetActive(flg4);

        _productionObj.SetActive(true);

        // The frame is shown for the three stage types and hidden for Full.
        if (type != ProductionType.Full)
        {
            frame.SetActive(true);
        }
        else
        {
            frame.SetActive(false);
        }

        _productionAnimator.SetInteger(ANIMATOR_SET_INTEGER_PRODUCTION_TYPE_NAME, (int)type);

        Lg.d("------------[setProduction]");
    }

    public void endProduction()
    {
        activeProduction(false);
    }

    public void FullImageInActive()
    {
        _productionFullImageObj.SetActive(false);
    }

    private void activeProduction(bool isActive)
    {
        _productionObj.SetActive(isActive);
    }

    public void onTouchSkip()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.stopSE();
        SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
        isSkip = true;
        // Deactivates the GameObject that holds the production Animator, not only the production
        // panel.
        _productionAnimator.gameObject.SetActive(false);
        _objGetItem.SetActive(false);
        _objGetCard.SetActive(false);
        _objGetMessage.SetActive(false);

       

    }

    public void SetItemCard(Defs.QuestGetItemTypeEnum type, int id)
    {
        
        // Cards go to the card object, and every other type goes to the item object.
        if(type == Defs.QuestGetItemTypeEnum.C)
        {
            _objGetCard.GetComponent<ItemGetAnimationController>().Init(type, id);
        }else{
            _objGetItem.GetComponent<ItemGetAnimationController>().Init(type,id);
        }
    }

    public void SetMessage(string msg)
    {
        _questmsg.text = msg;
    }

    public void ActiveClearObj(bool flag)
    {
        _clearObj.SetActive(flag);
    }

    public void ActiveLevelUpObj(bool flag)
    {
        _levelUpObj.SetActive(flag);
    }

    /// <summary>
    /// Writes the level-up text; SetMessage above writes the quest message instead.
    /// </summary>
    public void setMessage(string msg)
    {
        _levelupMessage.text = msg;
    }

    /// <summary>
    /// LevelUp
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    public IEnumerator levelUp(string msg)
    {   
        ActiveLevelUpObj(true);
        setMessage(msg);
        // Waits one frame per loop until layer 0 of the level-up animator reaches normalizedTime
        // 1, then hides the object.
        while (isAnimator(_levelUpAnimator))
        {
            yield return null;
        }

        ActiveLevelUpObj(false);
    }


    /// <summary>
    /// Unlike levelUp, this leaves the clear object active after the wait ends.
    /// </summary>
    public IEnumerator questClear()
    {
        ActiveClearObj(true);
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_033);
        while (isAnimator(getClearAnimator()))
        {
            yield return null;
        }
    }


    /// <summary>
    /// True while layer 0's current state is below normalizedTime 1; a looping state turns false
    /// after its first pass.
    /// </summary>
    bool isAnimator(Animator animator)
    {
        
            return (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                ? false : true;
    }


    public Animator getClearAnimator()
    {
        return _clearAnimator;
    }

}
