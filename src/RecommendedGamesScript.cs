/*
 * Fills two menu labels with the first two recommended games, and opens the chosen game when a
 * menu button is pressed. Awake subscribes to the native bridge's recommended-games stream, and
 * each emission stores the app IDs that MenuRecommended1 and MenuRecommended2 later pass to
 * OpenRecommendedGame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TORVATRA.Unity;
using UniRx;

[Obsolete]
public class RecommendedGamesScript : MonoBehaviour
{
    /// <summary>
    /// Stays null until an emission holds at least one game; appId2 needs at least two.
    /// </summary>
    private string appId1;
    private string appId2;

    // Use this for initialization
    void Awake()
    {
        SdkPlugin
            .nativeBridge
            .GetRecommendedGamesAsObservable()
            .Subscribe(games =>
        {
            if (games.Count > 0)
            {
                appId1 = games[0].appId;
                GameObject.Find("RecommendedLabel1").GetComponent<Text>().text = games[0].title;
            }

            if (games.Count > 1)
            {
                appId2 = games[1].appId;
                GameObject.Find("RecommendedLabel2").GetComponent<Text>().text = games[1].title;
            }
        }
        ).AddTo(this);
    }

    public void MenuRecommended1()
    {
        SdkPlugin.nativeBridge.OpenRecommendedGame(appId1);
    }

    public void MenuRecommended2()
    {
        SdkPlugin.nativeBridge.OpenRecommendedGame(appId2);
    }
}
