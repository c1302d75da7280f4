/*
 * Event data carrying the outcome of a game data operation as one of three OpeResult values.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
	public class GameDataEventArgs : EventArgs
	{
		public OpeResult Result { get; private set; }

		public GameDataEventArgs(OpeResult result)
		{
			this.Result = result ;
		}

		public enum OpeResult
		{
			SUCCESS,
			FILE_NO_EXISTS,
			FAILED
		}
	}
}
