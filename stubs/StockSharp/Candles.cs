// Stand-in for the StockSharp.Algo.Candles members that the project calls.
using System;
using StockSharp.BusinessEntities;

namespace StockSharp.Algo.Candles
{
	public abstract class Candle
	{
		public Security Security { get; set; }

		public DateTime OpenTime { get; set; }

		public decimal OpenPrice { get; set; }

		public decimal HighPrice { get; set; }

		public decimal LowPrice { get; set; }

		public decimal ClosePrice { get; set; }

		public decimal TotalVolume { get; set; }
	}

	public class TimeFrameCandle : Candle
	{
		public TimeSpan TimeFrame { get; set; }
	}
}
