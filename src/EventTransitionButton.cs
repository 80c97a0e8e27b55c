/*
 * Sets a button's label and click action from an event type. Two dictionaries map each type to a
 * label and to a scene change, and set reads both.
 */
using Torrenia.Fc;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

[RequireComponent(typeof(ButtonEx))]
public class EventTransitionButton : MonoBehaviour {
	[SerializeField]
	Text _text;
	ButtonEx _transitionButton;
	static readonly Dictionary<EventModel.EventType, string> _nameList = new Dictionary<EventModel.EventType, string>()
	{
		{EventModel.EventType.APEvent, "クエストへ"},
		{EventModel.EventType.BPEvent, "ユーザーバトルへ"},
		{EventModel.EventType.RaidPointEvent, "イベントクエストへ"},
		{EventModel.EventType.BattleVictoryPointEvent, "ユーザーバトルへ"}
	};
	Dictionary<EventModel.EventType, UnityAction> actionList = new Dictionary<EventModel.EventType, UnityAction>()
	{
		{EventModel.EventType.APEvent, changeQuestScene},
		{EventModel.EventType.BPEvent, changeBattleScene},
		{EventModel.EventType.RaidPointEvent, changeRaidScene},
		{EventModel.EventType.BattleVictoryPointEvent, changeBattleScene}
	};
	private void Start()
	{
		// The button is fetched in Start, so set must not be called before Start has run.
		_transitionButton = gameObject.GetComponent<ButtonEx>();
	}

	/// <summary>
	/// A type missing from either dictionary throws KeyNotFoundException, and each call adds
	/// another listener while keeping the earlier ones.
	/// </summary>
	public void set(EventModel.EventType type)
	{
		_text.text = _nameList[type];
		_transitionButton.onClick.AddListener(actionList[type]);
	}

	static void changeQuestScene()
	{
		// The quest selection type is stored in the cache before the scene push, so the quest
		// scene opens on normal quests; changeRaidScene does the same with event quests.
		Cache.getInstance().set(DefsCache.Quest.START_QUEST_VIEW, Torrenia.Fc.QuestSelection.SelectionType.NormalQuest);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
	}

	static void changeRaidScene()
	{
		Cache.getInstance().set(DefsCache.Quest.START_QUEST_VIEW, Torrenia.Fc.QuestSelection.SelectionType.EventQuest);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
	}

	static void changeBattleScene()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleSelectOpponent);
	}
}
