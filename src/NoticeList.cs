/*
 * Pairs the notice banner slots by index with the sprite list cached under "bannerimage". Slots
 * beyond the number of cached sprites are hidden; for example, with 2 sprites and 4 slots, the
 * last two are hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NoticeList : MonoBehaviour {

	[SerializeField]
	private List<GameObject> _objNoticeList;

	private List<Sprite> _imageList = new List<Sprite>();

	IEnumerator Start(){
		this._imageList = Cache.getInstance().get("bannerimage") as List<Sprite>;
		int count = 0;
		foreach(var notice in _objNoticeList){
			if(this._imageList.Count > count){
				notice.GetComponent<Image>().sprite = this._imageList[count];
			}else{
				notice.gameObject.SetActive(false);
			}
			count++;
		}
		yield return _imageList;
	}

}
