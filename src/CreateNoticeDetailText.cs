/*
 * Shows a notice detail text block by copying the text and its TextAnchor alignment from a
 * CreateNoticeDetailTextModel in create; createNone hides the node, and the action list passed to
 * create is not used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Torrenia.Fc;

public class CreateNoticeDetailText : NodeObject
{
    #region EDITOR
    [SerializeField]
    Text _objText;

    [SerializeField]
    GameObject _objNode;
    #endregion

    public override void create(object obj, System.Collections.Generic.List<UnityEngine.Events.UnityAction<object>> actionList)
    {
        CreateNoticeDetailTextModel model = obj as CreateNoticeDetailTextModel;
        _objText.text = model._text;
        _objText.alignment = model._alignment;

    }
    public override void createNone()
    {
        _objNode.SetActive(false);
    }
}
