using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カード進化演出での抜き画像切り替え処理を担当
/// </summary>
public class CardEvolutionSilhouetteManager : MonoBehaviour
{
    [SerializeField]
    private Image _image;

    /// <summary>
    /// 抜きマテリアル
    /// </summary>
    [SerializeField]
    private Material _silhouetteMaterial;

    /// <summary>
    /// 抜き画像切り替え。アニメーションの設定によって呼ばれる
    /// </summary>
    public void changeSilhouette()
    {
        // Called from an animation event and swaps the image to the cut-out material.
        _image.material = _silhouetteMaterial;
    }
}
