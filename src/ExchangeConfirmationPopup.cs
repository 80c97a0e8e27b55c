/*
 * Drives the exchange confirmation flow. set stores the item model and wires
 * ExchangeConfirmationMultiView and the confirm popup to it. openAnimation then shows the multi
 * view behind a touch blocker, and the multi view's callback swaps it for the yes/no popup.
 * Confirming runs exeExchange, which sends the exchange request and closes the UI. It then
 * refreshes user information and calls the caller's action to rebuild the list, with the loading
 * indicator shown during the rebuild. set must run before any of the open methods, since they read
 * _model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniRx;
using Extensions;

public class ExchangeConfirmationPopup : MonoBehaviour
{
    // カメラ
    [SerializeField]
    private Camera _popupCamera;
    // UI操作を受け付けないようにする
    [SerializeField]
    private Image _touchProtection;
    // 各種交換UI
    [SerializeField]
    private ExchangeConfirmationMultiView _multiView;
    // 確認ポップアップビュー
    [SerializeField]
    private Torrenia.Fc.ConfirmPopupView _confirmPopupView;

    // タイプ
    private enum ViewType {
        Single,
        Multi,
    }

    // アクション
    private UnityAction<UnityAction<Coroutine>> _action;
    // モデル
    private ExchangeItemModel _model;
    // タイプ
    private ViewType _type = ViewType.Multi;

    /// <summary>
    /// 初期化
    /// </summary>
    public IObservable<Unit> Initialize()
    {
        // 確認ポップアップの初期化
        _confirmPopupView.Initialize();
        // 初期化完了
        return Observable.ReturnUnit();
    }

    /**
     * セット
     */
    public void set(ExchangeItemModel model, UnityAction<UnityAction<Coroutine>> action)
    {
        // モデル
        _model = model;
        // ビュー
        _multiView.set(_model, OpenConfirmPopupView, closeAnimation);

        // 種類
        _type = ViewType.Multi;

        // アクション
        _action = action;

        // 確認
        _confirmPopupView.SetNoticeText(_model._name + "と交換します。\n本当によろしいですか？");
        // The confirm button runs exeExchange, so pressing it starts the exchange with whatever
        // parameters the multi view holds at that moment.
        _confirmPopupView.SetAction(exeExchange);
    }
    
    /**
     * 交換を実行
     */
    private void exeExchange()
    {
        // The coroutine runs on this component, so Unity stops it if this object is deactivated or
        // destroyed before it finishes.
        StartCoroutine(exeExchangeApi(_multiView.getParam()));
    }

    /**
     * 交換を実行APIリクエスト
     */
    private IEnumerator exeExchangeApi(Dictionary<string, object> param)
    {
        // No result callback is passed, so closing and refreshing run once the request coroutine
        // ends, with no check on the response here.
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_EXCHANGE, null, param));
        // 完了したら終了する
        closeAnimation();
        // 情報更新
        yield return StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi());

        // ローディング
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
        // 一覧を更新する
        Coroutine coroutine = null;
        // The caller's action is expected to hand back the coroutine it started.
        // ExchangeShop.reCreateExchangeList calls the callback synchronously, so coroutine is
        // already set when the next line yields.
        _action.Invoke(tmp => {
            coroutine = tmp;
        });
        // If the callback was never invoked, coroutine stays null, and yielding null waits one
        // frame before loading ends.
        yield return coroutine;
        // ローディング
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
    }

    /**
     * 開く
     */
    public void openAnimation()
    {
        // Blocks other UI input while the exchange flow is shown; closeAnimation turns it off
        // again.
        _touchProtection.SetActive(true);

        switch (_type)
        {
            // 単体
            case ViewType.Single:
                break;
            // 複数
            case ViewType.Multi:
                // 確認を開く
                _multiView.openAnimation();
                break;
            default:
                break;
        }
    }

    /**
     * 開きなおす
     */
    public void OpenConfirmPopupView()
    {
        switch (_type)
        {
            // 単体
            case ViewType.Single:
                break;
            // 複数
            case ViewType.Multi:
                // 全部閉じる
                _multiView.closeAnimation();
                break;
            default:
                break;
        }

        // 確認を開く
        _confirmPopupView.SetNoticeText(_model._name + "と交換します。\n本当によろしいですか？");
        // The notice text is rebuilt from _model here as well as in set, so reopening after the
        // multi view shows the current item's name.
        _confirmPopupView.Open();
    }

    /**
     * 閉じる
     */
    public void closeAnimation()
    {
        switch (_type)
        {
            // 単体
            case ViewType.Single:
                break;
            // 複数
            case ViewType.Multi:
                // 閉じる
                _multiView.closeAnimation();
                break;
            default:
                break;
        }

        // Touch protection is released after the view-specific close, whatever the current type
        // is.
        _touchProtection.SetActive(false);
    }
}
