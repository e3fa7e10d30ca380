// Stand-in for StockSharp.Quik: the QUIK terminal is a host program that does not run here.
// QuikTrader only raises Connected and Disconnected; it sends no data.
using System;
using System.Collections.Generic;
using StockSharp.BusinessEntities;

namespace StockSharp.Quik
{
	public static class QuikTerminal
	{
		public static string GetDefaultPath()
		{
			return string.Empty;
		}
	}

	public class QuikTrader : ITrader
	{
		public QuikTrader(string path)
		{
		}

#pragma warning disable 67
		public event Action<IEnumerable<Security>> NewSecurities;

		public event Action<IEnumerable<Portfolio>> NewPortfolios;

		public event Action<IEnumerable<Trade>> NewTrades;
#pragma warning restore 67

		public event Action Connected;

		public event Action Disconnected;

		public void Connect()
		{
			if (Connected != null)
				Connected();
		}

		public void Disconnect()
		{
			if (Disconnected != null)
				Disconnected();
		}
	}
}
