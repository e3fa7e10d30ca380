/*
 * Connects to a QUIK terminal through a SafeConnection when the button is clicked, waits for a
 * fixed security code and a fixed portfolio name to arrive, then starts 60-minute time-frame
 * candles for that security and draws each finished candle on the chart. Connect attaches handlers
 * for new securities, new portfolios and the Connected event, each removing itself once it has
 * done its work, and all UI changes go through GuiAsync. Disconnect removes the still-waiting
 * handlers, stops the candle series if one was started, and resets the UI when Disconnected fires.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Ecng.Xaml;

using StockSharp.Algo;
using StockSharp.Algo.Candles;
using StockSharp.BusinessEntities;
using StockSharp.Quik;
using StockSharp.TraderConnection;

namespace DonchianChannel
{
	public partial class MainWindow
	{
		private const string securityCode = "SiZ3";
		/// <summary>
		/// Placeholder only; it is replaced by the matched security before CreateGetCandles builds
		/// the series.
		/// </summary>
		private Security _security = new Security();
		private Portfolio _portfolio = new Portfolio();

		// Init Candles
		private TimeSpan _timeFrame = TimeSpan.FromMinutes(60.0);
		private SafeConnection _connection;
		private CandleManager _candleManager;
		private CandleSeries _candleSeries;
		private Action<IEnumerable<Security>> _newSecurities;
		private Action<IEnumerable<Portfolio>> _newPortfolios;
		/// <summary>
		/// Must run only after _security holds the matched security, because the series is built
		/// from it.
		/// </summary>
		private void CreateGetCandles()
		{
			_candleManager = new CandleManager(_connection.Trader);
			// Create Chart Data for TF = 60 min
			_candleSeries = new CandleSeries(typeof(TimeFrameCandle), _security, _timeFrame);
			// For get each candle after it finished and send to Draw
			_candleSeries.ProcessCandle += Draw;

			// Getting candles to TF via candleManager
			_candleManager.Start(_candleSeries);
		}

		#region Settings
		private void Draw(Candle candle)
		{
			// GuiAsync queues the draw for the window's UI thread, which the Chart control needs.
			this.GuiAsync(() => Chart.Draw(candle));
		}
		#endregion

		public MainWindow()
		{
			InitializeComponent();
			_connection = new SafeConnection(new QuikTrader(QuikTerminal.GetDefaultPath()));
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (_connection != null)
				_connection.DisConnectSafe();

			base.OnClosing(e);
		}

		private void btnConnect_Click(object sender, RoutedEventArgs e)
		{
			if (_connection == null)
				return;

			if (!_connection.IsConnected)
			{
				// Stays disabled until the Connected handler re-enables it, so a second click
				// cannot start another connect.
				btnConnect.IsEnabled = false;

				_newSecurities = securities =>
				{
					Action action = () =>
					{
						foreach (var security in securities)
						{
							if (security.Code == securityCode)
							{
								// Unsubscribed from inside the handler so the match is taken once.
								_connection.Trader.NewSecurities -= _newSecurities;
								tbSecurity.Background = new SolidColorBrush(Colors.AntiqueWhite);
								tbSecurity.Text = security.Name;
								_security = security;
								CreateGetCandles();
							}
						}
					};

					this.GuiAsync(action);
				};

				_newPortfolios = portfolios =>
				{
					Action action = () =>
					{
						foreach (var portfolio in portfolios)
						{
							if (portfolio.Name == "SPBFUT00EY2")
							{
								_connection.Trader.NewPortfolios -= _newPortfolios;
								tbPortfolio.Background = new SolidColorBrush(Colors.AntiqueWhite);
								tbPortfolio.Text = portfolio.Name;
								_portfolio = portfolio;
							}
						}
					};

					this.GuiAsync(action);
				};


				// Declared before assignment so the lambda can refer to itself and unsubscribe.
				Action connected = null;

				connected = () =>
				{
					_connection.Trader.Connected -= connected;

					this.GuiAsync(() =>
					{
						btnConnect.Background = new SolidColorBrush(Colors.LightCoral);
						btnConnect.Content = "Disconnect";
						btnConnect.IsEnabled = true;
					});
				};

				// Handlers are attached before ConnectSafe so they are in place when the
				// connection starts raising events.
				_connection.Trader.NewSecurities += _newSecurities;
				_connection.Trader.NewPortfolios += _newPortfolios;
				_connection.Trader.Connected += connected;

				_connection.ConnectSafe();
			}
			else
			{
				btnConnect.IsEnabled = false;

				Action disconnected = null;

				disconnected = () =>
				{
					_connection.Trader.Disconnected -= disconnected;
					this.GuiAsync(() =>
					{
						tbSecurity.Clear();
						tbPortfolio.Clear();
						tbSecurity.Background = new SolidColorBrush(Colors.White);
						tbPortfolio.Background = new SolidColorBrush(Colors.White);
						btnConnect.Background = new SolidColorBrush(Colors.LightGreen);
						btnConnect.Content = "Connect";
						btnConnect.IsEnabled = true;
					});
				};

				// Handlers still waiting for the security or portfolio and the candles are
				// dropped; the next Connect starts them again.
				_connection.Trader.NewSecurities -= _newSecurities;
				_connection.Trader.NewPortfolios -= _newPortfolios;
				// _candleManager stays null if no security matched, so there may be no series to
				// stop.
				if (_candleManager != null)
					_candleManager.Stop(_candleSeries);

				// Attached before DisConnectSafe so the UI reset runs once the disconnect
				// completes.
				_connection.Trader.Disconnected += disconnected;
				_connection.DisConnectSafe();
			}
		}
	}
}
