using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// ポイントガチャの詳細表示: title, period, explanation and the point it uses (GachaPattern2View adds a second cost).
/// One draw button per entry of the detail list; the detail and recommended-card buttons call the detail screen's
/// actions 2 and 3 (its list: draw confirmation, box reset, gacha detail, recommended cards, panel reset).
/// </summary>
public class GachaPattern1View : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private Text _titleText;
    [SerializeField]
    private Text _periodText;
    [SerializeField]
    private Text _explanationText;
    [SerializeField]
    private Text _useItemText;
    [SerializeField]
    private GameObject _executionButtonParent;
    [SerializeField]
    private Button _detailButton;
    [SerializeField]
    private Button _recommendButton;

    protected Torrenia.Fc.Gacha.Common _gachaCommon = new Torrenia.Fc.Gacha.Common();

    /// <summary>表示中のガチャ情報</summary>
    public GachaInfoModel _model { get; private set; }

    /// <summary>
    /// 表示をリセット
    /// </summary>
    public void viewInit()
    {
        _model = null;
        _detailButton.onClick.RemoveAllListeners();
        _recommendButton.onClick.RemoveAllListeners();
        gameObject.SetActive(false);
    }

    public virtual void create(GachaDetailListDetailModel model, GachaDetailListCategoryUserPointModel userPointModel, List<UnityAction<object>> actionList)
    {
        _model = model._gachaInfoModel;
        _titleText.text = _model._gachaTitle;
        _periodText.text = _model._priodText;
        _explanationText.text = _model._gachaExpla;
        _useItemText.text = _gachaCommon.getTextUseItemNum1(_model, userPointModel);
        createExecutionButtons(model, actionList);
        _detailButton.onClick.AddListener(() => actionList[2](this));
        _recommendButton.onClick.AddListener(() => actionList[3](this));
        gameObject.SetActive(true);
    }

    /// <summary>
    /// ガチャ実行ボタンを作成: one per detail list entry, placed in list order (upper left first).
    /// </summary>
    private void createExecutionButtons(GachaDetailListDetailModel model, List<UnityAction<object>> actionList)
    {
        int position = 0;
        foreach (var detail in model._gachaInfoModel._detailDicJsonObj.Values)
        {
            var buttonModel = new GachaExecutionButtonModel(model._gachaGroupId, model._gachaInfoModel._gachaCategory, (Torrenia.Fc.Constants.Gacha.ExecutionButtonPosition)(++position));
            buttonModel.DeSerialize(detail);
            Extensions.UnityUtility.Instantiate<GachaExecutionButtonView>(_executionButtonParent, Resources.Load<GameObject>(DefsClient.PrefabPaths.GACHA_EXECUTION_BUTTON_PATH)).create(buttonModel, actionList);
        }
    }

    public void updateAlpha(float alpha)
    {
        _canvasGroup.alpha = alpha;
    }
}
