/*
 * Drives a boot progress bar from a set of LoadController downloads. Each frame, Update sums their
 * shares of 100 percent and moves the slider forward, never back. Callers register controllers
 * with setLoadingModel, which also shows the view. They then run endLoading as a coroutine, which
 * waits until every controller is finished and fills the bar. After half a second it hides the
 * view, disposes the downloads and resets progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BootLoading : MonoBehaviour {

    [SerializeField]
    GameObject _objView;
    [SerializeField]
    Image _objProtectionImage;
    [SerializeField]
    Slider _objSlider;

    public delegate float updateProgressDelegate(float now, float old);

    float _nowPercentage = 0;
    
    List<LoadController> _controllerList = new List<LoadController>();
    
    private void Start()
    {
    }

    private void Update()
    {
        float num = 0;

        foreach(LoadController controller in _controllerList)
        {
            // Each controller adds its download progress scaled by 100 / count. With 4 controllers
            // each at 0.5, each gives ceil(12.5) = 13, for a total of 52 and a slider value of
            // 0.52.
            num += controller.checkLoading(_controllerList.Count);
        }

        // Only a rise is applied, so a lower sum (for example, once another controller enlarges
        // the count) leaves the slider where it was.
        if(num > _nowPercentage)
        {
            _objSlider.value = num / 100;
            _nowPercentage = num;
        }
    }

    /// <summary>　ロード管理の追加を行う　</summary>
    /// <param name="controller">　ロード管理コンポーネント　</param>
    public void setLoadingModel(LoadController controller)
    {
        _objProtectionImage.enabled = true;
        _objView.SetActive(true);
        _controllerList.Add(controller);
    }

    /// <summary>　ロードを終了する　</summary>
    public IEnumerator endLoading()
    {
        while (!checkEndLoading())
        {
            yield return null;
        }
        finishProgress();

        yield return new WaitForSeconds(0.5f);

        _objView.SetActive(false);
        _objProtectionImage.enabled = false;

        // remove disposes each controller's WWW and returns true, so every entry is taken out of
        // the list.
        _controllerList.RemoveAll(tmp => { return tmp.remove(); });
        _nowPercentage = 0;
        _objSlider.value = _nowPercentage;

        yield return true;
    }

    public bool checkEndLoading()
    {
        // An empty list counts as finished, so endLoading proceeds on the first frame.
        foreach(LoadController controller in _controllerList)
        {
            if(!controller.checkRemove())
            {
                return false;
            }
        }
        return true;
    }

    private void finishProgress()
    {
        _objSlider.value = 1;
        _nowPercentage = 100;
    }
}
