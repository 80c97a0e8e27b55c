/*
 * Pushes the QuestAnim scene when Test is called; Start and Update do nothing.
 */
using UnityEngine;

public class TestTrainingStage : MonoBehaviour
{
	public TestTrainingStage()
	{
	}

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	public void Test(){
		// 通信する場合は、Cacheに保存する
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);
	}
}
