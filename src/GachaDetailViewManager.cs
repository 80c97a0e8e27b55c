/*
 * Shows one draw's detail page in one of two layouts chosen by its category, and keeps that
 * layout's alpha in step with the serialized _alpha value. create has to run first, since it sets
 * the category that both the layout choice and Update read.
 */
using UnityEngine;

public class GachaDetailViewManager : MonoBehaviour
{
    [SerializeField]
    private GachaPattern1View _gachaPattern1View;

    [SerializeField]
    private GachaPattern2View _gachaPattern2View;

    private Torrenia.Fc.Constants.Gacha.Category _category;
    [SerializeField]
    private float _alpha = 1f;

    private float _chkAlpha = 1f;

    /// <summary>
    /// Reading this copies _alpha into _chkAlpha, so each change is reported once and a second read
    /// returns false.
    /// </summary>
    private bool _isUpdateAlpha
    {
        get {
            bool r = ( _alpha != _chkAlpha );
            if( r ) _chkAlpha = _alpha;
            return r;
        }
    }

    private bool _isView1 { get {return _category == Torrenia.Fc.Constants.Gacha.Category.POINT;} }
    private bool _isView2 { get {return _category == Torrenia.Fc.Constants.Gacha.Category.WALLET || _category == Torrenia.Fc.Constants.Gacha.Category.TICKET;} }

    public void create(GachaDetailListDetailModel model, GachaDetailListCategoryUserPointModel usrePointModel , System.Collections.Generic.List<UnityEngine.Events.UnityAction<object>> actionList)
    {
        _category = model._gachaInfoModel._gachaCategory;

        // Both layouts are reset before one is filled, so a category other than POINT, WALLET or
        // TICKET leaves both reset and empty.
        _gachaPattern1View.viewInit();
        _gachaPattern2View.viewInit();

        if(_isView1){
            _gachaPattern1View.create(model, usrePointModel, actionList);
        } else if(_isView2){
            _gachaPattern2View.create(model, usrePointModel, actionList);
        } 
    }

    /// <summary>
    /// Both alpha fields start at 1, so nothing is pushed until _alpha moves away from its last
    /// pushed value.
    /// </summary>
    private void Update(){

        if(_isUpdateAlpha){
            if(_isView1){
                _gachaPattern1View.updateAlpha(_alpha);
            } else if(_isView2){
                _gachaPattern2View.updateAlpha(_alpha);
            } 
        }

    }

}
