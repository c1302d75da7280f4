/*
 * Action that fires on a tap inside at least one inclusion polygon and inside no exclusion
 * polygon. Each parameter string carries a tag and a vertex list. The constructor parses them once
 * into the two polygon lists. checkEvent then tests the tap position against each list with a
 * winding-number test.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms;

using EscapeGameFrameWork2.Action.Condition;
using EscapeGameFrameWork2.Action.Executor;
using EscapeGameFrameWork2.Event;

namespace EscapeGameFrameWork2.Action
{
    // Condition/Actionを外から参照できないので internal class ではなく class
    class GamePolyPointAndClickAction : GameActionBase
    {
        /// <summary>
        /// An entry is the tag IN or EX followed by alternating X and Y values, all joined by this
        /// delimiter.
        /// </summary>
        private static readonly char POLY_INFO_DELIMITER = '_';

        private static readonly string POLY_INFO_ID_IN = "IN";
        private static readonly string POLY_INFO_ID_EX = "EX";

        private List<Point[]> inPolyList;

        private List<Point[]> exPolyList;

        internal GamePolyPointAndClickAction(List<IGameCondition> conditionList, List<IGameExecutor> executorList, string[] polyInfoList) : base(conditionList, executorList)
        {
            this.inPolyList = new List<Point[]>();
            this.exPolyList = new List<Point[]>();

            for (int i = 0; i < polyInfoList.Length; i++)
            {
                bool? isIn;

                // A malformed entry gives an empty point array and is dropped too, since
                // judgePointInPolygon needs vertices.
                Point[] pointList = this.parsePolyInfo(polyInfoList[i], out isIn);

                // Entries whose tag is neither IN nor EX leave isIn null and are dropped as well.
                if (isIn.HasValue && pointList.Length > 0)
                {
                    if (isIn.Value)
                    {
                        this.inPolyList.Add(pointList);
                    }
                    else
                    {
                        this.exPolyList.Add(pointList);
                    }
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

            bool isInPoly = false;

            // inPolyに含まれているかどうか
            foreach (Point[] pointList in this.inPolyList)
            {
                if (this.judgePointInPolygon(ev.Position, pointList))
                {
                    isInPoly = true;
                    break;
                }
            }

            // With no inclusion polygons this always returns false, whatever the exclusions are.
            if (!isInPoly)
            {
                return false;
            }

            // exPolyにも含まれているかどうか
            foreach (Point[] pointList in this.exPolyList)
            {
                if (this.judgePointInPolygon(ev.Position, pointList))
                {
                    isInPoly = false;
                    break;
                }
            }

            return isInPoly;
        }

        private Point[] parsePolyInfo(string polyInfo, out bool? isIn)
        {
            List<Point> pointList = new List<Point>();

            isIn = null;

            var part = polyInfo.Split(POLY_INFO_DELIMITER);

            if (POLY_INFO_ID_IN.Equals(part[0]))
            {
                isIn = true;
            }
            else if (POLY_INFO_ID_EX.Equals(part[0]))
            {
                isIn = false;
            }

            // Seven or more parts with an odd count means a tag plus at least three full X, Y
            // pairs; for IN_0_0_10_0_0_10 that gives three vertices. Anything shorter, or with a
            // dangling coordinate, leaves the array empty, and a non-numeric coordinate makes
            // double.Parse throw.
            if (part.Length > 6 && (part.Length % 2) == 1)
            {
                for (int i = 1; i < part.Length; i += 2)
                {
                    pointList.Add(new Point(double.Parse(part[i]), double.Parse(part[i + 1])));
                }
            }

            return pointList.ToArray();
        }

        /// <summary>
        /// Winding-number test. Each edge that crosses the horizontal line through the target at or
        /// to the right of it adds +1 or -1 by direction, and a nonzero sum means inside. For the
        /// square (0,0), (10,0), (10,10), (0,10) and target (5,5), only the edge from (10,0) to
        /// (10,10) counts, giving 1. For target (15,5) no edge counts, giving 0.
        /// </summary>
        private bool judgePointInPolygon(Point pointTarget, Point[] poly)
        {
            // 回転数をカウントする変数
            int windingNumber = 0;

            // 多角形の最初の頂点の座標を変数に入れておく
            Point pointInitial = poly[0];

            // 注目点のX座標が多角形の最初の頂点のX座標以下(true)かどうか
            bool last_x = pointTarget.X <= pointInitial.X;

            // 注目点のY座標が多角形の最初の頂点のY座標以下(true)かどうか
            bool last_y = pointTarget.Y <= pointInitial.Y;

            // Running i up to Length and reading poly[i % Length] makes the last edge run back to
            // vertex 0, which closes the polygon. A crossing needs the two Y flags to differ, so
            // the endpoints' Y values differ and the intersection formula never divides by zero.
            for (int i = 1; i < poly.Length + 1; ++i)
            {
                // 多角形の次の座標を取得
                Point pointCurrent = poly[i % poly.Length];

                // 注目点のX座標が多角形の次の頂点のX座標以下かどうか
                var x = pointTarget.X <= pointCurrent.X;

                // 注目点のY座標が多角形の次の頂点のY座標以下かどうか
                var y = pointTarget.Y <= pointCurrent.Y;

                // 前回取得した点と今回の点のYの座標を比較して、
                // 注目点のY座標が範囲内の場合のみ引力線を計算する
                if (last_y != y)
                {
                    // 引力線が注目点より右側に伸びるかどうか
                    if (last_x == x)
                    {
                        // Both endpoints lie at or right of the target, so the crossing does too.
                        // When last_y is true the edge runs from Y at or above the target's Y
                        // toward smaller Y and counts -1; otherwise it counts +1.
                        if (last_x)
                        {
                            // 引力線が注目点より右側に伸びる場合は回転数に計算する。
                            // ただし、上記の処理から正解に引いている境界線の下を通る際は -1 下から通る際は +1
                            windingNumber += last_y ? -1 : 1;
                        }
                    }
                    else
                    {
                        // 引力線が注目点より右側に伸びるかわからない時は対象のY座標を含む赤緯線がポリゴンに描かれる線分を正解に持つかどうか。
                        if (pointTarget.X <= pointInitial.X + (pointCurrent.X - pointInitial.X) * (pointTarget.Y - pointInitial.Y) / (pointCurrent.Y - pointInitial.Y))
                        {
                            // 正解を引いている場合は注目点を囲っているので回転数を増やす
                            windingNumber += last_y ? -1 : 1;
                        }
                    }
                }

                // 次のループに値を送る
                pointInitial = pointCurrent;
                // pointInitial and the flags now describe the start vertex of the next edge, so
                // the real first vertex is read directly only for the first edge.
                last_x = x;
                last_y = y;
            }

            // 注目点の矢印が端をどちらかだけ捉えている場合、注目点は多角形の中にある。
            return windingNumber != 0;
        }
    }
}
