/*
 * Fills the circle name, id, level, experience gauge and member count labels each time the home
 * model publishes circle information. The new-approval badge is evaluated only for the leader or a
 * sub leader. initialize must run before the model's first update so that the subscription exists
 * when initializeUpdate pushes it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

using Torrenia.Fc.Chat;

namespace Torrenia.Fc.Circle
{
/// <summary>
/// サークルホーム画面の情報ビュー.
/// </summary>
public class CircleHomeInformationView : MonoBehaviour
{
// ----------------------------------
// SerializeField values.
// ----------------------------------
    [SerializeField]
    private Text _name;

    [SerializeField]
    private Text _circleId;

    [SerializeField]
    private Text _level;

    [SerializeField]
    private Slider _experienceSlider;

    [SerializeField]
    private Text _experience;

    [SerializeField]
    private Text _totalExperience;

    [SerializeField]
    private Text _memberCount;

    [SerializeField]
    private Button _menuButton;

    [SerializeField]
    private Image newImageObj;

// ----------------------------------
// values.
// ----------------------------------
    /// <summary>
    /// サークルホーム画面のモデル.
    /// </summary>
    private CircleHomeModel _model;

    ChatFunctionModel chatModel;

    /// <summary>
    /// 初期化処理.
    /// </summary>
    /// <param name="model">モデルクラス.</param>
    public void initialize(CircleHomeModel model,ChatFunctionModel chatModel)
    {
        _model = model;

        this.chatModel=chatModel;
        _menuButton.onClick.AddListener(() =>
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleMenu));

        _model.OnUpdateViewAsObservable()
            .Subscribe(onUpdateView);
    }

    private void onUpdateView(CircleInformation info)
    {
        _name.text = info._Name;
        _circleId.text = info._GuildId.ToString();
        _level.text = info._Level.ToString();
        _experienceSlider.value = info._Gauge;
        // Shown as current over maximum, e.g. 30 and 120 give "30/120"; the member label adds
        // spaces, e.g. "12 / 30".
        _experience.text = info._GaugePoint.ToString() + "/" + info._MaxGaugePoint.ToString();
        _totalExperience.text = info._TotalExperience.ToString();
        _memberCount.text = info._MemberCount.ToString()  + " / " + info._MemberSlot.ToString();
        

        // Each matching sub leader id and a matching leader id re-evaluate the badge; for any
        // other player the badge keeps its current active state.
        foreach( var mids in info.SubLeaderMidList)
        {
            if (mids == chatModel.Mid)
			{
                NewImageObjUpdate(info);
			}
        }

        if(chatModel.Mid == info._LeaderMid)
		{
            NewImageObjUpdate(info);
        }
    }

    void NewImageObjUpdate(CircleInformation info)
	{
        // Any positive NewApprovalFlag shows the badge, e.g. 2 shows it and 0 hides it.
        bool NewFlag = info.NewApprovalFlag > 0 ;
        newImageObj.gameObject.SetActive(NewFlag);
    }
}

} // namespace Torrenia.Fc.Circle {
