/*
 * Joins the given message lines into one string at construction with
 * GameString.ConvertToMultiLine, then assigns that same string to the manager's Message on every
 * run.
 */
using System;
using EscapeGameFrameWork2.Util;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// メッセージを設定する実行オブジェクト
    /// </summary>
    
    class GameMessageSetter : IGameExecutor
    {
        private string messages;
        private GameManager mgr;

        internal GameMessageSetter(string[] messages, GameManager mgr)
        {
            this.messages = GameString.ConvertToMultiLine(messages);
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            mgr.Message = messages;
        }
    }
}
