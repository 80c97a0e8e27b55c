/*
 * Wraps one WWW download for the loading screens. setLoadingModel attaches it, and checkLoading
 * reports its share of overall progress. checkRemove is true only after the download is done and
 * finishLoad has also been called. remove then disposes the download.
 */
using UnityEngine;

public class LoadController {
    WWW _www = null;

    bool _isFinish = false;

    void Start()
    {
    }

	void Update ()
    {
    }

    public void setLoadingModel(WWW www)
    {
        _www = www;
    }

    /// <summary>　IsFinishを変える　</summary>
    public void finishLoad()
    {
        _isFinish = true;
    }

    /// <summary>　クリーンアップするまでのパーセント、WWWの時のみ使う　</summary>
    public float checkLoading(int loadingCount)
    {

        // Each controller's share is 100 divided by the number of controllers. With 3, a download
        // at 0.4 reports ceil(13.33) = 14.
        float num = 100f / loadingCount;
        if (_www != null)
        {
            return Mathf.Ceil(_www.progress * num);
        }

        // With no WWW attached, the controller adds nothing to the progress sum.
        return 0;
    }

    public bool checkRemove()
    {
        if (_IsFinishWWW && _IsFinish)
        {
            return true;
        }
        return false;
    }

    /// <summary>　WWWを破棄する　</summary>
    public bool remove()
    {
        _www.Dispose();
        return true;
    }

    /// <summary>　終了したかを伝える　</summary>
    public bool _IsFinish
    {
        get
        {
            return _isFinish;
        }
    }

    /// <summary>　WWWのロードが完了したかを伝える　</summary>
    public bool _IsFinishWWW
    {
        get
        {
            return (_www != null && _www.isDone);
        }
    }
}
