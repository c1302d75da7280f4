/*
 * Applies one change function to a list of statuses. Each status is identified by the entity name,
 * status name and index at the same array position. A subclass supplies GetStatus to find the
 * status object and adds update notifications after the base loop has run.
 */
using System.Collections.Generic;
using System.Linq;
using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// ステータス値を操作する実行オブジェクト
    /// </summary>
    
    abstract class GameStatusValueChangerBase : IGameExecutor
    {
        /// <summary>
        /// 操作対象のエンティティ
        /// </summary>
        protected string[] EntityNameList { get; private set; }

        /// <summary>
        /// 重複除去した操作対象のエンティティ
        /// </summary>
        protected IEnumerable<string> DistinctEntityNameList { get { return EntityNameList.Distinct(); } }

        /// <summary>
        /// 操作対象のレイヤーステータス名
        /// </summary>
        protected string[] StatusNameList { get; private set; }

        /// <summary>
        /// 操作対象のレイヤーステータスのインデックス
        /// </summary>
		private int[] indexList;

        /// <summary>
        /// ステータスの値を変更する。
        /// </summary>
		private GameStatusChangeFunction func;

        /// <summary>
        /// ステータスを変更する際に直接指定する場合の値
        /// </summary>
		private string value;

        /// <summary>
        /// ゲーム管理オブジェクト
        /// </summary>
		protected GameManager Mgr { get; private set; }

		/// <summary>
		/// When statusNameList or indexList is given, it must be at least as long as
		/// entityNameList, because the loop reads them by the same position.
		/// </summary>
		internal GameStatusValueChangerBase(
			string[] entityNameList,
			string[] statusNameList,
			int[] indexList,
			GameStatusChangeFunction func,
			string value,
			GameManager mgr)
		{
			this.EntityNameList = entityNameList;

			// ステータス名が指定されていない場合は、
			// 全て当該エンティティのベースステータスとする。
			this.StatusNameList = statusNameList;
			// A null list becomes an array of nulls; subclasses that work on base statuses ignore
			// the name.
			if (statusNameList == null)
			{
				this.StatusNameList = new string[EntityNameList.Length];
			}

			// 状態のデフォルトは0とする。
			this.indexList = indexList;
			// A null list becomes all zeros, one for each entity.
			if (indexList == null)
			{
				this.indexList = new int[EntityNameList.Length];
			}

			this.func = func;
			this.value = value;

			Mgr = mgr;
		}

		/// <summary>
		/// 実行処理
		/// </summary>
		/// <param name="e">イベント起動時に指定されていたパラメータ</param>
		internal override void DoExecute(System.EventArgs e)
		{
			// value is used only by Direct, and Reset, Visible and Invisible ignore the index. For
			// example, Forward with indexList {0,2} advances index 0 of the first status and index
			// 2 of the second.
			for (int i = 0; i < EntityNameList.Length; i++)
			{
				switch (func)
				{
					case GameStatusChangeFunction.Forward:
						GetStatus(EntityNameList[i], StatusNameList[i]).Forward(indexList[i]);
						break;
					case GameStatusChangeFunction.Rewind:
						GetStatus(EntityNameList[i], StatusNameList[i]).Rewind(indexList[i]);
						break;
					case GameStatusChangeFunction.Direct:
						GetStatus(EntityNameList[i], StatusNameList[i]).SetCurrentValue(value, indexList[i]);
						break;
					case GameStatusChangeFunction.Reset:
						GetStatus(EntityNameList[i], StatusNameList[i]).Reset();
						break;
					case GameStatusChangeFunction.Visible:
						GetStatus(EntityNameList[i], StatusNameList[i]).IsVisible = true;
						break;
					case GameStatusChangeFunction.Invisible:
						GetStatus(EntityNameList[i], StatusNameList[i]).IsVisible = false;
						break;
					// An undefined function value leaves every status unchanged.
					default:
						break;
				}
			}
		}

        /// <summary>
        /// 操作対象のステータスオブジェクトを取得する
        /// </summary>
        /// <param name="entityName">エンティティ名</param>
        /// <param name="statusName">ステータス名</param>
        /// <returns>ステータスオブジェクト</returns>
		protected abstract GameStatus GetStatus(string entityName, string statusName);
	}
}
