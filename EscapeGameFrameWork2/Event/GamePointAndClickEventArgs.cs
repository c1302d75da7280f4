/*
 * Event data for a tap, carrying its position as a Xamarin.Forms Point built from the x and y
 * given to the constructor.
 */
using System;
using Xamarin.Forms;

namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// ポイント＆クリックイベント
    /// </summary>
    public class GamePointAndClickEventArgs : EventArgs
    {
        public Point Position { get; set; }

        public GamePointAndClickEventArgs(double x, double y)
        {
            Position = new Point(x, y);
        }
    }
}
