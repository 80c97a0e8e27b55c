/*
 * Horizontal carousel of gacha detail pages built on MoveLaterallyManager. init stores the models,
 * balances and click handlers, links drag gestures to left and right moves, and gives create to
 * the base class as the page factory. Whenever a page is needed, create instantiates the detail
 * prefab under _objParent and fills it from the model at the base class's _selectIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GachaDetailSelectViewManager : MoveLaterallyManager
{
	[SerializeField] private RectTransform _objParent;

	private ControlDrag _controlDrag;

	private readonly string _prefabPath = DefsClient.PrefabPaths.GACHA_DETAIL_VIEW_MANAGER_PATH;
	private readonly MoveLaterallyAnimator.LoadAnimationType _loadAnimationType = MoveLaterallyAnimator.LoadAnimationType.GachaDetailSelectAnimator;

	private List<GachaDetailListDetailModel> _modelList = new List<GachaDetailListDetailModel>();
	private GachaDetailListCategoryUserPointModel _gachaDetailListCategoryUsrePointModel = new GachaDetailListCategoryUserPointModel ();
	private List<UnityAction<object>> _actionList = new List<UnityAction<object>> ();

	private List<GameObject> _gameObjList = new List<GameObject> ();

    /// <summary>
    /// startIndex picks the first page shown, and moves play no sound. This must run before any
    /// move, since create reads the stored lists.
    /// </summary>
    public void init(List<GachaDetailListDetailModel> modelList, GachaDetailListCategoryUserPointModel gachaDetailListCategoryUsrePointModel, List<UnityAction<object>> actionList, int startIndex) {
		_modelList = modelList;
		_gachaDetailListCategoryUsrePointModel = gachaDetailListCategoryUsrePointModel;
		_actionList = actionList;
		_controlDrag = this.gameObject.GetComponent<ControlDrag> ();
		_controlDrag.setDelegate (onClickMoveLeft, onClickMoveRight);
		this.init(_modelList, create, _loadAnimationType, startIndex, DefsSound.SE.None);
	}


	private void create() {
		GameObject obj = Instantiate(Resources.Load(_prefabPath), Vector3.zero, Quaternion.identity) as GameObject;
		obj.GetComponent<RectTransform>().SetParent(_objParent, false);
		obj.GetComponent<GachaDetailViewManager> ().create (_modelList [_selectIndex], _gachaDetailListCategoryUsrePointModel, _actionList);
		setObject (obj);
	}

	public override void onClickMoveLeft() {
		slideMoveLeft (create);
	}

	public override void onClickMoveRight() {
		slideMoveRight (create);
	}

	protected override void slideMoveLeft (MoveLaterallyBaseManager.Delegate createGameObj)
	{
		base.slideMoveLeft (createGameObj);
	}

	protected override void slideMoveRight (MoveLaterallyBaseManager.Delegate createGameObj)
	{
		base.slideMoveRight (createGameObj);
	}
}
