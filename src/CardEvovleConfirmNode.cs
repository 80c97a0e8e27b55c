/*
 * A NodeObject whose create, createNone and press handlers all have empty bodies, so a node of
 * this type binds no data and reacts to no input.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// カード進化完了ダイアログView用ノード
/// </summary>
public class CardEvovleConfirmNode : NodeObject
{
    public override void create(object obj, List<UnityAction<object>> callBackList)
    {
    }

    public override void createNone()
    {
    }

    /// <summary>
    /// 長押しされたとき
    /// </summary>
    public void OnLongPressed()
    {
    }

    /// <summary>
    /// 短押しされたとき
    /// </summary>
    public void OnShortPressed()
    {
    }
}
