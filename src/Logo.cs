/*
 * Keeps its Image hidden until Unity's splash screen ends, then shows it; a click destroys the
 * object.
 */
using Torrenia.Fc.LoginBonus;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ロゴもどき
/// </summary>
public class Logo : MonoBehaviour {
    private void Update() {
        if (Application.isShowingSplashScreen == false) {
            //アプリ起動スプラッシュが終わったので表示する
            gameObject.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// 押下処理
    /// </summary>
    public void OnClick() {
        // Removes the whole GameObject, not just the Image.
        Destroy(gameObject);
    }
}
