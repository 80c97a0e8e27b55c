/*
 * Runs the normal login bonus on a single panel: it creates the panel with the start line, plays
 * the now-available and stamp animations on it, then switches the line and highlights the next
 * bonus. When the info asks for a next panel, the current one is replaced by a panel built from
 * the next index first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*通常ログインボーナスの管理クラス*/
public class NormalLoginBonusManager : MonoBehaviour
{
    [SerializeField] NormalLoginBonusChara _loginBonusChara;
    [SerializeField] GameObject _panelPrefab;

    NormalLoginBonusPanel _nowPanel;
    NormalLoginBonusPanel _nextPanel;

    // パネルの生成
    public IEnumerator createNormalLoginBonusPanel(NormalLoginBonusInfo loginBonusInfo)
    {
        changeCharaSerif(true);
        yield return StartCoroutine(createPanel(loginBonusInfo, false));
    }

    // キャラのセリフの変更
    public void changeCharaSerif(bool isStart)
    {
        _loginBonusChara.setSerif(isStart);
    }

    // パネルの中のアニメーションを開始
    public IEnumerator startNowAvailableAnimation()
    {
        // Needs _nowPanel, which only createNormalLoginBonusPanel or startNextStampAnimation
        // create.
        yield return StartCoroutine(_nowPanel.startNowAvailableAnimation());
    }

    // スタンプ獲得アニメーションを開始
    public IEnumerator startGetStampAnimation()
    {
        yield return StartCoroutine(_nowPanel.startGetStampAnimation());
    }

    // 次のログインボーナスアニメーションを開始
    public IEnumerator startNextStampAnimation(NormalLoginBonusInfo loginBonusInfo)
    {
        changeCharaSerif(false);
        //次のパネルが必要な場合
        if (loginBonusInfo._isNextPanel)
        {
            // The replacement panel is built with isNextPanel true, so its stamps follow
            // _bonusNextIndex before the next tile is animated.
            yield return StartCoroutine(createPanel(loginBonusInfo, true));
            yield return StartCoroutine(_nowPanel.startNextStampAnimation());
        }
        else
        {
            yield return StartCoroutine(_nowPanel.startNextStampAnimation());
        }
    }

    // パネルの生成
    private IEnumerator createPanel(NormalLoginBonusInfo loginBonusInfo,bool isNextPanel)
    {
        // Any existing panel is removed first, so at most one panel exists under this object.
        if (_nowPanel != null)
        {
            deletePanel();
        }
        
        _nowPanel = createPanelBase(loginBonusInfo, isNextPanel);
        yield return StartCoroutine(_nowPanel.startPanelAnimation());
    }

    // パネルのベースの生成
    private NormalLoginBonusPanel createPanelBase(NormalLoginBonusInfo loginBonusInfo, bool isNextPanel)
    {
        var obj = Instantiate(_panelPrefab) as GameObject;
        obj.GetComponent<RectTransform>().SetParent(gameObject.transform, false);
        obj.SetActive(true);
        var panel = obj.GetComponent<NormalLoginBonusPanel>();
        panel.createPanel(loginBonusInfo, isNextPanel);

        return panel;
    }

    // パネルの消去
    private void deletePanel()
    {
        // The end animation runs on this manager while the panel object is destroyed at once,
        // without waiting for it.
        StartCoroutine(_nowPanel.endPanelAnimation());
        Destroy(_nowPanel.gameObject);
        _nowPanel = null;
    }
}
