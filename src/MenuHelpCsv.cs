/*
 * Parses a help CSV text asset into rows. Each line is split on commas, and columns 0, 1 and 2
 * become title, subtitle and detail, with a missing column read as empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuHelpCsv {
	public readonly int _titleIndex    = 0;
	public readonly int _subtitleIndex = 1;
	public readonly int _detailIndex   = 2;
}

public class MenuHelpCsvListModel {
	public List<MenuHelpCsvDetailModel> _list { get; private set; }

	public MenuHelpCsvListModel(TextAsset textAsset) {
		var csvTextDataList = Common.StringRelation.splitLineFeedCode(textAsset.text);

		_list = new List<MenuHelpCsvDetailModel>();
		foreach(string str in csvTextDataList) {
			_list.Add(new MenuHelpCsvDetailModel(str));
		}
	}
}

public class MenuHelpCsvDetailModel : MenuHelpCsv {
	public string _title    { get; private set; }
	public string _subtitle { get; private set; }
	public string _detail   { get; private set; }

	public MenuHelpCsvDetailModel(string text) {
		// Newlines are removed before the split, and columns after the third are dropped. "A,B"
		// gives title A, subtitle B and an empty detail, while a comma inside the detail cuts it
		// short.
		string replaceText = text.Replace("\n", string.Empty);
		var csvDetailData  = replaceText.Split(',');

		_title    = csvDetailData.Length <= _titleIndex ?    string.Empty : csvDetailData[_titleIndex];
		_subtitle = csvDetailData.Length <= _subtitleIndex ? string.Empty : csvDetailData[_subtitleIndex];
		_detail   = csvDetailData.Length <= _detailIndex ?  string.Empty : csvDetailData[_detailIndex];
	}
}
