/*
 * Sets the character's line: one fixed text when isStart is true for today's bonus, another for
 * the next bonus.
 */
using UnityEngine;
using UnityEngine.UI;

/*ログインボーナスキャラクターのクラス*/
public class NormalLoginBonusChara : MonoBehaviour
{
    [SerializeField] Image _charaImage;
    [SerializeField] Text _charaNameText;
    [SerializeField] Text _charaSerifText;

    // 状態に応じたセリフを設定する
    public void setSerif(bool isStart)
    {
        _charaSerifText.text = (isStart) ? "今日のログインボーナスはこれですよ♪" : "次のログインボーナスはこれです♪";
    }
}
