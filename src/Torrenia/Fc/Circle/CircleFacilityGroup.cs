/*
 * Passes the model to three facility views and subscribes to the model's view updates. Each update
 * hands the group's first three facilities to the three views in order.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.Circle
{
public class CircleFacilityGroup : MonoBehaviour
{
	// 中心をクリックしたらの投入予定ポップアップとなるもの
	[SerializeField] private		List<CircleFacilityInvestmentSimpleView>			_viewList;

	// 中心となるモデルの参照
	private		CircleFacilitiesModel											_rootModel;


	// ******** サーバから取得した情報  *******  // 
	private		CircleFacilityGroupUserInformation								_groupInfo;

	// 初期化
	public void initialize(CircleFacilitiesModel model){

		_rootModel = model;

		// オブザーバ登録をする
		_rootModel.OnUpdateViewAsObservable ()
			.Subscribe (updateView)
			.AddTo (this);

		// 施設のゲームオブジェクトの初期化
		for (int i = 0; i < 3; i++) {
			_viewList [i].initialize (_rootModel);
		}
	}

	// 施設のゲームオブジェクトの表示の更新
	private void updateView(CircleFacilityGroupUserInformation info){
		_groupInfo = info;
		for (int i = 0; i < 3; i++) {
			// The group needs at least three facilities and the view list at least three entries,
			// or indexing fails.
			_viewList [i].updateView (_groupInfo._FacilityUserInformations [i]);
		}
	}
}
}
