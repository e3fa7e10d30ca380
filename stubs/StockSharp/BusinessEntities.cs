// Stand-in for the StockSharp.BusinessEntities members that the project calls.
using System;
using System.Collections.Generic;

namespace StockSharp.BusinessEntities
{
	public class Security
	{
		private readonly IDictionary<object, object> _extensionInfo = new Dictionary<object, object>();

		public string Code { get; set; }

		public string Name { get; set; }

		public IDictionary<object, object> ExtensionInfo
		{
			get { return _extensionInfo; }
		}
	}

	public class Portfolio
	{
		public string Name { get; set; }
	}

	public class Trade
	{
		public Security Security { get; set; }

		public DateTime Time { get; set; }

		public decimal Price { get; set; }

		public decimal Volume { get; set; }
	}

	public interface ITrader
	{
		event Action<IEnumerable<Security>> NewSecurities;

		event Action<IEnumerable<Portfolio>> NewPortfolios;

		event Action<IEnumerable<Trade>> NewTrades;

		event Action Connected;

		event Action Disconnected;

		void Connect();

		void Disconnect();
	}
}
