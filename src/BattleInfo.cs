/*
 * Builds and animates a battle summary listing the player's, supporters' and enemy's skill names,
 * and keeps those names in encrypted player prefs. The add methods append a name only if it is new
 * and save the whole list as a dictionary keyed by index strings. resetSkillNameList loads the
 * saved dictionaries back into the lists. setBattleInfo clears the text slots, heads each side's
 * list with its marked user name and fills the slots through setSkillObj. It then starts
 * startAnimation, which slides in the background, the title and each filled slot one by one, then
 * enables the result panel's button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BattleInfo : MonoBehaviour
{
	[SerializeField]
	private GameObject _backgroundObj;
	[SerializeField]
	private GameObject _battleSkillInfoTitleObj;
	[SerializeField]
	private Color _userNameColor;
	[SerializeField]
	private List<Text> _battleSkillTextList;
	[SerializeField]
	private List<GameObject> _animationObjList;
	[SerializeField]
	private float _offsetTime = 0.5f;

	/// <summary>
	/// Skill names in the order they were first added; each list's indices match the string keys of
	/// its save dictionary below.
	/// </summary>
	private List<string> _playerSkillNameList = new List<string>();
	private List<string> _supportSkillNameList = new List<string>();
	private List<string> _enemySkillNameList  = new List<string>();
	/// <summary>
	/// Saved form of _playerSkillNameList: keys "0", "1", ... map to names, which is the layout
	/// resetSkillNameList reads back.
	/// </summary>
	private Dictionary<string,object> _playerSkillNameSaveJson = new Dictionary<string, object>();
	private Dictionary<string,object> _supportSkillNameSaveJson = new Dictionary<string, object>();
	private Dictionary<string,object> _enemySkillNameSaveJson = new Dictionary<string, object>();

	private static readonly string USER_NAME_BEFORE = "■";

	public void setBattleInfo()
	{
		//バトルスキル情報の初期化
		for(int textCount = 0; textCount < _battleSkillTextList.Count; textCount++)
		{
			// Clearing every slot first means slots beyond the ones setSkillObj fills stay blank.
			_battleSkillTextList[textCount].text = string.Empty;
			_battleSkillTextList[textCount].color = Color.white;
		}

		//アニメーションを行うObjListを作成
		_animationObjList = new List<GameObject>();
		//バックグラウンドとタイトルを表示
		_animationObjList.Add(_backgroundObj);
		_animationObjList.Add(_battleSkillInfoTitleObj);

		//名前を入れるためのList
		List<string> playerNameStringList = new List<string>();
		List<string> enemyNameStringList = new List<string>();

		//UserName
		playerNameStringList.Add(USER_NAME_BEFORE + SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._battle_data_list._player_name);
		enemyNameStringList.Add(USER_NAME_BEFORE + SingletonMonoBehaviour<DalsaVio.BattleMasterMgr>.Instance._battle_data_list._enemy_name);

		//スキルリストを追加していく
		for(int playerSkillNumber = 0;playerSkillNumber < _playerSkillNameList.Count;playerSkillNumber++)
		{
			playerNameStringList.Add(_playerSkillNameList[playerSkillNumber]);
		}
		for(int enemySkillNumber = 0;enemySkillNumber < _enemySkillNameList.Count;enemySkillNumber++)
		{
			enemyNameStringList.Add(_enemySkillNameList[enemySkillNumber]);
		}

		//とりあえず暫定でスキルが無かった場合はなしを追加
		if(playerNameStringList.Count == 1) playerNameStringList.Add("なし");
		if(enemyNameStringList.Count == 1) enemyNameStringList.Add("なし");

		//スキルの名前をオブジェクトに入れていく
		setSkillObj(playerNameStringList,enemyNameStringList);

		//アニメーションをStartする
		StartCoroutine(startAnimation());
	}

	/// <summary>
	///	バトルスキルの情報を
	/// </summary>
	private void setSkillObj(List<string> playerSkillStringList, List<string> enemySkillStringList)
	{
		// dataNumber walks the Text slots across all three sections, so _battleSkillTextList must
		// hold at least player rows + 1, plus supporter rows + 2 when there are any, plus enemy
		// rows, or indexing throws. Example: a name and 2 player skills fill slots 0-2 and slot 3
		// is a blank gap. One supporter skill puts the header in 4, the skill in 5 and a gap in 6.
		// The enemy name and the placeholder then fill 7-8.
		int index = 0;
		int dataNumber = 0;
		//Playerのスキルオブジェクト生成
		for(index = 0; index < playerSkillStringList.Count;index++)
		{
			// The first row is the user name header, so only it gets _userNameColor.
			if(index == 0)
			{
				_battleSkillTextList[dataNumber].color = _userNameColor;
			}
			else
			{
				_battleSkillTextList[dataNumber].color = Color.white;
			}
			_battleSkillTextList[dataNumber].text = playerSkillStringList[index];
			_animationObjList.Add(_battleSkillTextList[dataNumber].gameObject);
			dataNumber++;
		}
		// The gap slot is emptied but not added to the animation list, so it never moves.
		_battleSkillTextList[dataNumber].text = string.Empty;
		dataNumber++;

		//サポーターのスキルオブジェクト生成
		if(_supportSkillNameList.Count > 0)
		{
			_battleSkillTextList[dataNumber].color = _userNameColor;
			_battleSkillTextList[dataNumber].text = USER_NAME_BEFORE + "サポーター";
			_animationObjList.Add(_battleSkillTextList[dataNumber].gameObject);
			dataNumber++;
			for(index = 0; index < _supportSkillNameList.Count;index++)
			{
				_battleSkillTextList[dataNumber].color = Color.white;
				_battleSkillTextList[dataNumber].text = _supportSkillNameList[index];
				_animationObjList.Add(_battleSkillTextList[dataNumber].gameObject);
				dataNumber++;
			}
			_battleSkillTextList[dataNumber].text = string.Empty;
			dataNumber++;
		}
		//Enemyのスキルオブジェクト生成
		for(index = 0; index < enemySkillStringList.Count;index++)
		{
			if(index == 0)
			{
				_battleSkillTextList[dataNumber].color = _userNameColor;
			}
			else
			{
				_battleSkillTextList[dataNumber].color = Color.white;
			}
			_battleSkillTextList[dataNumber].text = enemySkillStringList[index];
			_animationObjList.Add(_battleSkillTextList[dataNumber].gameObject);
			dataNumber++;
		}
	}

	/// <summary>
	/// Waits _offsetTime before each move, so with 0.5 and 9 objects the last one starts after 4.5
	/// seconds; the button is enabled right then, not when that slide ends. Every object in the
	/// list must carry a BattleInfoMoveScript.
	/// </summary>
	private IEnumerator<object> startAnimation()
	{
		for(int count = 0; count < _animationObjList.Count; count++)
		{
			yield return new WaitForSeconds(_offsetTime);
			_animationObjList[count].GetComponent<BattleInfoMoveScript>().startMove();
		}
		SingletonMonoBehaviour<DalsaVio.BattleGUIMgr>.Instance.getPanel<DalsaVio.ResultPanel2>().enableButtonObj();
	}

	/// <summary>
	/// バトルスキルの名前リストを追加する
	/// </summary>
	/// <param name="skillName"></param>
	public void addPlayerSkillNameList(string skillName)
	{
		// A duplicate returns early, so nothing is saved and the list is unchanged.
		for(int count = 0; count < _playerSkillNameList.Count; count++)
		{
			if(_playerSkillNameList[count] == skillName)
			{
				return;
			}
		}

		// The key is the index the name is about to take; the whole dictionary is re-saved for
		// each new name, and the in-memory list grows only after saving.
		_playerSkillNameSaveJson.Add(_playerSkillNameList.Count.ToString() , skillName);
		EncryptPlayerPrefs.setJsonObject(Defs.PLAYER_PREFS_KEY.USER_BATTLE_PLAYER_SKILL_NAME_LIST , _playerSkillNameSaveJson);
		_playerSkillNameList.Add(skillName);
	}

	/// <summary>
	/// Same flow as addPlayerSkillNameList, for supporter skills under their own prefs key.
	/// </summary>
	public void addSupportSkillNameList(string skillName)
	{
		for(int count = 0; count < _supportSkillNameList.Count; count++)
		{
			if(_supportSkillNameList[count] == skillName)
			{
				return;
			}
		}

		_supportSkillNameSaveJson.Add(_supportSkillNameList.Count.ToString() , skillName);
		EncryptPlayerPrefs.setJsonObject(Defs.PLAYER_PREFS_KEY.USER_BATTLE_SUPPORT_SKILL_NAME_LIST , _supportSkillNameSaveJson);
		_supportSkillNameList.Add(skillName);
	}

	/// <summary>
	/// Same flow as addPlayerSkillNameList, for enemy skills under their own prefs key.
	/// </summary>
	public void addEnemySkillNameList(string skillName)
	{
		for(int count = 0; count < _enemySkillNameList.Count; count++)
		{
			if(_enemySkillNameList[count] == skillName)
			{
				return;
			}
		}

		_enemySkillNameSaveJson.Add(_enemySkillNameList.Count.ToString() , skillName);
		EncryptPlayerPrefs.setJsonObject(Defs.PLAYER_PREFS_KEY.USER_BATTLE_ENEMY_SKILL_NAME_LIST ,_enemySkillNameSaveJson);
		_enemySkillNameList.Add(skillName);
	}

	public void resetSkillNameList()
	{
		// The loaded dictionaries replace the in-memory ones, so later adds continue their key
		// numbering.
		_playerSkillNameSaveJson = EncryptPlayerPrefs.getJsonObject(Defs.PLAYER_PREFS_KEY.USER_BATTLE_PLAYER_SKILL_NAME_LIST);
		_supportSkillNameSaveJson = EncryptPlayerPrefs.getJsonObject(Defs.PLAYER_PREFS_KEY.USER_BATTLE_SUPPORT_SKILL_NAME_LIST);
		_enemySkillNameSaveJson = EncryptPlayerPrefs.getJsonObject(Defs.PLAYER_PREFS_KEY.USER_BATTLE_ENEMY_SKILL_NAME_LIST);

		// Keys are read as "0" up to Count-1, and the names are appended to whatever the lists
		// already hold.
		for(int playerSkillNameListCount = 0;playerSkillNameListCount < _playerSkillNameSaveJson.Count;playerSkillNameListCount++)
		{
			_playerSkillNameList.Add(JsonObject.GetStringForKey(_playerSkillNameSaveJson, playerSkillNameListCount.ToString()));
		}

		for(int supportSkillNameListCount = 0;supportSkillNameListCount < _supportSkillNameSaveJson.Count;supportSkillNameListCount++)
		{
			_supportSkillNameList.Add(JsonObject.GetStringForKey(_supportSkillNameSaveJson, supportSkillNameListCount.ToString()));
		}
		for(int enemySkillNameListCount = 0;enemySkillNameListCount < _enemySkillNameSaveJson.Count;enemySkillNameListCount++)
		{
			_enemySkillNameList.Add(JsonObject.GetStringForKey(_enemySkillNameSaveJson, enemySkillNameListCount.ToString()));
		}
	}
}
