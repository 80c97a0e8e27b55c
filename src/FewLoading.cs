/*
 * Works like the boot progress bar but for smaller loads. Registered controllers are summed each
 * frame into a slider that only moves forward. endLoading waits for all of them, fills the bar,
 * pauses half a second, then hides everything and clears the list. Registering a controller here
 * enables only the touch-blocking image and does not activate _objView.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FewLoading : MonoBehaviour {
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

        foreach (LoadController controller in _controllerList)
        {
            // Each controller contributes 100 / count times its download progress, rounded up. Two
            // controllers at 0.3 give 15 each, so the slider reads 0.3.
            num += controller.checkLoading(_controllerList.Count);
        }

        if (num > _nowPercentage)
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
        _controllerList.Add(controller);
    }

    /// <summary>　ロードを終了する　</summary>
    public IEnumerator endLoading()
    {
        // Polled once per frame. A controller counts as done only after its WWW has completed and
        // finishLoad has also been called on it.
        while (!checkEndLoading())
        {
            yield return null;
        }
        finishProgress();

        yield return new WaitForSeconds(0.5f);

        _objView.SetActive(false);
        _objProtectionImage.enabled = false;

        _controllerList.RemoveAll(tmp => { return tmp.remove(); });
        _nowPercentage = 0;
        _objSlider.value = _nowPercentage;

        yield return true;
    }

    public bool checkEndLoading()
    {
        foreach (LoadController controller in _controllerList)
        {
            if (!controller.checkRemove())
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
