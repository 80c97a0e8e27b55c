/*
 * Shows a one-message preview of the circle bulletin board on the home screen, fed by the chat
 * model that the home screen has already filled. Initialize stores the model, wires the bulletin
 * board and reload buttons and renders the given message. Reload refetches the board and renders
 * its last entry again. The whole object is hidden when there is no message or the message is too
 * old.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.Chat;

namespace Torrenia.Fc.Circle
{
/// <summary>
/// 閲覧チャットビュー.
/// </summary>
public class CircleHomeChatView : MonoBehaviour
{
    [SerializeField]
	private Torrenia.Fc.Test.Thumbnail.Thumbnail thumbnail;
    [SerializeField]
    private ButtonEx toBulletinBoardButton;
    [SerializeField]
    private ButtonEx ReloadButton;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text messageText;
    [SerializeField]
    private Image stampImage;

    ChatFunctionModel chatFunctionModel;

    public void Initialize(ChatFunctionModel model, ChatMessageInfo info)
    {
        chatFunctionModel = model;

        toBulletinBoardButton.onClick.AddListener(() =>
        {
            // Before moving to the bulletin board, the current scene is stored as the back scene.
            // Enum.Parse throws if the recent scene name is not a SceneManager.Scenes member.
            Cache.getInstance().set(DefsCache.BackScene.BACK_SCENE, (SceneManager.Scenes)Enum.Parse(typeof(SceneManager.Scenes), SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName()));
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleBulletinBoard);
        });
        ReloadButton.onClick.AddListener(() =>
        {
            StartCoroutine(UpdateView());
        });
        UpdateInfo(info);
    }
  
    private void UpdateInfo(ChatMessageInfo info)
    {
        if (info == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // The view is hidden when more than seven days have passed since the message time. At
            // 8 days TotalDays is 8 and the view is hidden, while exactly 7 days still shows it.
            var elapsedTime = DateTime.Now.Subtract(info._Time);
            if (elapsedTime.TotalDays > 7)
            {
                gameObject.SetActive(false);
            }
            else
            {
                nameText.text = info._Name;
                thumbnail.View.SetThumbnail(ItemType.Card, info._CardId, false, true).ToYieldInstruction();

                // A message whose text is exactly "Stamp" is shown as the stamp sprite looked up
                // by group and stamp id, and the text label is hidden; any other text hides the
                // stamp image.
                if (info._Message == "Stamp")
                {
                    messageText.gameObject.SetActive(false);
                    stampImage.gameObject.SetActive(true);
                    stampImage.sprite = CommonObject.Instance._ChatAssetBundleManager.getStampSprite(info._GroupId, info._StampId);
                }
                else
                {
                    stampImage.gameObject.SetActive(false);
                    messageText.gameObject.SetActive(true);
                    messageText.text = info._Message;
                }
            }
        }
    }
    /// <summary>
    /// Refetches the board through the shared chat model and renders its last message, or hides the
    /// view when the list is empty.
    /// </summary>
    private System.Collections.IEnumerator UpdateView()
    {
        yield return chatFunctionModel.FetchBulletinBoardSystem().ToYieldInstruction();
        var infos = chatFunctionModel._ChatMessageScrollItemViewModel.GetChatMessageInfos();

        if (infos.Length > 0)
        {
            var lastChatIndex = infos.Length - 1;
            UpdateInfo(infos[lastChatIndex]);
        }
        else
        {
            UpdateInfo(null);
        }
    }
}
}
