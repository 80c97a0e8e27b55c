/*
 * Reads a navigation tip from a comma-separated text asset whose first row is a header. One
 * constructor picks a random row; the other picks the first row whose first field matches the next
 * scene's name. A usable row has at least four fields: scene name, navigation pattern number,
 * title and text. Literal \n sequences in the text become line breaks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TipsModel
{
    /// <summary>デフォルト用文言</summary>
    public TipsModel(TextAsset textAsset)
    {
        if(textAsset != null)
        {
            List<string> lines = getLines(textAsset.text);
            // exeLone starts true when no row has four fields, so the random loop runs only when
            // at least one usable row exists.
            bool exeLone = !lines.Any(line => line.Split(',').Count() >= 4);
            // Picks random rows until one has four fields; a file with no valid row, or only
            // the header, leaves the fields unset. The pattern field must parse as an int.
            while(!exeLone)
            {
                // With int arguments, Random.Range excludes the upper bound, so any row index can
                // be drawn. That includes the empty last row left by getLines, which is simply
                // drawn again.
                int num = Random.Range(0, lines.Count());
                string[] model = lines[num].Split(',');
                if(model.Count() >= 4)
                {
                    _sceneName = model[0];
                    _navigationPattern = int.Parse(model[1]);
                    _title = model[2];
                    _text = stringReplace(model[3]);
                    exeLone = true;
                }
            }
        }
    }

    /// <summary>シーン別文言</summary>
    public TipsModel(TextAsset textAsset, SceneManager.Scenes sceneName)
    {
        if (textAsset != null)
        {
            string sceneString = sceneName.ToString();

            // ストーリー実行の場合はナンバーを足して検索するようにする
            if (string.Equals(sceneString, SceneManager.Scenes.ScenarioExecution.ToString()))
            {
                // For the scenario scene the key gets the tutorial's scenario count appended, e.g.
                // ScenarioExecution with a count of 2 becomes ScenarioExecution2.
                sceneString = sceneName.ToString() + TutorialManager.Instance._scenarioCount.ToString();
            }

            List<string> lines = getLines(textAsset.text);
            // Stops at the first matching row. With no match, the properties stay null and 0.
            foreach (var line in lines)
            {
                // カンマ区切り
                string[] model = line.Split(',');
                // 文法正しからカレントのシーンと比較
                if (model.Count() >= 4 && string.Equals(sceneString.ToString(), model[0]))
                {
                    _sceneName = model[0];
                    _navigationPattern = int.Parse(model[1]);
                    _title = model[2];
                    _text = stringReplace(model[3]);
                    break;
                }
            }
        }
    }

    /// <summary>シーン名</summary>
    public string _sceneName { get; private set; }

    /// <summary>表示するナビゲーションの画風</summary>
    public int _navigationPattern { get; private set; }

    /// <summary>表示するナビゲーションの吹き出しタイトルテキスト　例)ポイント</summary>
    public string _title { get; private set; }

    /// <summary>表示するナビゲーションのテキスト</summary>
    public string _text { get; private set; }

    List<string> getLines(string text)
    {
        // Trimming, stripping carriage returns and then appending a newline leaves exactly one
        // empty element at the end of the split list.
        text = text.Trim().Replace("\r", string.Empty) + "\n";
        List<string> lines = text.Split('\n').ToList();
        // The header row is dropped, so an empty asset gives an empty list.
        var columns = lines[0].Split(',');// 不要な情報
        lines.RemoveAt(0);
        return lines;
    }

    string stringReplace(string str)
    {
        return str.Replace("\\n", "\n");
    }

}
