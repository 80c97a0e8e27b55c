using System;
using UnityEngine;
using Modules.UI.VirtualScroll;
using UniRx;
using UnityEngine.UI;
using Extensions;

namespace Torrenia.Fc.ScenarioCharacterEpisord
{
    /// <summary>
    /// キャラクターエピソード用スクロールビュー
    /// Lists the episodes of the selected tab and follows tab changes.
    /// </summary>
    public class ScenarioCharacterEpisordScrollView : VirtualScroll<ScenarioCharacterEpisordInfo>
    {
        [SerializeField]
        private Text _emptyContentsText;

        private ScenarioCharacterEpisordModel _model;

        protected override ScenarioCharacterEpisordInfo[] Contents
        {
            get { return _model.GetInfos(); }
        }

        /// <summary>
        /// The returned observable completes when the first setup is done; the caller yields on it.
        /// </summary>
        public IObservable<Unit> Initialize(ScenarioCharacterEpisordModel model)
        {
            _model = model;

            OnCreateItemAsObservable()
                .Subscribe(x => {
                    // Each item receives the model once, when it is created.
                    x.GetComponent<ScenarioCharacterEpisordScrollItemView>().setModel(_model);
                })
                .AddTo(this);

            _model.OnUpdateTabAsObservable()
                .Subscribe(_ => {
                    _emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
                    UpdateContents().ToYieldInstruction();
                })
                .AddTo(this);

            _emptyContentsText.gameObject.SetActive(Contents.IsEmpty());

            return SetupContents();
        }
    }
}
