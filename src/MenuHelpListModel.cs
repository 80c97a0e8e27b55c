/*
 * Builds a two-level lookup of help text from the help CSV asset, grouping entries by title and
 * then keying them by subtitle.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuHelpListModel {
	//タブをキー、subtitleをキーに持つ詳細文
	public Dictionary<string, Dictionary<string, string>> _dic { get; private set; }

	public MenuHelpListModel () {
		_dic = new Dictionary<string, Dictionary<string, string>> ();

		TextAsset ta = AssetBundleManager.getTextAsset( Defs.AssetBundleCsvName.help );

		MenuHelpCsvListModel csvListModel = new MenuHelpCsvListModel( ta );

		foreach ( MenuHelpCsvDetailModel detailModel in csvListModel._list ) {
			if ( !_dic.ContainsKey( detailModel._title )  ) {
				_dic.Add( detailModel._title, new Dictionary<string, string>() );
			}

			// When a title and subtitle pair repeats, the first detail read is kept and any later
			// ones are dropped.
			if ( !_dic[ detailModel._title ].ContainsKey( detailModel._subtitle ) ) {
				_dic[ detailModel._title ].Add( detailModel._subtitle, detailModel._detail );
			}
		}
	}
}
