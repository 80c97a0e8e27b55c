/*
 * Toggles dialogue background panels: getTalk and talkEnd show and hide the general panel, while
 * stageBossSerif and raidBossSerif set the stage boss and raid boss panels from an argument of 0
 * or 1.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class SerifManager : SingletonMonoBehaviour<SerifManager>
{
	[SerializeField] private Text   _serifText;
	[SerializeField] private Text   _serifName;
	[SerializeField] private Text   _raidBossSerif;
	[SerializeField] private Text   _raidBossName;
    [SerializeField] private Text   _stageBossSerif;
    [SerializeField] private Text   _stageBossName;
    [SerializeField] private GameObject   _serifBG;
	[SerializeField] private GameObject   _RaidbossSerifBG;
    [SerializeField] private GameObject   _StagebossSerifBG;
    
	public void getTalk()
	{
		_serifBG.SetActive(true);
	}

    /// <summary>
    /// Only 0 hides the panel and only 1 shows it; any other value leaves it as it is.
    /// </summary>
    public void stageBossSerif(int _stageBossSerifCout)
    {
        if(_stageBossSerifCout==0)
        {
            _StagebossSerifBG.SetActive(false);
        }
        if(_stageBossSerifCout==1)
        {
            _StagebossSerifBG.SetActive(true);
        }
    }

    /// <summary>
    /// Follows the same 0/1 rule as stageBossSerif, applied to the raid boss panel.
    /// </summary>
    public void raidBossSerif(int _raidBossSerifCout)
    {
        if(_raidBossSerifCout==0)
        {
            _RaidbossSerifBG.SetActive(false);
        }
        if(_raidBossSerifCout==1)
        {
            _RaidbossSerifBG.SetActive(true);
        }
    }

    public void setRaidBossSerifText()
    {
    }

    public void talkEnd()
	{
		_serifBG.SetActive(false);
	}
}
