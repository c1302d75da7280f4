/*
 * Builds an action from a scenario record in three steps. First it builds the location conditions
 * and then the item conditions. Next it builds the executors through GameExecutorFactory. Last it
 * picks the action type by the record's Class name and gives it its own parsed Parameter. IsReady
 * evaluates the conditions in this build order, and the executors run in scenario order.
 */
using System;
using System.Collections.Generic;

using EscapeGameFrameWork2.Scenario;
using EscapeGameFrameWork2.Scenario.Action;
using EscapeGameFrameWork2.Scenario.Action.Condition;
using EscapeGameFrameWork2.Scenario.Action.Executor;
using EscapeGameFrameWork2.Action.Condition;
using EscapeGameFrameWork2.Action.Executor;
using EscapeGameFrameWork2.Util;

namespace EscapeGameFrameWork2.Action
{
    // Conditionを外から参照できないので internal class ではなく class
    class GameActionFactory
    {
        internal static GameActionBase Create(GameActionParam actParam, GameManager mgr)
        {
            List<IGameCondition> condList = new List<IGameCondition>();

            foreach (GameConditionLocationParam condParam in actParam.LocationConditionList)
            {
                condList.Add(new GameConditionLocation(condParam, mgr));
            }

            foreach (GameConditionItemParam condParam in actParam.ItemConditionList)
            {
                condList.Add(new GameConditionItem(condParam, mgr));
            }

            List<IGameExecutor> exeList = new List<IGameExecutor>();

            foreach (GameExecutorParam exeParam in actParam.ExecutorList)
            {
                exeList.Add(GameExecutorFactory.Create(exeParam, mgr));
            }

            // The null-conditional leaves paramList null when the record has no Parameter; only
            // the point-and-click case tests for that.
            string[] paramList = actParam.Parameter?.Split(GameScenario.SCENARIO_PARAM_DELIMITER);

            GameActionBase retExe = null;

            switch (actParam.Class)
            {
                case nameof(GameUpMoveAction):
                    retExe = new GameUpMoveAction(condList, exeList);
                    break;
                case nameof(GameDownMoveAction):
                    retExe = new GameDownMoveAction(condList, exeList);
                    break;
                case nameof(GameLeftMoveAction):
                    retExe = new GameLeftMoveAction(condList, exeList);
                    break;
                case nameof(GameRightMoveAction):
                    retExe = new GameRightMoveAction(condList, exeList);
                    break;
                case nameof(GameItemPickupEndAction):
                    retExe = new GameItemPickupEndAction(condList, exeList);
                    break;
                case nameof(GamePointAndClickAction):
                    // Parameters are parsed as doubles, four per rectangle. A null list passes
                    // null, which leaves the action with a range that no click can satisfy.
                    retExe = new GamePointAndClickAction(condList, exeList, paramList == null ? null : GameArray.ConvertAll(paramList, (s) => double.Parse(s)));
                    break;
                case nameof(GamePolyPointAndClickAction):
                    retExe = new GamePolyPointAndClickAction(condList, exeList, paramList);
                    break;
                case nameof(GameTimerCompleteAction):
                    // The first parameter is the timer name that incoming timer events are
                    // compared against.
                    retExe = new GameTimerCompleteAction(condList, exeList, paramList[0]);
                    break;
                // Unknown class names throw NotImplementedException, as in the executor factory.
                default:
                    throw new NotImplementedException();
            }

            return retExe;
        }
    }
}
