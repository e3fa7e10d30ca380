// Stand-in for the StockSharp.Algo.Candles members that the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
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

	public class CandleSeries
	{
		/// <summary>
		/// The candleType argument is ignored in this stub, unlike StockSharp's CandleSeries, which
		/// keeps it as CandleType.
		/// </summary>
		public CandleSeries(Type candleType, Security security, object arg)
		{
			Security = security;
			Arg = arg;
		}

		public Security Security { get; private set; }

		public object Arg { get; private set; }

		public event Action<Candle> ProcessCandle;

		internal void RaiseProcessCandle(Candle candle)
		{
			if (ProcessCandle != null)
				ProcessCandle(candle);
		}
	}

	// Builds a series' time-frame candles from the trader's trades; a candle is handed on
	// once the first trade of the next frame finishes it.
	public class CandleManager
	{
		private readonly ITrader _trader;
		private readonly Dictionary<CandleSeries, Action<IEnumerable<Trade>>> _handlers = new Dictionary<CandleSeries, Action<IEnumerable<Trade>>>();

		public CandleManager(ITrader trader)
		{
			_trader = trader;
		}

		public void Start(CandleSeries series)
		{
			var timeFrame = (TimeSpan)series.Arg;
			TimeFrameCandle candle = null;

			_trader.NewTrades += _handlers[series] = trades =>
			{
				foreach (var trade in trades.Where(t => t.Security == series.Security))
				{
					var openTime = new DateTime(trade.Time.Ticks - trade.Time.Ticks % timeFrame.Ticks);
					if (candle != null && candle.OpenTime != openTime)
					{
						series.RaiseProcessCandle(candle);
						candle = null;
					}

					if (candle == null)
						candle = new TimeFrameCandle { Security = trade.Security, TimeFrame = timeFrame, OpenTime = openTime, OpenPrice = trade.Price, HighPrice = trade.Price, LowPrice = trade.Price };

					candle.HighPrice = Math.Max(candle.HighPrice, trade.Price);
					candle.LowPrice = Math.Min(candle.LowPrice, trade.Price);
					candle.ClosePrice = trade.Price;
					candle.TotalVolume += trade.Volume;
				}
			};
		}

		public void Stop(CandleSeries series)
		{
			_trader.NewTrades -= _handlers[series];
		}
	}
}
