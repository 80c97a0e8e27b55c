using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// ポイントガチャの詳細表示: title, explanation and the point it uses with what the player holds (the two texts of
/// Torrenia.Fc.Gacha.Common). One draw button per entry of the detail list; the detail and recommended-card buttons
/// call the detail screen's actions 2 and 3 (its list: draw confirmation, box reset, gacha detail, recommended cards,
/// panel reset), and a panel gacha whose sheet is all open (or all sheets done) shows the reset button of action 4.
/// GachaPattern2View adds the detail image.
/// </summary>
public class GachaPattern1View : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private Text _titleText;
    [SerializeField]
    private Text _explanationText;
    [SerializeField]
    private Text _useItemText;
    [SerializeField]
    private Text _useItemText2;
    [SerializeField]
    private GameObject _executionButtonParent;
    [SerializeField]
    private Button _detailButton;
    [SerializeField]
    private Button _recommendButton;
    [SerializeField]
    private Button _panelResetButton;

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
        _panelResetButton.onClick.RemoveAllListeners();
        gameObject.SetActive(false);
    }

    public virtual void create(GachaDetailListDetailModel model, GachaDetailListCategoryUserPointModel userPointModel, List<UnityAction<object>> actionList)
    {
        _model = model._gachaInfoModel;
        _titleText.text = _model._gachaTitle;
        _explanationText.text = _model._gachaExpla;
        _useItemText.text = _gachaCommon.getTextUseItemNum1(_model, userPointModel);
        _useItemText2.text = _gachaCommon.getTextUseItemNum2(_model, userPointModel);
        createExecutionButtons(model, actionList);
        _detailButton.onClick.AddListener(() => actionList[2](this));
        _recommendButton.onClick.AddListener(() => actionList[3](this));
        PanelGachaModel panel = _model._panelGachaModel;
        _panelResetButton.gameObject.SetActive(panel != null && (panel.is_reset || panel.is_end));
        _panelResetButton.onClick.AddListener(() => actionList[4](this));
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
