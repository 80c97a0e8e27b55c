/*
 * Fills one rule entry and sizes its body text and layout height to fit the content.
 */
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc;

public class RuleItemView : MonoBehaviour {

    [SerializeField]
    Text titleText;
    [SerializeField]
    Text bodyText;

    [SerializeField]
    LayoutElement element;

    public void Initialize(string title, string text)
    {
        titleText.text = title;
        bodyText.text = text;
        bodyText.rectTransform.sizeDelta = new Vector2(bodyText.rectTransform.sizeDelta.x, bodyText.preferredHeight);
        bodyText.transform.localPosition = new Vector3(bodyText.transform.localPosition.x, bodyText.rectTransform.rect.height / 2, bodyText.transform.localPosition.z);

        // Layout height is a fixed 60 plus the fitted body, so a 120-high body gives a minimum of
        // 180.
        element.minHeight = 60 + bodyText.rectTransform.rect.height;
    }
}
