/*
 * Copies the current values of layer statuses from source entities to destination entities,
 * pairing them by array position. A subclass chooses where statuses come from by overriding
 * GetStatus, then sends update notifications after calling the base DoExecute.
 */
using System;
using EscapeGameFrameWork2;
using EscapeGameFrameWork2.Action.Executor;
using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// エンティティのPOINT AND CLICKで設定されているレイヤーステータスをコピーする実行オブジェクト
    /// </summary>
    abstract class GameEntityLayerStatusCopierBase : IGameExecutor
	{
		/// <summary>
		/// コピー元のエンティティ
		/// </summary>
		protected string[] SrcEntityNameList { get; private set; }

		/// <summary>
		/// コピー元のレイヤーステータス名
		/// </summary>
		protected string[] SrcStatusNameList { get; private set; }

		/// <summary>
		/// コピー元のレイヤーステータスのインデックス
		/// </summary>
		protected int[] SrcIndexList { get; private set; }

		/// <summary>
		/// コピー先のエンティティ
		/// </summary>
		protected string[] DstEntityNameList { get; private set; }

		/// <summary>
		/// コピー先のレイヤーステータス名
		/// </summary>
		protected string[] DstStatusNameList { get; private set; }

		/// <summary>
		/// コピー先のレイヤーステータスのインデックス
		/// </summary>
		protected int[] DstIndexList { get; private set; }

		/// <summary>
		/// ゲーム管理オブジェクト
		/// </summary>
		protected GameManager Mgr { get; private set; }

        /// <summary>
        /// The six arrays are parallel, and entry i of each describes one copy. Because the loop
        /// runs to SrcEntityNameList.Length, every other array must be at least that long.
        /// </summary>
        internal GameEntityLayerStatusCopierBase(
			string[] srcEntityNameList,
			string[] srcStatusNameList,
			int[] srcIndexList,
			string[] dstEntityNameList,
			string[] dstStatusNameList,
			int[] dstIndexList,
			GameManager mgr)
		{
			SrcEntityNameList = srcEntityNameList;
			SrcStatusNameList = srcStatusNameList;
			SrcIndexList = srcIndexList;
			DstEntityNameList = dstEntityNameList;
			DstStatusNameList = dstStatusNameList;
			DstIndexList = dstIndexList;
			Mgr = mgr;
		}

		/// <summary>
		/// コピー処理
		/// </summary>
		/// <param name="e">イベント起動時に指定されていたパラメータ</param>
		internal override void DoExecute(EventArgs e)
		{
			// Pairs are copied one after another, so a later pair can read a value an earlier pair
			// just wrote. For example, if pair 0 copies A to B and pair 1 copies B to C, C ends up
			// with A's value.
			for (int i = 0; i < SrcEntityNameList.Length; i++)
			{
				// コピー元ステータスの現在値を取得
				string valueStr = GetStatus(SrcEntityNameList[i], SrcStatusNameList[i]).GetCurrentValue(SrcIndexList[i]);

				// コピー先ステータスに現在値を設定
				GetStatus(DstEntityNameList[i], DstStatusNameList[i]).SetCurrentValue(valueStr, DstIndexList[i]);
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
