// ****************************************************************************
//  class StatusText
//
//  説明：_attackText : attackStatus.componentを入れるところ
//       _speedText : SpeedStatus.componentを入れるところ
//       attackStatus.componentに「＋10」とか数字が入ったら反響して、テキストを変更する。
// ****************************************************************************
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds two labels assigned in the editor and exposes write-only properties that copy
/// caller-supplied text straight into them, replacing what was shown.
/// </summary>
public class StatusText : MonoBehaviour {

    /// <summary>
    /// Both labels must be assigned in the editor, because the setters use these fields without any
    /// check.
    /// </summary>
    [SerializeField]
    Text _attackText;
    [SerializeField]
    Text _speedText;

    /// <summary>
    /// Shows the string exactly as given, such as "+10", with no formatting.
    /// </summary>
    public string _SetAttackText
    {
        set
        {
            _attackText.text = value;
        }
    }

    public string _SetSpeedText
    {
        set
        {
            _speedText.text = value;
        }
    }
}
