/*
 * Base panel with empty open and close hooks; CloseSelf asks BattleGUIMgr to close this panel.
 */
using UnityEngine;

namespace DalsaVio
{
	public class BattleGUIBase : MonoBehaviour {

		public virtual void OnOpen(){
			
		}

		public virtual void OnClose(){
			
		}

		protected void CloseSelf(){
			SingletonMonoBehaviour<BattleGUIMgr>.Instance.close(this);
		}
	}
}
