/*
 * Manages every BattleGUIBase panel in the scene by its concrete type. Awake collects the panels,
 * hides them at the origin, and maps each runtime type to its single instance. Callers then open,
 * close, query or fetch a panel by type. The open list records panels in the order they were
 * opened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DalsaVio
{
	public class BattleGUIMgr : SingletonMonoBehaviour <BattleGUIMgr>{
		
		private BattleGUIBase[] _panels;
		/// <summary>
		/// Opening a panel twice adds it twice, and each close removes only its first occurrence.
		/// </summary>
		private List<BattleGUIBase> _openGUIPanelStack = new List<BattleGUIBase>();
		private Dictionary <Type, BattleGUIBase> _panelDic;

		public override void Awake(){
			base.Awake();
			getPanels();
			initPanels();
			initDic();
		}

		// Panelオブジェクトの取得
		private void getPanels(){
			// FindObjectsOfType returns only active objects, so a panel must be active when Awake
			// runs to be managed.
			_panels = FindObjectsOfType <BattleGUIBase>();

		}

		// Panelを見えない状態にする
		private void initPanels(){
			foreach(BattleGUIBase panel in _panels){
				// Also hides every panel. From this point on, activeSelf is how the other methods
				// tell whether a panel is open.
				panel.gameObject.transform.localPosition = Vector3.zero; // 位置リセット
				panel.gameObject.SetActive(false); // パネルを非表示にする
			}
		}

		// 辞書作成
		private void initDic(){
			_panelDic = new Dictionary <Type,BattleGUIBase>();

			foreach(BattleGUIBase panel in _panels){
				// Two panels of the same class make Add throw here, outside any try, and the Awake
				// setup stops.
				_panelDic.Add(panel.GetType(),panel);
			}
		}

		/*
		 * T - GameObject
		 * GUIパネル用のゲームオブジェクトを、指定のパネルのクラスから探して、有効にします。
		 */
		public void open <T> () where T:BattleGUIBase{

			// Exceptions thrown by OnOpen are caught and logged, so the panel may stay active
			// without being added to the open list.
			try{

				if(_panelDic.ContainsKey(typeof(T))){

					BattleGUIBase panel = _panelDic[typeof(T)];
					panel.gameObject.SetActive (true);
					panel.OnOpen();
					_openGUIPanelStack.Add(panel);
				}else{
					Debug.LogError("Panel Not Found : " + typeof(T).Name);
				}

			}catch(Exception ex){
				Debug.LogError(string.Empty + ex.ToString());
			}

		}

		/*
		 * 各GUIパネルの親にあたるクラスBattleGUIBaseを指定し、
		 * クローズします。
		 */
		public void close(BattleGUIBase _panel){
			try{

				if(_panelDic.ContainsKey(_panel.GetType())){

					// Looked up by the argument's type, so the registered instance of that type is
					// closed even if a different object was passed.
					BattleGUIBase panel = _panelDic[_panel.GetType()];

					// A panel that is not open is only logged; OnClose still runs and the panel is
					// deactivated.
					if(! panel.gameObject.activeSelf)Debug.LogError("オープンしていないパネルをクローズしています :" + _panel.name);

					panel.OnClose();


					panel.gameObject.SetActive (false);
					_openGUIPanelStack.Remove(panel);
				}else{
					Debug.LogError("Panel Not Found : " + _panel.name);
				}

			}catch(Exception ex){
				Debug.LogError(string.Empty + ex.ToString());
			}
		}

		/*
		 * T - GameObject
		 * GUIパネル用のゲームオブジェクトを、指定のパネルのクラスから探して、クローズします。
		 */
		public void close <T> ()where T:BattleGUIBase{

			try{

				if(_panelDic.ContainsKey(typeof(T))){

					BattleGUIBase panel = _panelDic[typeof(T)];

					if(! panel.gameObject.activeSelf)Debug.LogError("オープンしていないパネルをクローズしています :" + panel.name);

					panel.OnClose();

					panel.gameObject.SetActive (false);
					_openGUIPanelStack.Remove(panel);
				}else{
					Debug.LogError("Panel Not Found : " + typeof(T).Name);
				}

			}catch(Exception ex){
				Debug.LogError(string.Empty + ex.ToString());
			}
			
		}

		/*
		 * 指定したタイプのパネルを返します。
		 * **注意点**
		 * 管理しやすい名称にするためパネルの名前とそのスクリプトの名前を同じにしなければならない。
		 */
		public T getPanel <T>()where T : BattleGUIBase{

			if(_panelDic.ContainsKey(typeof(T))){

				BattleGUIBase panel = _panelDic[typeof(T)];
				// Returns null when the type is not registered, so callers must check before use.
				return (T)panel;

			}else{

				Debug.LogError("Panel Not Found : " + typeof(T).Name);
				return  null;

			}
		}

		/*
		 * 指定したタイプのパネルがオープンしていればtrue  
		 */
		public bool isOpen<T>()where T:BattleGUIBase{
			
			if(_panelDic.ContainsKey(typeof(T))){
				
				BattleGUIBase panel = _panelDic[typeof(T)];
				return panel.gameObject.activeSelf;
				
			}else{
				
				Debug.LogError("Panel Not Found : " + typeof(T).Name);
				return false;	
				
			}
		}

		public void closeAllPanelWithoutFade(){
			
			for(int i = 0; i < _panels.Length;i++){
				
				if(_panels[i].gameObject.activeSelf){

					// Panels that carry a FadeInOutPanel component are skipped and left open.
					// Every other active panel goes through close, so its OnClose runs.
					if(_panels[i].GetComponent<FadeInOutPanel>()){
						continue;
					}else{
						close(_panels[i]);
					}
				}
			}

		}

	}
}
