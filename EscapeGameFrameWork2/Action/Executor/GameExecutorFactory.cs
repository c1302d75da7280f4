/*
 * Turns a scenario executor record into a live executor. The record's Parameter string is split on
 * the scenario delimiter, and its Class string picks the executor type. The pieces are then parsed
 * into that constructor's arguments. Layer changers and copiers take repeated groups of positional
 * values, which two private helpers unpack into parallel arrays. Every executor receives the same
 * GameManager. Bad parameters surface as exceptions from array indexing, int.Parse, double.Parse,
 * bool.Parse or Enum.Parse at build time, not when the executor later runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using EscapeGameFrameWork2.Scenario;
using EscapeGameFrameWork2.Scenario.Action.Executor;

namespace EscapeGameFrameWork2.Action.Executor
{
    // Executorを外から参照できないので internal class ではなく class
    class GameExecutorFactory
    {
        internal static IGameExecutor Create(GameExecutorParam exeParam, GameManager mgr)
        {
            // Split on an empty Parameter still yields one empty element, so paramList[0] always
            // exists; later positions exist only if the scenario supplied them.
            string[] paramList = exeParam.Parameter.Split(GameScenario.SCENARIO_PARAM_DELIMITER);

            IGameExecutor retExe = null;

            // Cases compare against nameof, so the scenario text must equal the class name
            // exactly, case included; renaming a class changes the string the scenarios must use.
            switch (exeParam.Class)
            {
                case nameof(GameLocationChanger):
                    retExe = new GameLocationChanger(paramList[0], mgr);
                    break;
                case nameof(GameLocationBaseStatusChanger):
                    // Layout is [entity, function, optional value]. The function name is parsed
                    // case-sensitively against GameStatusChangeFunction, and when there is no
                    // third item null is passed as the value.
                    retExe = new GameLocationBaseStatusChanger(paramList[0], (GameStatusChangeFunction)Enum.Parse(typeof(GameStatusChangeFunction), paramList[1]), (paramList.Length > 2) ? paramList[2] : null, mgr);
                    break;
                case nameof(GameLocationLayerStatusChanger):
                    string[] lsc_entityNameList;
                    string[] lsc_statusNameList;
                    int[] lsc_indexList;

                    // Parameter layout is one or more (entity, status, index) triplets, then a
                    // function name, then an optional value. For [A, S, 0, F, v] the helper yields
                    // one triplet (A, S, 0), and 5 % 3 == 2 picks F and v. For [A, S, 0, F], 4 % 3
                    // == 1 picks F and a null value.
                    makeGameLayerStatusChangerParamList(paramList, out lsc_entityNameList, out lsc_statusNameList, out lsc_indexList);

                    // A remainder of two items after the triplets means function plus value; any
                    // other length takes the else branch and reads only the last item as the
                    // function.
                    if ((paramList.Length % 3) == 2)
                    {
                        retExe = new GameLocationLayerStatusChanger(lsc_entityNameList, lsc_statusNameList, lsc_indexList, (GameStatusChangeFunction)Enum.Parse(typeof(GameStatusChangeFunction), paramList[paramList.Length - 2]), paramList[paramList.Length - 1], mgr);
                    }
                    else
                    {
                        retExe = new GameLocationLayerStatusChanger(lsc_entityNameList, lsc_statusNameList, lsc_indexList, (GameStatusChangeFunction)Enum.Parse(typeof(GameStatusChangeFunction), paramList[paramList.Length - 1]), null, mgr);
                    }

                    break;
                case nameof(GameLocationLayerStatusCopier):
                    string[] lsco_srcEntityNameList;
                    string[] lsco_srcStatusNameList;
                    int[] lsco_srcIndexList;
                    string[] lsco_dstEntityNameList;
                    string[] lsco_dstStatusNameList;
                    int[] lsco_dstIndexList;

                    // Parameter layout is repeated six-item groups: source entity, source status
                    // and source index, then destination entity, destination status and
                    // destination index.
                    makeGameLayerStatusCopierParamList(paramList, out lsco_srcEntityNameList, out lsco_srcStatusNameList, out lsco_srcIndexList, out lsco_dstEntityNameList, out lsco_dstStatusNameList, out lsco_dstIndexList);

                    retExe = new GameLocationLayerStatusCopier(lsco_srcEntityNameList, lsco_srcStatusNameList, lsco_srcIndexList, lsco_dstEntityNameList, lsco_dstStatusNameList, lsco_dstIndexList, mgr);

                    break;
                case nameof(GameItemBaseStatusChanger):
                    // Same [entity, function, optional value] layout as the location base changer
                    // above.
                    retExe = new GameItemBaseStatusChanger(paramList[0], (GameStatusChangeFunction)Enum.Parse(typeof(GameStatusChangeFunction), paramList[1]), (paramList.Length > 2) ? paramList[2] : null, mgr);
                    break;
                case nameof(GameItemLayerStatusChanger):
                    string[] ic_entityNameList;
                    string[] ic_statusNameList;
                    int[] ic_indexList;

                    makeGameLayerStatusChangerParamList(paramList, out ic_entityNameList, out ic_statusNameList, out ic_indexList);

                    if ((paramList.Length % 3) == 2)
                    {
                        retExe = new GameItemLayerStatusChanger(ic_entityNameList, ic_statusNameList, ic_indexList, (GameStatusChangeFunction)Enum.Parse(typeof(GameStatusChangeFunction), paramList[paramList.Length - 2]), paramList[paramList.Length - 1], mgr);
                    }
                    else
                    {
                        retExe = new GameItemLayerStatusChanger(ic_entityNameList, ic_statusNameList, ic_indexList, (GameStatusChangeFunction)Enum.Parse(typeof(GameStatusChangeFunction), paramList[paramList.Length - 1]), null, mgr);
                    }

                    break;
                case nameof(GameItemLayerStatusCopier):
                    string[] ico_srcEntityNameList;
                    string[] ico_srcStatusNameList;
                    int[] ico_srcIndexList;
                    string[] ico_dstEntityNameList;
                    string[] ico_dstStatusNameList;
                    int[] ico_dstIndexList;

                    makeGameLayerStatusCopierParamList(paramList, out ico_srcEntityNameList, out ico_srcStatusNameList, out ico_srcIndexList, out ico_dstEntityNameList, out ico_dstStatusNameList, out ico_dstIndexList);

                    retExe = new GameItemLayerStatusCopier(ico_srcEntityNameList, ico_srcStatusNameList, ico_srcIndexList, ico_dstEntityNameList, ico_dstStatusNameList, ico_dstIndexList, mgr);

                    break;
                case nameof(GameBgmPlayer):
                    retExe = new GameBgmPlayer(paramList[0], mgr);
                    break;
                case nameof(GameSePlayer):
                    retExe = new GameSePlayer(paramList[0], mgr);
                    break;
                case nameof(GameItemHandler):
                    retExe = new GameItemHandler(paramList, mgr);
                    break;
                case nameof(GameMessageSetter):
                    retExe = new GameMessageSetter(paramList, mgr);
                    break;
                case nameof(GameTimerStarter):
                    // Layout is [name, number, flag]. The second item goes through double.Parse
                    // with the current culture, and the third must read True or False, in any
                    // casing.
                    retExe = new GameTimerStarter(paramList[0], double.Parse(paramList[1]), bool.Parse(paramList[2]), mgr);
                    break;
                case nameof(GameHintCloser):
                    retExe = new GameHintCloser(paramList[0], mgr);
                    break;
                case nameof(GameItemAcquirer):
                    // The second item is optional; with only one item, null is passed in its
                    // place.
                    retExe = new GameItemAcquirer(paramList[0], (paramList.Length >= 2) ? paramList[1] : null, mgr);
                    break;
                case nameof(GameItemAcquirerNoMsg):
                    retExe = new GameItemAcquirerNoMsg(paramList[0], mgr);
                    break;
                case nameof(GameStartEventNotifier):
                    retExe = new GameStartEventNotifier(paramList[0], mgr);
                    break;
                case nameof(GameEndEventNotifier):
                    retExe = new GameEndEventNotifier(mgr);
                    break;
                // An unknown class name throws NotImplementedException, so a misspelled scenario
                // entry stops the action from being built instead of yielding a null executor.
                default:
                    throw new NotImplementedException();
            }

            return retExe;
        }

        /// <summary>
        /// Collects the complete (entity, status, index) triplets from the front of the list into
        /// three arrays of equal length; the trailing function and optional value are left for the
        /// caller.
        /// </summary>
        private static void makeGameLayerStatusChangerParamList(string[] paramList, out string[] entityNameList, out string[] statusNameList, out int[] indexList)
        {
            List<string> tmpEntityNameList = new List<string>();

            List<string> tmpStatusNameList = new List<string>();

            List<int> tmpIndexList = new List<int>();

            // The bound Length - 2 stops before a triplet could start in the last two items, which
            // hold the function and value. For length 5, i = 0 passes and i = 3 fails. For length
            // 8, i = 0 and 3 pass and 6 fails, which gives two triplets.
            for (int i = 0; i < paramList.Length - 2; i += 3)
            {
                tmpEntityNameList.Add(paramList[i]);

                tmpStatusNameList.Add(paramList[i + 1]);

                tmpIndexList.Add(int.Parse(paramList[i + 2]));
            }

            entityNameList = tmpEntityNameList.ToArray();

            statusNameList = tmpStatusNameList.ToArray();

            indexList = tmpIndexList.ToArray();
        }

        /// <summary>
        /// Splits the list into source and destination triplets six items at a time. The list
        /// length must be a multiple of six, otherwise indexing past the end throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static void makeGameLayerStatusCopierParamList(string[] paramList, out string[] srcEntityNameList, out string[] srcStatusNameList, out int[] srcIndexList, out string[] dstEntityNameList, out string[] dstStatusNameList, out int[] dstIndexList)
        {
            List<string> tmpSrcEntityNameList = new List<string>();
            List<string> tmpSrcStatusNameList = new List<string>();
            List<int> tmpSrcIndexList = new List<int>();

            List<string> tmpDstEntityNameList = new List<string>();
            List<string> tmpDstStatusNameList = new List<string>();
            List<int> tmpDstIndexList = new List<int>();

            for (int i = 0; i < paramList.Length; i += 6)
            {
                tmpSrcEntityNameList.Add(paramList[i]);
                tmpSrcStatusNameList.Add(paramList[i + 1]);
                tmpSrcIndexList.Add(int.Parse(paramList[i + 2]));

                tmpDstEntityNameList.Add(paramList[i + 3]);
                tmpDstStatusNameList.Add(paramList[i + 4]);
                tmpDstIndexList.Add(int.Parse(paramList[i + 5]));
            }

            srcEntityNameList = tmpSrcEntityNameList.ToArray();
            srcStatusNameList = tmpSrcStatusNameList.ToArray();
            srcIndexList = tmpSrcIndexList.ToArray();

            dstEntityNameList = tmpDstEntityNameList.ToArray();
            dstStatusNameList = tmpDstStatusNameList.ToArray();
            dstIndexList = tmpDstIndexList.ToArray();
        }
    }
}
