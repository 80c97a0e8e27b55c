/*
 * Keeps the parsed character list for the character select screen and splits it into groups of
 * three for the scroll rows. Card selections are passed to subscribers through a subject that is
 * created lazily. FetchScenarioCharaList must run before GetThumbnailListInfos, which reads the
 * stored list.
 */
using System;
using System.Collections.Generic;
using UniRx;
using System.Linq;
namespace Torrenia.Fc.ScenarioCharacter
{
    public class ScenarioCharacterModel
    {
        /// <summary>
        /// ボタン一式を格納する用の変数
        /// </summary>
        private ScenarioCharacterInfo[] _charaInfoList;
        private Subject<int>        _changeSceneToSelectEpisord           = null;

        /// <summary>
        /// 解放
        /// </summary>
        public void clear()
        {
            CommonObject.Instance._ThumbnailSpriteManager.clear();
        }


        /// <summary>
        /// API取得情報の格納 scenario_character/select.exe
        /// </summary>
        public void FetchScenarioCharaList( List<Dictionary<string, object>> charaJson )
        {
            var tmp = new List<ScenarioCharacterInfo>();

            foreach(var json in charaJson)
            {
                var info = new ScenarioCharacterInfo();
                info.DeSerialize(json);
                tmp.Add(info);
            }
            // Replaces any earlier list completely.
            _charaInfoList = tmp.ToArray();
        }

        /// <summary>
        /// 各プレハブで格納するための情報を作成
        /// </summary>
        public ScenarioCharacterSelectInfoList[] GetThumbnailListInfos()
        {
            var SelectlInfoList = new List<ScenarioCharacterSelectInfoList>();
            var AllList = _charaInfoList.ToArray();
            var count = 0;

            // Groups the list in threes. For example, 7 characters give rows of 3, 3 and 1, and 0
            // characters give an empty array.
            while (AllList.Length > count)
            {
                var list = new List<ScenarioCharacterInfo>();
                for (var i = 0; i < 3; i++)
                {
                    if ( AllList.Length <= count )
                    {
                        break;
                    }

                    list.Add(AllList[count]);
                    count++;
                }
                var SelectlInfo = new ScenarioCharacterSelectInfoList();
                SelectlInfo.setInfo(list.ToArray());
                SelectlInfoList.Add(SelectlInfo);
            }
            return SelectlInfoList.ToArray();
        }

        public void changeScene(int cardId)
        {
            // If OnClickAsObservable has never been called, the subject does not exist and the
            // selection is dropped. Selections are not buffered.
            if (_changeSceneToSelectEpisord != null)
            {
                _changeSceneToSelectEpisord.OnNext(cardId);
            }
        }

        public IObservable<int> OnClickAsObservable()
        {
            // The subject is created on the first call, and every later call returns that same
            // subject.
            return _changeSceneToSelectEpisord ?? ( _changeSceneToSelectEpisord = new Subject<int>() );
        }
    }
}
