/*
 * Decides whether one game entity's statuses meet a configured condition. A subclass supplies the
 * entity through the abstract Entity property, and DoCheck tests the base status first, then each
 * layer status condition, then each extended layer condition. It returns false at the first check
 * that fails. Plain conditions pass when any listed value matches, extended conditions pass only
 * when every index/value pair matches, and ElseFlag inverts the outcome of each check on its own.
 */
using EscapeGameFrameWork2.Entity;
using EscapeGameFrameWork2.Scenario.Action.Condition;
using EscapeGameFrameWork2.Util;

namespace EscapeGameFrameWork2.Action.Condition
{
    /// <summary>
    /// エンティティに対する条件判定の基底クラス
    /// </summary>
    
    abstract class GameConditionEntityBase : IGameCondition
    {
        /// <summary>
        /// エンティティに対する条件設定情報
        /// </summary>
        protected GameConditionEntityBaseParam Param { get; private set; }

        /// <summary>
        /// ゲームマネージャ
        /// </summary>
        protected GameManager Mgr { get; private set; }

        internal GameConditionEntityBase(GameConditionEntityBaseParam param, GameManager mgr)
            : base()
        {
            Param = param;
            Mgr = mgr;
        }

        /// <summary>
        /// The subclasses shown resolve this by name from the manager on every read, so DoCheck
        /// does a fresh lookup each time it touches Entity.
        /// </summary>
        protected abstract GameEntityBase Entity { get; }

        /// <summary>
        /// 条件判定を実行する
        /// </summary>
        /// <returns>成果を表すパラメータ</returns>
        internal override bool DoCheck()
        {
            // ベースステータスが条件を満たしていなければNG
            if (!checkStatus(Entity.BaseStatus, Param.BaseStatus))
            {
                return false;
            }

            // PointAndClickステータスが条件を満たしていなければNG
            foreach (GameConditionStatusParam statusParam in Param.LayerStatusList)
            {
                GameStatus status = Entity.LayerStatusList[statusParam.Name];
                if (!checkStatus(status, statusParam))
                {
                    return false;
                }
            }

            // PointAndClickステータスExが条件を満たしていなければNG
            foreach (GameConditionStatusExParam statusExParam in Param.LayerStatusExList)
            {
                GameStatus status = Entity.LayerStatusList[statusExParam.Name];
                if (!checkExStatus(status, statusExParam))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// OR match on one index. For example, with ValueList {"open","broken"} and a current value
        /// of "open", the result is !ElseFlag, which is true when ElseFlag is false. A value that
        /// matches nothing, or an empty ValueList, returns ElseFlag. A null param counts as no
        /// condition.
        /// </summary>
        private bool checkStatus(GameStatus status, GameConditionStatusParam param)
        {
            // 条件なしの場合、OK
            if (param == null)
            {
                return true;
            }

            // 状態の判定
            // どれかにマッチしていればよいので、or条件で判定
            foreach (string val in param.ValueList)
            {
                if (string.Equals(status.GetCurrentValue(param.Index), val))
                {
                    return !param.ElseFlag;
                }
            }

            return param.ElseFlag;
        }

        /// <summary>
        /// AND match across pairs. The first mismatching pair returns ElseFlag at once. If every
        /// pair matches, or the pair list is empty, the result is !ElseFlag.
        /// </summary>
        private bool checkExStatus(GameStatus status, GameConditionStatusExParam param)
        {
            // 条件なしの場合、OK
            if (param == null)
            {
                return true;
            }

            // 状態の判定
            // すべてにマッチしている必要があるので、and条件で判定
            foreach (GameIndexValuePair pair in param.IndexValuePairList)
            {
                if (!string.Equals(status.GetCurrentValue(pair.Index), pair.Value))
                {
                    return param.ElseFlag;
                }
            }

            return !param.ElseFlag;
        }
    }
}
