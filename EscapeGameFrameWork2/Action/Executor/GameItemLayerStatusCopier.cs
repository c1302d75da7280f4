/*
 * Copies layer status values between items through the base copier, looking up each item by name
 * and then its layer status by name. Afterwards it notifies the manager once for each distinct
 * destination item.
 */
using System;
using System.Linq;
using EscapeGameFrameWork2.Entity;
using EscapeGameFrameWork2.Action.Executor;

namespace EscapeGameFrameWork2.Action.Executor
{
	class GameItemLayerStatusCopier : GameEntityLayerStatusCopierBase
	{
		protected override GameStatus GetStatus(string entityName, string statusName)
		{
			return Mgr.ItemList[entityName].LayerStatusList[statusName];
		}

		internal GameItemLayerStatusCopier(
			string[] srcItemNameList,
			string[] srcStatusNameList,
			int[] srcIndexList,
			string[] dstItemNameList,
			string[] dstStatusNameList,
			int[] dstIndexList,
			GameManager mgr)
			: base(srcItemNameList, srcStatusNameList, srcIndexList, dstItemNameList, dstStatusNameList, dstIndexList, mgr)
		{
		}

		internal override void DoExecute(EventArgs e)
		{
			base.DoExecute(e);

			// Only destinations are notified, since source items are only read.
			foreach (var itemName in DstEntityNameList.Distinct())
			{
				Mgr.OnItemStatusUpdated(itemName);
			}
		}
	}
}
