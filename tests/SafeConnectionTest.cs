/*
 * Drives SafeConnection over the QUIK stub, whose Connect and Disconnect only raise their events,
 * and counts those events to show that a repeated or premature call never reaches the trader.
 */
using StockSharp.Quik;
using StockSharp.TraderConnection;
using Xunit;

namespace Tests
{
	public class SafeConnectionTest
	{
		[Fact]
		public void ConnectSafeConnectsOnceAndDisConnectSafeOnlyWhenConnected()
		{
			var connection = new SafeConnection(new QuikTrader(QuikTerminal.GetDefaultPath()));
			int connected = 0, disconnected = 0;
			connection.Trader.Connected += () => connected++;
			connection.Trader.Disconnected += () => disconnected++;

			connection.DisConnectSafe();
			Assert.Equal(0, disconnected);

			connection.ConnectSafe();
			connection.ConnectSafe();
			Assert.Equal(1, connected);
			Assert.True(connection.IsConnected);

			connection.DisConnectSafe();
			connection.DisConnectSafe();
			Assert.Equal(1, disconnected);
			Assert.False(connection.IsConnected);
		}
	}
}
