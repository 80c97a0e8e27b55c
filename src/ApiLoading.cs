/*
 * Shows a blocking loading view while API requests are in progress. A counter pairs startLoading
 * and endLoading calls, so the view stays up until every start has a matching end or stopLoading
 * forces it off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ApiLoading : MonoBehaviour 
{
    [SerializeField]
    GameObject _objView;
    [SerializeField]
    Image _objProtectionImage;

    /// <summary>
    /// ロード完了時のコールバック.ロード完了時に実行されるコールバック。
    /// </summary>
    UnityAction _finishLoadingCallBack = null;

    int loadCnt = 0;

    /// <summary>
    /// ロードを開始する。
    /// 何回StartLoadingしてもビューが消されるのはStopLoadingの１回
    /// </summary>
    public void startLoading()
    {
        // Showing is skipped while the scene-loading overlay is up, so the two overlays don't
        // stack. The count still rises so that later endLoading calls balance.
        if(!Loading.Instance._getSceneLoading.IsLoading)
        {
            _objView.SetActive(true);
            _objProtectionImage.enabled = true;
        }
        loadCnt++;
    }

    /// <summary>
    /// ロードを終了する。
    /// </summary>
    public void endLoading()
    {
        // Example: three startLoading calls followed by two endLoading calls leave the count at 1
        // and the view up. A third end brings it to 0 and hides the view.
        loadCnt--;
        if(loadCnt <= 0)
        {
            stopLoading();
        }
    }

    /// <summary>
    /// ロードを終了する。
    /// </summary>
    public void stopLoading()
    {
        _objView.SetActive(false);
        _objProtectionImage.enabled = false;
        // Resetting here means any endLoading calls still to come only push the count to zero or
        // below, and the check above handles that.
        loadCnt = 0;
    }

    public bool IsLoading()
    {
        return (loadCnt != 0);
    }
}
