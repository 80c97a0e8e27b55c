using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// パネルガチャの表示: one panel per reward of the sheet, already won panels shown open. In
/// StartAnimation the panel drawn now opens (a tap skips it); then _animationSubject tells that
/// the bonus popup may open.
/// </summary>
public class PanelGachaViewController : MonoBehaviour {
	[SerializeField] private Transform _panelParent;
	[SerializeField] private GameObject _panelPrefab;

	/// <summary>パネルを開く演出の終了</summary>
	public Subject<Unit> _animationSubject = new Subject<Unit>();

	private PanelGachaModel _model;
	private Animator _openPanel;
	private bool _isSkip;

	/// <summary>
	/// シートのパネルを生成
	/// </summary>
	public void createPanel(PanelGachaModel model){
		_model = model;
		foreach (RewardModel reward in model.panel_list) {
			GameObject panel = Instantiate (_panelPrefab, _panelParent, false);
			panel.name = "Panel" + reward.panel_id;
			panel.GetComponentInChildren<Text> ().text = reward.title;
			Animator animator = panel.GetComponent<Animator> ();
			if (reward.panel_id == model.opne_panel_id) {
				_openPanel = animator;
			} else if (reward.is_get) {
				animator.Play ("Opened");
			}
		}
	}

	public IEnumerator StartAnimation(){
		if (_openPanel != null) {
			_openPanel.Play ("Open");
			do {
				yield return null;
			} while (!_isSkip && _openPanel.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f);
			_openPanel.Play ("Opened");
		}
		// The bonus popup opens only when the draw came with a dialog.
		if (_model.dialog_list != null) {
			_animationSubject.OnNext (Unit.Default);
		}
	}

	/// <summary>
	/// 画面タップで演出をスキップ
	/// </summary>
	public void AnimationStop(Unit unit){
		_isSkip = true;
	}
}
