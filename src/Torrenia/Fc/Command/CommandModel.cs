/*
 * Holds the secret commands the server knows. CommandModel serves two roles: its public fields are
 * the shape of each entry in the JSON array, and its infoList collects those entries as
 * CommandInfo records. CommandPopup reads and updates those records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.Command
{
    /// <summary>
    /// コマンド用情報
    /// </summary>
    public class CommandInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="commandId">Command id.</param>
        /// <param name="inputFlag">Input flag.</param>
        /// <param name="commandData">Command data.</param>
        public CommandInfo(int commandId, bool inputFlag, string commandData)
        {
            CommandId = commandId;
            IsInputFlag = inputFlag;
            CommandData = commandData;
        }

        /// <summary>
        /// コマンドID
        /// </summary>
        /// <value>The command id.</value>
        public int CommandId { get; private set; }
        /// <summary>
        /// Is Input flag
        /// </summary>
        /// <value>Input flag</value>
        public bool IsInputFlag { get; set; }
        /// <summary>
        /// Command data
        /// </summary>
        /// <value>Command data</value>
        public string CommandData { get; private set; }
    }

	public class CommandModel
	{
        /// <summary>
        /// Field names match the keys of each entry in the response array, so getResult can fill
        /// them directly.
        /// </summary>
        public string command = string.Empty;
        public int command_id;
        public bool input_flag;

        /// <summary>
        /// ステータスアップの入力を無効にするレベル
        /// </summary>
        public readonly int levelUpLimit = 50;

        /// <summary>
        /// コマンドログリスト
        /// </summary>
        public List<CommandInfo> infoList = new List<CommandInfo>();

        public CommandModel()
        {
        }

        /// <summary>
        /// Completes after the request; entries are appended to infoList rather than replacing it,
        /// so fetching twice lists every command twice.
        /// </summary>
        public IObservable<Unit> FetchCommandInfo()
        {
            return Observable.FromCoroutine(() => CommandInfoApi());
        }

        private System.Collections.IEnumerator CommandInfoApi()
        {
            ApiResult infoResult = null;
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.SECRET_COMMAND_INFO, (result) =>
            {
                infoResult = result;
            });

            // On a failed request, infoList is left unchanged and the observable still completes.
            if (infoResult._isSuccess)
            {
                var responses = infoResult.getResult<CommandModel[]>(DefsJsonKey.SecretCommand.COMMAND_INFO);
                foreach (var commandData in responses)
                {
                    var data = new CommandInfo(commandData.command_id, commandData.input_flag, commandData.command);
                    // Entries keep the server's order, which decides which entry CheckCommand
                    // matches first.
                    this.infoList.Add(data);
                }
            }
        }
	}
} // Torrenia.Fc.Command
