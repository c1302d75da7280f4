/*
 * Action that fires on a tap inside one axis-aligned rectangle and outside all of a list of
 * excluded rectangles. The position comes from the event in board coordinates, and every bound is
 * inclusive.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using EscapeGameFrameWork2.Action.Condition;
using EscapeGameFrameWork2.Action.Executor;
using EscapeGameFrameWork2.Event;

namespace EscapeGameFrameWork2.Action
{
    // Actionを外から参照できないので internal class ではなく class
    class GamePointAndClickAction : GameActionBase
    {
        private Point leftTop;

        private Point rightBottom;

        private List<Point> excludeLeftTopList;

        private List<Point> excludeRightBottomList;

        internal GamePointAndClickAction(List<IGameCondition> conditionList, List<IGameExecutor> executorList, double[] rangeList) : base(conditionList, executorList)
        {
            // The defaults form an empty range: a left-top of double.MaxValue and a right-bottom
            // of -1 reject every X, so a missing or malformed range list means the action never
            // matches.
            this.leftTop = new Point(double.MaxValue, double.MaxValue);
            this.rightBottom = new Point(-1.0, -1.0);
            this.excludeLeftTopList = new List<Point>();
            this.excludeRightBottomList = new List<Point>();

            // The list must hold whole groups of four (left, top, right, bottom); the first group
            // is the active area and each later group an excluded area. For [0, 0, 100, 50, 40,
            // 10, 60, 20], a tap at (50, 15) lies in both and is rejected, while (50, 30) is
            // accepted.
            if (rangeList != null && rangeList.Length > 0 && (rangeList.Length % 4) == 0)
            {
                this.leftTop = new Point(rangeList[0], rangeList[1]);
                this.rightBottom = new Point(rangeList[2], rangeList[3]);

                for (int i = 4; i < rangeList.Length; i += 4)
                {
                    Point excludeLeftTop = new Point(rangeList[i], rangeList[i + 1]);
                    Point excludeRightBottom = new Point(rangeList[i + 2], rangeList[i + 3]);

                    this.excludeLeftTopList.Add(excludeLeftTop);
                    this.excludeRightBottomList.Add(excludeRightBottom);
                }
            }
        }

        protected override bool checkEvent(EventArgs e)
        {
            // 文法チェック
            GamePointAndClickEventArgs ev = e as GamePointAndClickEventArgs;
            if (ev == null)
            {
                return false;
            }

            // 指定された範囲内に存在するかの判定
            if (ev.Position.X < this.leftTop.X || this.rightBottom.X < ev.Position.X)
            {
                return false;
            }

            if (ev.Position.Y < this.leftTop.Y || this.rightBottom.Y < ev.Position.Y)
            {
                return false;
            }

            // 除外範囲の判定
            for (int i = 0; i < this.excludeLeftTopList.Count; i++)
            {
                // An exclusion applies only when the point lies within both its X and Y bounds; a
                // point exactly on an excluded edge counts as excluded.
                if (ev.Position.X < this.excludeLeftTopList[i].X || this.excludeRightBottomList[i].X < ev.Position.X)
                {
                    continue;
                }

                if (ev.Position.Y < this.excludeLeftTopList[i].Y || this.excludeRightBottomList[i].Y < ev.Position.Y)
                {
                    continue;
                }

                return false;
            }

            return true;
        }
    }
}
