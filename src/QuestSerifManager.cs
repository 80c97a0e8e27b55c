/*
 * Holds the two Text targets for a boss's name and line. SetSerifName swaps in other Text objects,
 * initNameSerifText writes into whichever are current, and Init clears both, so after Init a
 * SetSerifName call must come before initNameSerifText.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestSerifManager : SingletonMonoBehaviour<QuestSerifManager>
{
    [SerializeField]
    private Text _BossSerif;

    [SerializeField]
    private Text _BossName;

    public enum SetActiveKey
    {
        Active,
        Inactive
    }

    public void initNameSerifText(string name = "", string serif = "")
    {
        _BossSerif.text = serif;
        _BossName.text = name;
    }

    public void SetSerifName(Text name, Text serif)
    {
        _BossSerif = serif;
        _BossName = name;
    }

    public void Init()
    {
        _BossSerif = null;
        _BossName = null;
    }
}
