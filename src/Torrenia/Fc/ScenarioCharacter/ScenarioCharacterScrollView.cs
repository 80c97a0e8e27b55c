using System;
using Modules.UI.VirtualScroll;
using UniRx;

namespace Torrenia.Fc.ScenarioCharacter
{
    /// <summary>
    /// キャラクター選択用スクロールビュー
    /// One row of up to three character buttons per item.
    /// </summary>
    public class ScenarioCharacterScrollView : VirtualScroll<ScenarioCharacterSelectInfoList>
    {
        private ScenarioCharacterModel _model;
        private ScenarioCharacterSelectInfoList[] _contents;

        protected override ScenarioCharacterSelectInfoList[] Contents
        {
            get { return _contents; }
        }

        /// <summary>
        /// The returned observable completes when the first setup is done; the caller yields on it.
        /// </summary>
        public IObservable<Unit> Initialize(ScenarioCharacterModel model)
        {
            _model = model;
            _contents = _model.GetThumbnailListInfos();

            OnCreateItemAsObservable()
                .Subscribe(x => {
                    // The model must reach the item before its Initialize makes the buttons.
                    x.GetComponent<ScenarioCharacterScrollItemView>().setModel(_model);
                })
                .AddTo(this);

            return SetupContents();
        }
    }
}
