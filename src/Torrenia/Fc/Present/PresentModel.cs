/*
 * Keeps the state of the present screen and fetches its list from the server. _type picks the
 * current-list or history endpoint, _state picks between receiving and selling, and
 * FetchPresentInfos stores the parsed result that GetPresentInfos returns. Views talk to the model
 * through UniRx subjects that the As-Observable methods create on first request. The updater
 * methods push into those subjects, and updateView, UpdatePresentType, initiaizePresentType and
 * UpdateState do so without a null check, so the matching observable must be requested before any
 * of them is called.
 */
using System;
using UniRx;
using System.Collections.Generic;

namespace Torrenia.Fc.Present
{
    public class PresentModel
    {
        /// <summary>
        /// プレゼントモデルが利用されるシチュエーションはプレゼントを送信と受領の２パターンあるため
        /// その状態を保持する
        /// </summary>
        ViewState _state;
        public ViewState _State{
            get{return _state;}
        }
        
        /// <summary>
        /// Starts on Gifts, so the first fetch asks for the current present list.
        /// </summary>
        PresentViewType _type = PresentViewType.Gifts;
        public PresentViewType _Type{
            get{return _type;}
        }

        /// <summary>
        /// Null until a fetch completes with a result; a fetch with no result leaves the previous
        /// list in place.
        /// </summary>
        PresentInfo[] _presentList;

        UniRx.Subject<PresentViewType> _onChangeTab;

        UniRx.Subject<PresentViewType> _onUpdateTabView;
        UniRx.Subject<PresentInfo> _getSinglePresent;
        UniRx.Subject<PresentInfo> _sellSinglePresent;
        UniRx.Subject<ViewState> _onChangeViewState;

        /// <summary>
        /// Builds the request here; FromCoroutine runs it once the returned observable is
        /// subscribed, and completion means _presentList has been replaced.
        /// </summary>
        public IObservable<UniRx.Unit> FetchPresentInfos()
        {
        	ApiResult apiResult = null;
            System.Collections.IEnumerator coroutine = null;
            List<PresentInfo> presentList = new List<PresentInfo>();
            
            var param = new Dictionary<string, object>();
            // Added only in Sell state; requests in any other state carry no parameters.
            param.Add("type", "sell");
            
            // Gifts uses the current present list, any other tab the history list.
            if(_type ==PresentViewType.Gifts){
                if(_state == Present.ViewState.Sell){
                    
                    coroutine = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_PRESENT_LIST, (result) => {
                        apiResult = result;
                    }, param);
                }
                else{
                    coroutine = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_PRESENT_LIST, (result) => {
                        apiResult = result;
                    });
                }
            }
            else{
                if(_state == Present.ViewState.Sell){
                    coroutine = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_PRESENT_HISTORY_LIST, (resut) => {
                        apiResult = resut;
                    }, param);
                }
                else{
                    coroutine = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_PRESENT_HISTORY_LIST, (resut) => {
                        apiResult = resut;
                    });
                }
            }


            // The first Do parses the reply, the second clears the captured request and result, so
            // each returned observable serves one run; call FetchPresentInfos again for every
            // fetch.
            return UniRx.Observable.FromCoroutine(() => { return coroutine; } ).Do((x) => {
                if (apiResult != null)
                {
                    foreach (System.Collections.Generic.Dictionary<string, object> dictionary in JsonObject.GetListJsonDicForKey(apiResult._data, "present_list"))
                    {
                        PresentInfo info = new PresentInfo();
                        info.DeSerialize(dictionary);
                        //　売却可能なのは「カード」と「装備品」であり、「アイテム」は売却の概念が存在しない。
                        //　よってアイテムの場合は表示を行わない。
                        if ( _state == ViewState.Sell && info._type == PresentInfo.SendType.ITEM) {
                            continue;
                        }
                        presentList.Add(info);
                    }
                    _presentList = presentList.ToArray();
                }
            }).Do((a)=>{
                apiResult =null;
                coroutine = null;
            }).AsUnitObservable();
        }

        /// <summary>
        /// プレゼントデータを全て取得する。
        /// </summary>
        public PresentInfo[] GetPresentInfos()
        {
            return _presentList;
        }

        #region ModelUpdater

        /// <summary>
        /// プレゼントタイプを初期化
        /// </summary>
        public void initiaizePresentType()
        {
            // Republishes the current _type (Gifts unless changed) without altering it.
            UpdatePresentTypeInternal();
        }

        /// <summary>
        /// プレゼントタイプを更新
        /// </summary>
        public void UpdatePresentType(PresentViewType selection)
        {
            _type = selection;
            // Only notifies tab views; nothing is refetched, so FetchPresentInfos must follow for
            // new data.
            UpdatePresentTypeInternal();
        }

        /// <summary>
        /// プレゼントタイプ更新処理
        /// </summary>
        private void UpdatePresentTypeInternal()
        {
            _onUpdateTabView.OnNext(_type);
        }

        public void updateView(){
            // Feeds OnUpdatePresentTypeAsObservable, which PresentScrollView uses to redraw its
            // list.
            _onChangeTab.OnNext(_type);
        }

        /// <summary>
        /// シングルプレゼントを選択
        /// </summary>
        public void getSinglePresent(PresentInfo info)
        {
            // Null until OnClickGetPresentAsObservable is called, so clicks before that are
            // dropped.
            if (_getSinglePresent != null)
            {
                _getSinglePresent.OnNext(info);
            }
        }

        /// <summary>
        /// シングルプレゼントを売却
        /// </summary>
        public void sellSinglePresent(PresentInfo info)
        {
            if (_sellSinglePresent != null)
            {
                _sellSinglePresent.OnNext(info);
            }
        }

        /// <summary>
        /// VIEWのステートを更新
        /// </summary>
        public void UpdateState(ViewState state)
        {
            _state = state;
            // The list only reflects the new state after the next FetchPresentInfos and cell
            // update, which both read _state.
            _onChangeViewState.OnNext(_state);
        }
        #endregion

        #region ObservableUpdater

        /// <summary>
        /// シングルプレゼント選択時のコールバック
        /// </summary>
        public IObservable<PresentInfo> OnClickGetPresentAsObservable()
        {
            // Created on first call and reused, so every caller shares one subject.
            return _getSinglePresent ?? (_getSinglePresent = new UniRx.Subject<PresentInfo>());
        }

        /// <summary>
        /// シングルプレゼント売却時のコールバック
        /// </summary>
        public IObservable<PresentInfo> OnClickSellPresentAsObservable()
        {
            return _sellSinglePresent ?? (_sellSinglePresent = new UniRx.Subject<PresentInfo>());
        }

        /// <summary>
        /// プレゼントタイプ選択時のコールバック
        /// </summary>
        public IObservable<PresentViewType> OnUpdatePresentTypeAsObservable()
        {
            // Despite its name, this stream is fed by updateView, not by UpdatePresentType.
            return _onChangeTab ?? (_onChangeTab = new UniRx.Subject<PresentViewType>());
        }

        /// <summary>
        /// プレゼントタイプ選択時のコールバック
        /// </summary>
        public IObservable<PresentViewType> OnUpdateTabAsObservable()
        {
            return _onUpdateTabView ?? (_onUpdateTabView = new UniRx.Subject<PresentViewType>());
        }

        /// <summary>
        /// プレゼントのステート
        /// </summary>
        public IObservable<ViewState> OnUpdateViewStateAsObservable()
        {
            return _onChangeViewState ?? (_onChangeViewState = new UniRx.Subject<ViewState>());
        }
        #endregion
    }
}
