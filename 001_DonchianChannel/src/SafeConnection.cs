/*
 * Keeps a connection flag from the trader's Connected and Disconnected events and calls Connect or
 * Disconnect only when that flag shows the call would change the state.
 */
using StockSharp.BusinessEntities;

namespace StockSharp.TraderConnection
{
	public class SafeConnection
	{
		public SafeConnection(ITrader trader)
		{
			Trader = trader;
			Trader.Connected += () => IsConnected = true;
			Trader.Disconnected += () => IsConnected = false;
		}

		public ITrader Trader { get; private set; }

		public bool IsConnected { get; private set; }

		public void ConnectSafe()
		{
			if (!IsConnected)
				Trader.Connect();
		}

		public void DisConnectSafe()
		{
			if (IsConnected)
				Trader.Disconnect();
		}
	}
}
