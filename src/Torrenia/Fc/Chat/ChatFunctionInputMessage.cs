/*
 * Wires a send button and a text field to the shared ChatFunctionModel. The button starts disabled
 * and is enabled only while the field holds text. A click hands the text to the model as a text
 * message and then empties the field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Chat
{
    public class ChatFunctionInputMessage : MonoBehaviour
    {
        [SerializeField]
        ButtonEx button;
        [SerializeField]
        private InputField inputField;
        private ChatFunctionModel chatFunctionModel;

        public void initialize(ChatFunctionModel model)
        {
            chatFunctionModel = model;
            button.interactable = false;
            button.onClick.AddListener(() =>
            {
                //送信するメッセージを登録する処理
                chatFunctionModel.setMessageToText(inputField.text);
                // Emptying the field fires onValueChanged, which disables the button again.
                inputField.text = string.Empty;
            });

            inputField.onValueChanged.AddListener((x) => { button.interactable = (!string.IsNullOrEmpty(inputField.text)); });
        }
    }
}
