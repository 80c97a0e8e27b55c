/*
 * Carousel of recommended card images. init stores the cards, links drag gestures, builds one page
 * indicator per card and starts the base carousel at index 0. create instantiates an image prefab
 * for the card at _selectIndex, and each slide recolours the indicator for the new index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GachaRecommendSelectViewManager :  MoveLaterallyManager
{
	[SerializeField] private RectTransform _objParent;
	[SerializeField] private EntryPointCreate _EntryPointList;
	private ControlDrag _controlDrag;
		
	/// <summary>
	/// Vertical offset of each new image; with SetParent(..., false) it ends up as the local
	/// position (0, _positionY) under _objParent.
	/// </summary>
	public float _positionY;

	private readonly string _prefabPath = DefsClient.PrefabPaths.GACHA_RECOMMEND_IMAGE_PATH;
	private readonly MoveLaterallyAnimator.LoadAnimationType _loadAnimationType = MoveLaterallyAnimator.LoadAnimationType.GachaRecommendAnimator;

	private List<GachaRecommendCardDetailModel> _modelList = new List<GachaRecommendCardDetailModel>();
	private List<GameObject> _gameObjList = new List<GameObject>();

	public void init(List<GachaRecommendCardDetailModel> modelList) {
        _modelList = modelList;
		_controlDrag = this.gameObject.GetComponent<ControlDrag> ();
		_controlDrag.setDelegate (onClickMoveLeft, onClickMoveRight);
		_EntryPointList.Create (_modelList.Count);
		_EntryPointList.changeColor (_selectIndex);
		this.init(_modelList, create, _loadAnimationType, 0, DefsSound.SE.None);
	}

	private void create() {
		var obj = Instantiate(Resources.Load(_prefabPath), new Vector3 (0,_positionY), Quaternion.identity) as GameObject;
		obj.GetComponent<RectTransform>().SetParent(_objParent, false);
		obj.GetComponent<GachaRecommendView> ().create (_modelList [_selectIndex]);
		setObject (obj);
	}

	/// <summary>
	/// Public so GachaDetail can remove the shown image when the carousel closes.
	/// </summary>
	public void destroyPrefab() {
		base.destroyPrefab();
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
		_EntryPointList.changeColor (_selectIndex);
	}

	protected override void slideMoveRight (MoveLaterallyBaseManager.Delegate createGameObj)
	{
		base.slideMoveRight (createGameObj);
		_EntryPointList.changeColor (_selectIndex);
	}
}
