/*
 * Builds a UI Text on this GameObject from a CreateTextModel. The static helpers produce a
 * dictionary keyed by the CreateTextKeys names, which are the same keys
 * CreateTextModel.DeSerialize reads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class CreateText : NodeObject
{
    /// <summary>
    /// ToString on these members gives their exact names, and those names are the dictionary keys,
    /// so renaming a member changes its key.
    /// </summary>
    public enum CreateTextKeys
    {
        text,
        alignment,
        fontSize,
    }

    public CreateText()
    {
    }

    public override void create(object obj, List<UnityAction<object>> callBackList)
    {
        var model = obj as CreateTextModel;
        // The Text must be added here, before the lines below fetch it with GetComponent.
        gameObject.AddComponent<Text>();
        // The as cast leaves the font null if the resource is missing or is not a Font.
        gameObject.GetComponent<Text>().font = Resources.Load(DefsClient.FontPaths.FOT_RODINNTLGPRO_DB) as Font;
        // The font size comes from the model's _fontSize.
        gameObject.GetComponent<Text>().fontSize = model._fontSize;
        gameObject.GetComponent<Text>().color = Defs.DEFAULT_FONT_COLOR;
        gameObject.GetComponent<Text>().alignment = model._alignment;
        gameObject.GetComponent<Text>().text = model._text;
        // With best fit off, the max and min sizes below have no effect unless best fit is turned
        // on later.
        gameObject.GetComponent<Text>().resizeTextForBestFit = false;
        gameObject.GetComponent<Text>().resizeTextMaxSize = Defs.DEFAULT_FONT_SIZE;
        gameObject.GetComponent<Text>().resizeTextMinSize = 10;
        gameObject.GetComponent<RectTransform>().SetParent(gameObject.transform, false);
    }

    public override void createNone()
    {
        Lg.d("生成しないことはないので通過しません!");
    }

    /// <summary>
    /// The overloads chain: a missing alignment becomes Defs.ALIGNMENT_LEFT and a missing size
    /// becomes Defs.DEFAULT_FONT_SIZE.
    /// </summary>
    public static Dictionary<string, object> createPopupText(string text)
    {
        return createPopupText(text, Defs.ALIGNMENT_LEFT);
    }
    public static Dictionary<string, object> createPopupText(string text, string alignment)
    {
        return createPopupText(text, alignment, Defs.DEFAULT_FONT_SIZE);
    }
    public static Dictionary<string, object> createPopupText(string text, string alignment, int fontSize)
    {
        // A null or empty alignment also falls back to left, so createPopupText(text, "") gives
        // the same dictionary as createPopupText(text).
        string _alignment = (alignment == null || alignment == string.Empty) ? Defs.ALIGNMENT_LEFT : alignment;
        return new Dictionary<string, object>
        {
            { CreateTextKeys.text.ToString(), text },
            { CreateTextKeys.alignment.ToString(), _alignment},
            { CreateTextKeys.fontSize.ToString(), fontSize},
        };
    }
}
