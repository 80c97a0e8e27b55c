/*
 * Maps integer card attribute codes to the Element enum, to display names and to yes/no groupings
 * used in composition. The name table and the switch use the same integers as the enum values, so
 * a code read from data is handled the same way everywhere. The three predicates test fixed sets
 * of codes directly rather than going through the enum.
 */
using System.Collections.Generic;

//カード属性
public class CardElement
{
	public enum Element
	{
		Exp , // 0:経験値用
		Fighter , // 1:ファイター
		Speeder ,// 2:スピーダー
		AllRounder ,// 3:オールラウンダー
		Gurashu ,// 4:グラシュ
		DeluxeHp = 10,
		DeluxeAttack = 11,
		DeluxeDefense= 12,
		None = 100
	}

	//属性名称リスト
	private static readonly Dictionary<int, string> _elementNameList = new Dictionary<int, string>(){
		{0,"経験値用"},
		{1,"ファイター"},
		{2,"スピーダー"},
		{3,"オールラウンダー"},
		{10,"HP増加用"},
		{11,"攻撃力増加用"},
		{12,"防御力増加用"},
	};
	
	/// <summary>
	/// 属性名称を取得（存在しなければ空文字）
	/// </summary>
	public static string getElement(int type)
	{
		// Codes with no name entry, such as 4 or 100, give an empty string rather than throwing.
		if(! _elementNameList.ContainsKey(type)){ return string.Empty; }
		return _elementNameList[type];
	}
	
	public static Element getElementType(int type)
	{
		switch(type)
		{
		case 0:
			return Element.Exp;
		case 1:
			return Element.Fighter;
		case 2:
			return Element.Speeder;
		case 3:
			return Element.AllRounder;
		case 4:
			return Element.Gurashu;
		case 10:
			return Element.DeluxeHp;
		case 11:
			return Element.DeluxeAttack;
		case 12:
			return Element.DeluxeDefense;
		// Any unlisted code, including 100 for None, falls back to Exp, never None.
		default:
			return Element.Exp;
		}
	}

	public static string getElementTypeToString(int type)
	{
		return getElementType(type).ToString();
	}
	/// <summary>
	/// 合成ベースの候補にできる属性か
	/// </summary>
	public static bool isCompositionBaseElement(int type)
	{
		return (type == 1 || type == 2 || type == 3);
	}

	/// <summary>
	/// 他カードのために使われる属性か
	/// </summary>
	public static bool isOtherCardElement(int type)
	{
		// Exact negation of isCompositionBaseElement, so codes like 0, 4 or 10 return true here.
		return ! (type == 1 || type == 2 || type == 3);
	}
	
	/// <summary>
	/// 合成素材の候補にできる属性か
	/// </summary>
	public static bool isCompositionDxMaterialElement(int type)
	{
		return (type == 10 || type == 11 || type == 12);
	}
}
