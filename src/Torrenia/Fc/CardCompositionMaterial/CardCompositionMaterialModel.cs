/*
 * Builds the material picker for a card or equipment composition. FetchThumbnailInfos turns the
 * API result into thumbnail infos, remembers the entry whose user id matches the base id, and
 * calls sort. sort narrows the list through RefineThumbnailInfoList, orders it, and stores the
 * result, which GetThumbnailListInfos splits into rows of four; so the fetch must finish before
 * rows are read. setShowOtherCardElement and updateThumbnailOnly go back through the base
 * setSortType. Open and click events go to subjects that are only created by the AsObservable
 * methods, so events sent before anyone subscribes are dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using UniRx;
using Torrenia.Fc.Card;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardCompositionMaterial
{
			public class CardCompositionMaterialModel : Sort.CardSortModel
			{
						#region property

						public Test.Thumbnail.ThumbnailBaseInfo _BaseThumbnailInfo {
									get { return _selectInfo; }
						}

						public Defs.CompoProcessType _CompoProcessType {
									get { return _compoProcessType; }
						}

						public Defs.CardType _CardType {
									get { return _cardType; }
						}

						#endregion // property


						//サムネイル情報
						private Test.Thumbnail.ThumbnailBaseInfo[] _thumbnailInfoList = null;
						//サムネイル情報(ソート後)
						private Test.Thumbnail.ThumbnailBaseInfo[] _afterSortThumbnailInfoList = null;
						//合成ベースのサムネイル情報
						private Test.Thumbnail.ThumbnailBaseInfo _selectInfo = null;
						//規定値以外のカード属性を表示するか
						private bool _isShowOtherCardElement;

						//サムネイルの詳細ポップアップを表示する
						Subject<Test.Thumbnail.ThumbnailBaseInfo> _onOpenThumbnailDetail = null;
						//サムネイルをクリックしたとき
						Subject<Test.Thumbnail.ThumbnailBaseInfo> _onClickThumbnail = null;
						//合成の処理種別
						private Defs.CompoProcessType _compoProcessType;
						//カード種別
						private Defs.CardType _cardType;
						//カード、装備idの種別
						private CardInfo.CardStatusId _idType;
						//カード、装備User側のidの種別
						private CardInfo.CardStatusId _userIdType;

						public CardCompositionMaterialModel (Defs.CompoProcessType compoProcessType, Defs.CardType cardType)
						{
									_compoProcessType = compoProcessType;
									_cardType = cardType;
									// Only Card maps to the card id kinds; every other card type
									// is treated as equipment when filtering and sorting.
									_idType = _cardType == Defs.CardType.Card ? CardInfo.CardStatusId.CardId : CardInfo.CardStatusId.EquipmentId;
									_userIdType = _cardType == Defs.CardType.Card ? CardInfo.CardStatusId.UserCardId : CardInfo.CardStatusId.UserEquipmentId;
						}

						/// <summary>
						/// データの初期化処理
						/// </summary>
						public void clear ()
						{
									setPlayerPrefs ();
						}

						/// <summary>
						/// サムネイルの情報の取得
						/// </summary>
						public IEnumerator FetchThumbnailInfos (ApiResult result, int baseUserCardId)
						{
									// Goes through the base sort model's initialize before any
									// parsing, so _thumbnailInfoList and _selectInfo are set
									// afterwards.
									initialize (_cardType);

									string jsonKey = _cardType == Defs.CardType.Card ? DefsJsonKey.Thumbnail.USER_CARD_LIST : DefsJsonKey.Equipment.USER_EQUIPMENT_LIST;
									List<Dictionary<string, object>> userInfos = JsonObject.GetListJsonDicForKey (result._data, jsonKey);
									List<Test.Thumbnail.ThumbnailBaseInfo> tmpInfos = new List<Test.Thumbnail.ThumbnailBaseInfo> ();
									foreach (Dictionary<string, object> info in userInfos) {
												var tmpInfo = new Test.Thumbnail.ThumbnailBaseInfo ();
												if (_cardType == Defs.CardType.Card) {
															tmpInfo.setUserCardInformation (info);
															// If several entries share the base id, the last one
															// wins; if none match, _selectInfo is not set here,
															// and the refine filters read it.
															if (tmpInfo._Card._UserCard._UserCardId == baseUserCardId) {
																		_selectInfo = tmpInfo;
															}
												} else if (_cardType == Defs.CardType.Equipment) {
															tmpInfo.setUserEquipmentInfomation (info);
															if (tmpInfo._Equipment._UserEquipment._UserEquipmentId == baseUserCardId) {
																		_selectInfo = tmpInfo;
															}
												}
												tmpInfos.Add (tmpInfo);
									}
									_thumbnailInfoList = tmpInfos.ToArray ();
									// Sorting happens before the single yield, so the sorted array
									// is ready as soon as the coroutine's first step ends.
									sort ();
									yield return null;
						}

						/// <summary>
						/// サムネイル表示用のリスト化されたサムネイル情報の取得
						/// </summary>
						public ThumbnailBaseListInfo[] GetThumbnailListInfos ()
						{
									List<ThumbnailBaseListInfo> infoList = new List<ThumbnailBaseListInfo> ();

									int point = 0;
									// Cuts the sorted list into rows of up to four, for example 10
									// items give rows of 4, 4 and 2, and an empty list gives an
									// empty array.
									while (_afterSortThumbnailInfoList.Length > point) {
												List<Test.Thumbnail.ThumbnailBaseInfo> tmpInfo = new List<Test.Thumbnail.ThumbnailBaseInfo> ();
												for (int i = 0; 4 > i; i++) {
															if (_afterSortThumbnailInfoList.Length <= point) {
																		break;
															}
															tmpInfo.Add (_afterSortThumbnailInfoList [point]);
															point++;
												}
												ThumbnailBaseListInfo listInfo = new ThumbnailBaseListInfo ();
												listInfo.setInfo (tmpInfo.ToArray ());
												infoList.Add (listInfo);
									}
									return infoList.ToArray ();
						}

						#region sort

						/// <summary>
						/// ソート処理
						/// </summary>
						public override void sort ()
						{
									// Sorts the refined subset, not the full fetched list, so
									// excluded entries never reach the display rows.
									var listInfos = RefineThumbnailInfoList ();
									// The primary key is the base sort model's integer for the
									// current sort type; ties are always broken by ascending
									// master id, even when the primary order is descending.
									if (_IsDescending == false) {
												if (_idType == CardInfo.CardStatusId.CardId) {
															_afterSortThumbnailInfoList = listInfos
														.OrderBy (x => Test.Card.CardSort.getSortToInt (_NowSortType, x._Card))
														.ThenBy (x => x._Card._CardMaster.CardId)
														.ToArray ();
												} else if (_idType == CardInfo.CardStatusId.EquipmentId) {
															_afterSortThumbnailInfoList = listInfos
														.OrderBy (x => Test.Card.CardSort.getSortToInt (_NowSortType, x._Equipment))
														.ThenBy (x => x._Equipment._EquipmentMaster.EquipmentId)
														.ToArray ();
												}
									} else {
												if (_idType == CardInfo.CardStatusId.CardId) {
															_afterSortThumbnailInfoList = listInfos
														.OrderByDescending (x => Test.Card.CardSort.getSortToInt (_NowSortType, x._Card))
														.ThenBy (x => x._Card._CardMaster.CardId)
														.ToArray ();
												} else if (_idType == CardInfo.CardStatusId.EquipmentId) {
															_afterSortThumbnailInfoList = listInfos
														.OrderByDescending (x => Test.Card.CardSort.getSortToInt (_NowSortType, x._Equipment))
														.ThenBy (x => x._Equipment._EquipmentMaster.EquipmentId)
														.ToArray ();
												}
									}
						}

						/// <summary>
						/// サムネイル詳細で合成を選択したときに
						/// ベースカードとして選んだ以外のカード類の内容を
						/// 絞った情報として取得
						/// </summary>
						private List<Test.Thumbnail.ThumbnailBaseInfo> RefineThumbnailInfoList ()
						{
									// Limit break keeps only copies with the same master id as the
									// base, excluding the base itself and any copy already at its
									// maximum limit-break count.
									if (_compoProcessType == Defs.CompoProcessType.LimitBreak) {
												// 被り限界突破の場合
												if (_userIdType == CardInfo.CardStatusId.UserCardId) {
															return _thumbnailInfoList.Where (arg => (arg._Card._CardMaster.CardId == _selectInfo._Card._CardMaster.CardId) && (arg._Card._UserCard._UserCardId != _selectInfo._Card._UserCard._UserCardId) && !(arg._Card._UserCard._LimitBreakCount == arg._Card._CardMaster.LimitMaxCount)).ToList ();
												} else {
															return _thumbnailInfoList.Where (arg => (arg._Equipment._EquipmentMaster.EquipmentId == _selectInfo._Equipment._EquipmentMaster.EquipmentId) && (arg._Equipment._UserEquipment._UserEquipmentId != _selectInfo._Equipment._UserEquipment._UserEquipmentId) && !(arg._Equipment._UserEquipment._LimitBreakCount == arg._Equipment._EquipmentMaster.LimitMaxCount)).ToList ();
												}
									}
									// For cards and equipment, only entries whose other-element
									// test equals _isShowOtherCardElement are kept, so the toggle
									// shows one group or the other, never both; the base is
									// excluded too.
									if (_cardType == Defs.CardType.Card || _cardType == Defs.CardType.Equipment) {
												if (_userIdType == CardInfo.CardStatusId.UserCardId) {
															return _thumbnailInfoList.Where (x => ElementInfo.isOtherCardElement ((int)x._Card._CardMaster.Element) == _isShowOtherCardElement && !(x._Card._UserCard._UserCardId == _selectInfo._Card._UserCard._UserCardId)).ToList ();
												} else {
															return _thumbnailInfoList.Where (x => ElementInfo.isOtherCardElement ((int)x._Equipment._EquipmentMaster.Element) == _isShowOtherCardElement && !(x._Equipment._UserEquipment._UserEquipmentId == _selectInfo._Equipment._UserEquipment._UserEquipmentId)).ToList ();
												}
									}
									// 上記以外の合成ベースのカードを選択できないように除外する
									if (_userIdType == CardInfo.CardStatusId.UserCardId) {
												return _thumbnailInfoList.Where (x => !(x._Card._UserCard._UserCardId == _selectInfo._Card._UserCard._UserCardId)).ToList ();
									} else {
												return _thumbnailInfoList.Where (x => !(x._Equipment._UserEquipment._UserEquipmentId == _selectInfo._Equipment._UserEquipment._UserEquipmentId)).ToList ();
									}
						}

						public List<int> getSkillLevelUpCardList ()
						{
									// Reads the base card's master record from the cache and
									// returns its list of card ids under the skill level-up key;
									// this method and the next read the card side of the base
									// info.
									Dictionary<string, object> cardInfo = CacheMasterDataManager.getCardMasterByPrimaryKey (_BaseThumbnailInfo._Card._CardMaster.CardId);
									return JsonObject.GetListIntegerJsonDicForKey (cardInfo, DefsJsonKey.Card.CardMaster.SKILL_LV_UP_CARD_ID_LIST);
						}

						public int getBaseThumbnailSkillMaxLevel ()
						{
									// Looks up the skill master by the base card's skill id and
									// returns its maximum level.
									Dictionary<string, object> skillInfo = CacheMasterDataManager.getSkillMasterByPrimaryKey (_BaseThumbnailInfo._Card._CardMaster.CardSkillId);
									return JsonObject.GetIntegerForKey (skillInfo, DefsJsonKey.Skill.LEVEL_MAX);
						}

						#endregion // sort

						#region func

						/// <summary>
						/// 他の属性を表示/非表示にするときの処理
						/// </summary>
						public void setShowOtherCardElement (bool isShow)
						{
									_isShowOtherCardElement = isShow;
									// Passes the unchanged sort type back to the base setSortType;
									// the new flag only changes results through
									// RefineThumbnailInfoList, which sort calls.
									setSortType (_NowSortType);
						}

						/// <summary>
						/// サムネイルのみ更新する
						/// </summary>
						public void updateThumbnailOnly ()
						{
									setSortType (_NowSortType);
						}

						#endregion // func

						#region Action

						public void openThumbnailDetail (Test.Thumbnail.ThumbnailBaseInfo info)
						{
									// Does nothing until OnOpenThumbnailDetailAsObservable has
									// created the subject.
									if (_onOpenThumbnailDetail != null) {
												_onOpenThumbnailDetail.OnNext (info);
									}
						}

						public IObservable<Test.Thumbnail.ThumbnailBaseInfo> OnOpenThumbnailDetailAsObservable ()
						{
									// Creates the subject on the first call and returns the same
									// one afterwards, so every subscriber shares one stream.
									return _onOpenThumbnailDetail ?? (_onOpenThumbnailDetail = new Subject<Test.Thumbnail.ThumbnailBaseInfo> ());
						}

						public void clickThumbnail (Test.Thumbnail.ThumbnailBaseInfo info)
						{
									// Like the detail event, a click is lost if
									// OnClickThumbnailAsObservable has not been called yet.
									if (_onClickThumbnail != null) {
												_onClickThumbnail.OnNext (info);
									}
						}

						public IObservable<Test.Thumbnail.ThumbnailBaseInfo> OnClickThumbnailAsObservable ()
						{
									return _onClickThumbnail ?? (_onClickThumbnail = new Subject<Test.Thumbnail.ThumbnailBaseInfo> ());
						}

						#endregion // Action
			}
}
