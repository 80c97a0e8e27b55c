/*
 * Drives the circle facilities scene. openScene checks circle membership first and stops early if
 * the user was expelled; openAnimation then shows a popup that sends the user home instead of
 * sliding in. Otherwise openScene creates the model, fetches master data, user data and facility
 * data in that order, sets up the views and pushes the first view update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.Circle
{
public class CircleFacilities : MonoBehaviourBase 
{

	[SerializeField] private	SlideItem				_objSlideItem;					// 画面のオブジェクト

	[SerializeField] private CircleFacilityGroup				_circleFacilityGroup;			// サークル拠点のビュー

	[SerializeField] private ConfirmationExecutionPopup			_confirmationExecutionPopup;	// 解散されていた場合の確認ポップアップ

	[SerializeField] private CircleInvestmentPopUp				_circleInvestmentPopUp;		// 資金投入ポップアップ
	[SerializeField] private FacilityDetailPopUp				_facilityDetailPopUp;		// 詳細ポップアップ

	private				CircleFacilitiesModel							_model;							// モデル


	public override IEnumerator openScene() {
		SceneManager.Instance._ObjMainMenu.slideIn (false, true);
		_confirmationExecutionPopup.initialize ();
		// サークルに所属しているかの確認
		yield return CircleInformationCache.FetchCircleInformation ().ToYieldInstruction();
		// Returns before the model is created, so _model stays null on this path.
		if(CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion){
			yield break;
		}
			

		_model = new CircleFacilitiesModel ();

		_model.OnOpenCircleFacilityDetailPopupAsObservable ()
			.Subscribe (x => {
				// The popup's observable starts without being awaited inside the handler.
				_facilityDetailPopUp.openFacilityDetailPopUp (x).ToYieldInstruction ();
			})
			.AddTo (this);



		// The master data must be cached before the facility fetch, because that fetch loads asset
		// bundles only when the master cache exists.
		yield return CircleFacilityMasterInformationCache.FetchFacilityMasterInformation ().ToYieldInstruction ();

		yield return _model.FetchUserInfo ().ToYieldInstruction ();
		yield return _model.FetchMyFacilityInformation ().ToYieldInstruction ();

		// The group view subscribes here, which creates the model's update subject; upDateView
		// below does nothing if no subscriber exists yet.
		_circleFacilityGroup.initialize (_model);

		yield return StartCoroutine(_circleInvestmentPopUp.initialize (_model));
		_model.upDateView (); // 中央画面の情報
	}


	/// <summary>
	/// シーンを閉じる際の動き.
	/// </summary>
	/// <returns>The scene.</returns>
	/// <param name="nextScene">Next scene.</param>
	public override IEnumerator closeScene( SceneManager.Scenes nextScene ){
		// Waits for as long as the slide-out animation reports before sliding the main menu back
		// in.
		yield return new WaitForSeconds( _objSlideItem.animetionOutSide() );
		SceneManager.Instance._ObjMainMenu.slideIn (true, true);
	}



	/// <summary>
	/// メニュー以外のパーツを表示・非表示させる。
	/// </summary>
	public override IEnumerator openAnimation () {

		// 退会済だったら途中からメインメニューに帰る
		if(CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion){
			CircleInformationCache.ClearCache ();
			// Clears the cached circle data first, so the next visit fetches the membership state
			// again.
			ConfirmationExecutionPopupModel model = new ConfirmationExecutionPopupModel ("サークルが解散されたか\nサークルから除名されました\nホームに移動します", 
				SceneManager.Scenes.Home);
			_confirmationExecutionPopup.open (model);
		} else {
			_objSlideItem.animetionInSide ();
		}
		yield return true;
	}

}
}
