using UnityEngine;

/// <summary>各ViewButtonを管理するman</summary>
public class CardEvolutionSwitchingButtonViewManager : MonoBehaviour
{
    /// <summary>左ボタン</summary>
    [SerializeField]
    private CardEvolutionSwitchingButtonView _allButtonView;

    /// <summary>右ボタン</summary>
    [SerializeField]
    private CardEvolutionSwitchingButtonView _selectableButtonView;

    /// <summary>全進化素材を表示中か</summary>
    public bool _isAllView { get { return _allButtonView._isNextInteractable; } }

    /// <summary>ボタンの表示変更</summary>
    public void changeView()
    {
        // 左ボタンを様態変更 非 -> 排他的(押せる)
        _allButtonView.changeButton();

        // 右ボタンを様態変更 排他的(押せる) -> 非
        _selectableButtonView.changeButton();
    }
}
