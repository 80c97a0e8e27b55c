using UnityEngine;
using Api;
using UniRx;
using TORVATRA.Unity;
using System;
using System.Collections;

namespace Torrenia.Fc.Circle
{
    /// <summary>
    /// Sends text to the platform moderation service and stores the text id it returns, keyed by
    /// the kind of text.
    /// </summary>
    public class TorvatraCorrespondence : MonoBehaviour
    {
        [SerializeField] private TorvatraErrorPopup errorPopupObj = null;    //dmm通信エラー処理オブジェクト

        /// <summary>
        /// One shared success flag serves every kind of text, so only one send may wait at a time.
        /// </summary>
        public TorvatraCorrespondenceModel torvatraModel = new TorvatraCorrespondenceModel();
   
        /// <summary>
        /// ErrorPopupの初期化
        /// </summary>
        public void ErrorPopupInit()
        {
            errorPopupObj.Initialize();
        }

        /// <summary>
        /// DMMエラー時呼び出し
        /// </summary>
        public void StartErrorPopup()
        {
            errorPopupObj.StartOpenAnimation();
        }

        /// <summary>
        /// テキストデータをDMMに送る
        /// </summary>
        /// <returns>The text data to torvatra.</returns>
        /// <param name="type">Type.</param>
        /// <param name="sendText">Send text.</param>
        public IEnumerator SendTextDataToTorvatra(SendTextType type, string sendText)
        {
            UserText userText = null;

            // On a successful response with no entry, or on an error, the flag is never set, so
            // the wait below never ends.
            RestApiHelper.Request.PostInspection(sendText)
            .Subscribe(result => 
            { 
                userText = result.GetFirstEntry();
                if(userText != null)
                {
                    torvatraModel.IsSucces = true;
                }
            }, 
            ex => 
            {
                errorPopupObj.StartOpenAnimation();
            });
            //テキストIDが取れるまで待つ
            yield return new WaitWhile(() => torvatraModel.IsSucces != true);

            //テキストIDを格納
            SetResponseTextId(type, userText.textId);
            
            //成功フラグをfalseに戻す
            torvatraModel.IsSucces = false;
            // The flag is reset after storing the id so the next send waits afresh.
            yield return null;
        }

        /// <summary>
        /// テキストIDをセットする
        /// </summary>
        /// <param name="type">送信データタイプ</param>
        /// <param name="textId">テキストID</param>
        private void SetResponseTextId(SendTextType type,string textId)
        {
            // Types not listed here are ignored and their id is not stored.
            switch(type)
            {
                case SendTextType.ChatText:
                    torvatraModel.ChatTextId = textId;
                    break;

                case SendTextType.CircleNameText:
                    torvatraModel.CircleNameTextId = textId;
                    break;

                case SendTextType.CircleCommentText:
                    torvatraModel.CircleCommentTextId = textId;
                    break;
            }
        }

        /// <summary>
        /// コールバック開始
        /// </summary>
        /// <param name="selectFunctionName">Select function name.</param>
        /// <param name="sendMessage">Send message.</param>
        public IEnumerator StartSendDataToTorvatraWebgl(string selectFunctionName, string sendMessage)
        {
            //送信
            Application.ExternalCall(selectFunctionName, sendMessage);
            //テキストIDが取れるまで待つ
            yield return new WaitWhile(() => torvatraModel.IsSucces != true);
            //成功フラグをfalseに戻す
            torvatraModel.IsSucces = false;
        }

        /// <summary>
        /// サークル名のテキストIDを受け取る
        /// </summary>
        /// <param name="textId"></param>
        public void GetCircleNameTextId(object textId)
        {
            // Called from the page in the WebGL build; setting the flag releases the wait in
            // StartSendDataToTorvatraWebgl.
            torvatraModel.CircleNameTextId = textId.ToString();
            torvatraModel.IsSucces = true;
        }

        /// <summary>
        /// サークル説明文のテキストIDを受けとる
        /// </summary>
        /// <param name="textId">Text identifier.</param>
        public void GetCircleCommentTextId(object textId)
        {
            torvatraModel.CircleCommentTextId = textId.ToString();
            torvatraModel.IsSucces = true;
        }

        /// <summary>
        /// チャットテキストIDを受けとる
        /// </summary>
        /// <param name="textId">Text identifier.</param>
        public void GetChatTextId(object textId)
        {
            torvatraModel.ChatTextId = textId.ToString();
            torvatraModel.IsSucces = true;
        }
    }
}
