/*
 * Copies layer status values between locations through the base copier, looking up each location
 * by name and then its layer status by name. Afterwards it notifies the manager once for each
 * distinct destination location.
 */
using System;
using System.Linq;
using EscapeGameFrameWork2.Entity;
using EscapeGameFrameWork2.Action.Executor;

namespace EscapeGameFrameWork2.Action.Executor
{
	class GameLocationLayerStatusCopier : GameEntityLayerStatusCopierBase
	{
		protected override GameStatus GetStatus(string entityName, string statusName)
		{
			return Mgr.LocationList[entityName].LayerStatusList[statusName];
		}

		internal GameLocationLayerStatusCopier(
			string[] srcLocationNameList,
			string[] srcStatusNameList,
			int[] srcIndexList,
			string[] dstLocationNameList,
			string[] dstStatusNameList,
			int[] dstIndexList,
			GameManager mgr)
			: base(srcLocationNameList, srcStatusNameList, srcIndexList, dstLocationNameList, dstStatusNameList, dstIndexList, mgr)
		{
		}

		internal override void DoExecute(EventArgs e)
		{
			base.DoExecute(e);

			foreach (var locationName in DstEntityNameList.Distinct())
			{
				Mgr.OnLocationStatusUpdated(locationName);
			}
		}
	}
}
