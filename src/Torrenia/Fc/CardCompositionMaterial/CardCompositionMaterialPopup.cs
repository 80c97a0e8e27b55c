/*
 * Drives the composition confirmation popup. setModel writes the confirmation and caution texts
 * for the model's process type and card type, then builds one thumbnail slot per parent transform,
 * so it must run before startOpenAnimation fills those slots. Opening turns on the popup camera
 * and the touch blocker and plays the open state. Closing runs a coroutine that plays the close
 * state, waits for it to finish, then optionally turns the camera off and releases the touch
 * blocker. The OK button stops accepting input after its first click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UniRx;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardCompositionMaterial
{
			/// <summary>
			/// カード合成主体ポップアップ
			/// </summary>
			public class CardCompositionMaterialPopup : MonoBehaviour
			{
						#region SerializeField

						[SerializeField]
						private Image _objTouchProtection = null;
						[SerializeField]
						private Text _confirmationText = null;
						[SerializeField]
						private Text _cautionText = null;
						[SerializeField]
						private Text _cautionFixationText = null;
						[SerializeField]
						private ButtonEx _okButton = null;
						[SerializeField]
						private ButtonEx _closeButton = null;
						[SerializeField]
						private Camera _popupCamera = null;
						[SerializeField]
						private Animator _animator = null;
						[SerializeField]
						private GameObject _thumbnailPrefab = null;
						[SerializeField]
						private List<RectTransform> _parentList = null;

						#endregion // SerializeField

						#region property

						public ButtonEx _OkButton {
									get { return _okButton; }
						}

						public ButtonEx _CloseButton {
									get { return _closeButton; }
						}

						#endregion // property

						private CardCompositionMaterialModel _model;

						private List<Test.Thumbnail.Thumbnail> _thumbnailViewList = new List<Test.Thumbnail.Thumbnail> ();

						public void setModel (CardCompositionMaterialModel model)
						{
									_model = model;
									// Card gets the player label; any other card type gets the
									// equipment label.
									var cardTypeStr = _model._CardType == Defs.CardType.Card ? "選手" : "グラシュ";
									if (_model._CompoProcessType == Defs.CompoProcessType.PowerUp) {
												// パワーアップ
												if (_model._CardType == Defs.CardType.Card) {
															// The card and equipment wordings differ only in the
															// verb for the material disappearing.
															_confirmationText.text = "この" + cardTypeStr + "で強化しますか？\n" +
																"<color=red>※強化に使用する" + cardTypeStr + "はいなくなります。</color>";
												} else {
															_confirmationText.text = "この" + cardTypeStr + "で強化しますか？\n" +
																"<color=red>※強化に使用する" + cardTypeStr + "はなくなります。</color>";
												}
												_cautionFixationText.text = _model._CardType == Defs.CardType.Card ? "<color=red>※グラシュを装備した選手を合成素材にした場合、グラシュは自動的に外れます。</color>" : "<color=red>※使用中のグラシュを合成素材にした場合、グラシュは自動的に選手から外れます。</color>";
												// Power-up shows no variable caution; its equipment
												// warning lives in the fixed caution text instead.
												_cautionText.enabled = false;
												_cautionText.text = string.Empty;
									} else if (_model._CompoProcessType == Defs.CompoProcessType.LimitBreakItem) {
												// 限界突破アイテム
												// 選手、グラシュを問わず使用している場合は固定の文章を表示
												_confirmationText.text = "この" + cardTypeStr + "を限界突破しますか？\n" +
													"<color=red>※限界突破に使用するアイテムはなくなります。</color>";
												// The limit-break item path hides the variable
												// caution and leaves the fixed caution text as it
												// was.
												_cautionText.enabled = false;
												_cautionText.text = string.Empty;
									} else {
												// 限界突破
												string deleteCaustionText = _model._CardType == Defs.CardType.Card ? "はいなくなります。" : "はなくなります。";
												_confirmationText.text = "この" + cardTypeStr + "で限界突破しますか？\n" +
													"<color=red>※限界突破に使用する" + cardTypeStr + deleteCaustionText + "</color>\n";
												// Every type that is neither power-up nor
												// limit-break item falls here and shows the caution
												// that limit-break progress is not carried over,
												// plus the unequip note.
												_cautionText.enabled = true;
												string attention = _model._CardType == Defs.CardType.Card ? "<color=red>※素材となる選手がグラシュを装備している場合、\n　グラシュは自動的に装備から外れます。</color>" : "<color=red>※素材となるグラシュが装備されている場合、\n　グラシュは自動的に装備から外れます。</color>";
												_cautionText.text = "<color=red>※素材となる" + cardTypeStr + "が限界突破されていても、限界突破の情報は</color>\n" +
													"　<color=red>引き継がれません。</color>\n" + attention;
									}

									createThumbnailList ();
						}

						public void SetOkButtonAction (UnityAction action)
						{
									UnityAction buttonAction = action;
									// Each call adds another subscription, and AddTo disposes it
									// with this component. The action runs first, then the button
									// is disabled so repeated clicks cannot submit twice; nothing
									// here enables it again.
									_okButton.OnClickAsObservable ().Subscribe (_ => {
												buttonAction ();
												_okButton.interactable = false;
									} ).AddTo (this);
						}

						private void createThumbnailList ()
						{
									for (int i = 0; _parentList.Count > i; i++) {
												// Slot i in _thumbnailViewList matches
												// _parentList[i]; parenting with worldPositionStays
												// false makes the prefab take its parent's layout.
												GameObject obj = Instantiate (_thumbnailPrefab);
												obj.GetComponent<RectTransform> ().SetParent (_parentList [i].transform, false);
												Test.Thumbnail.Thumbnail component = obj.GetComponent<Test.Thumbnail.Thumbnail> ();
												_thumbnailViewList.Add (component);
									}
						}

						public void startOpenAnimation (ThumbnailBaseInfo[] infoList)
						{
									for (int i = 0; _thumbnailViewList.Count > i; i++) {
												// Shows slots that have data and hides the rest, for
												// example 6 slots and 4 infos leave slots 0 to 3
												// visible and 4 and 5 hidden.
												if (infoList.Length > i && _thumbnailViewList [i].gameObject.activeSelf == false) {
															_thumbnailViewList [i].gameObject.SetActive (true);
												} else if (infoList.Length <= i) {
															_thumbnailViewList [i].gameObject.SetActive (false);
												}
									}
									// Indexes slots by info position, so infoList must not be
									// longer than the slot list.
									for(int i = 0; infoList.Length > i; i++) {
												if (infoList [i]._Type == ItemType.Card)
															_thumbnailViewList [i].OtherExpansionController.UpdateContentsCard (infoList [i]._Card);
												else
															_thumbnailViewList [i].OtherExpansionController.UpdateContentsEquipment (infoList [i]._Equipment);

												_thumbnailViewList [i].UpdateContents (infoList [i], false);
												_thumbnailViewList [i].OtherExpansionController.HideSelection ();
												_thumbnailViewList [i].OtherExpansionController.HideStatus ();
									}
									// Opening starts only after every slot holds its new contents.
									openAnimation ();
						}

						private void openAnimation ()
						{
									var animatorState = _animator.GetCurrentAnimatorStateInfo (0);
									cameraActiveOn ();
									_objTouchProtection.enabled = true;
									SingletonMonoBehaviour<SoundManager>.Instance.playSE (DefsSound.SE.se_021);
									// Cross-fades with zero duration only from the closed or
									// default state, so a popup that is already open does not
									// restart; the sound, camera and touch blocker still run each
									// call.
									if (animatorState.IsName ("AnimationClose") || animatorState.IsName ("Default")) {
												_animator.CrossFade ("AnimationOpen", 0);
									}
						}

						public void startCloseAnimation (bool isCameraActive)
						{
									StartCoroutine (closeAnimation (isCameraActive));
						}

						private IEnumerator closeAnimation (bool isCameraActive)
						{
									var animatorState = _animator.GetCurrentAnimatorStateInfo (0);

									// Plays the close state only if the open state is current; the
									// wait below runs either way.
									if (animatorState.IsName ("AnimationOpen")) {
												_animator.CrossFade ("AnimationClose", 0);
									}
									yield return StartCoroutine (waitAnimation ());
									// Passing true leaves the popup camera on after closing.
									if (!isCameraActive) {
												cameraActiveOff ();
									}
									// Input is released only after the animation has finished.
									_objTouchProtection.enabled = false;
						}

						private void cameraActiveOn ()
						{
									if (_popupCamera != null) {
												_popupCamera.gameObject.SetActive (true);
									} else {
												// A missing camera is only logged, so opening still
												// goes on without it.
												Lg.d ("カメラがセットされていません。");
									}
						}

						private void cameraActiveOff ()
						{
									if (_popupCamera != null) {
												_popupCamera.gameObject.SetActive (false);
									} else {
												Lg.d ("カメラがセットされていません。");
									}
						}

						private IEnumerator waitAnimation ()
						{
									// Yields before the first check so the state set by CrossFade
									// is the one whose progress is read.
									do {
												yield return null;
									} while (isPlayAnimation ());
						}

						private bool isPlayAnimation ()
						{
									// Counts the state as playing until its normalized time
									// reaches 1, which is one full pass of the current state.
									return _animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1f ? true : false;
						}
			}
}
