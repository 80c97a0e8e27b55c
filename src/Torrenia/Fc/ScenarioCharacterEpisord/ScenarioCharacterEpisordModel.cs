using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Torrenia.Fc.ScenarioCharacterEpisord
{
    /// <summary>
    /// The character's episodes and the selected tab: the freed ones only, or all of them.
    /// </summary>
    public class ScenarioCharacterEpisordModel
    {
        private ScenarioCharacterEpisordInfo[] _infoList = new ScenarioCharacterEpisordInfo[0];
        private SelectionType _type = SelectionType.Freed;
        private Subject<SelectionType> _onUpdateTab = null;
        private Subject<ScenarioCharacterEpisordInfo> _onClickScenario = null;

        public SelectionType _Type
        {
            get { return _type; }
        }

        /// <summary>
        /// API取得情報の格納
        /// </summary>
        public void FetchScenarioList(ApiResult result)
        {
            var tmp = new List<ScenarioCharacterEpisordInfo>();
            foreach (var json in JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Scenario.SCENARIO_LIST))
            {
                var info = new ScenarioCharacterEpisordInfo();
                info.DeSerialize(json);
                tmp.Add(info);
            }
            _infoList = tmp.ToArray();
        }

        public ScenarioCharacterEpisordInfo[] GetAllInfos()
        {
            return _infoList;
        }

        /// <summary>
        /// 選択中のタブで表示するシナリオ
        /// </summary>
        public ScenarioCharacterEpisordInfo[] GetInfos()
        {
            return _type == SelectionType.Freed ? _infoList.Where(x => x._isFreed).ToArray() : _infoList;
        }

        public void UpdateType(SelectionType type)
        {
            _type = type;
            if (_onUpdateTab != null)
            {
                _onUpdateTab.OnNext(_type);
            }
        }

        public void clickScenario(ScenarioCharacterEpisordInfo info)
        {
            // With no subscriber yet, the subject does not exist and the click is dropped.
            if (_onClickScenario != null)
            {
                _onClickScenario.OnNext(info);
            }
        }

        public IObservable<SelectionType> OnUpdateTabAsObservable()
        {
            return _onUpdateTab ?? (_onUpdateTab = new Subject<SelectionType>());
        }

        public IObservable<ScenarioCharacterEpisordInfo> OnClickScenarioAsObservable()
        {
            return _onClickScenario ?? (_onClickScenario = new Subject<ScenarioCharacterEpisordInfo>());
        }
    }
}
