/*
 * Splits a dialogue string into chunks of up to 13 characters and spawns one prefab instance per
 * chunk under this object, passing each chunk to its SerifText. Assigning _SetText destroys the
 * previous assignment's instances before building new ones, so only the latest text is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BookSerifView : MonoBehaviour 
{
	[SerializeField]
	private GameObject _prefab;

	private List<GameObject> _objectList = new List<GameObject>();

	// セリフ流し込む
	public string _SetText
	{
		set
		{
			deleteObject ();
			createText (value);
		}
	}

	// 文字列をつくる
	private void createText(string text)
	{
		var parent = this.gameObject.transform;

		// 文字列毎 //
		var strList = new List<string> ();	// その文字列達を纏めたリスト
		int i, j;
		// At most 13 chunks of 13 characters are made, so only the first 169 characters appear;
		// for example, 30 characters give the chunks 0-12, 13-25 and 26-29.
		for (i = 0; i < 13; i++) {
			j = 13 * i;
			if (text.Length <= j) {
				// もう次の文字列なし
				break;
			}
			if (text.Length < (j + 13)) {
				strList.Add (text.Substring (j));
			} else {
				strList.Add (text.Substring (j, 13));
			}
		}

		// 文字列毎に //
		foreach (var t in strList) {
			// それぞれの文字列をインスタンス //
			var g = GameObject.Instantiate (this._prefab);
			RectTransform rectTransform	= g.GetComponent<RectTransform> ();
			rectTransform.SetParent(parent, false);
			g.GetComponent<SerifText> ()._SetText = t;
			_objectList.Add (g);
		}
	}

	// オブジェクト一気削除
	private void deleteObject()
	{
		// Destroy only marks each object for removal. Clearing the list keeps the next assignment
		// from destroying the same objects again.
		if (this._objectList != null) {
			foreach (var g in _objectList) {
				Destroy (g);
			}
			_objectList.Clear ();
		}
	}
}
