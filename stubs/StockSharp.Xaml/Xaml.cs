// Stand-in for StockSharp.Xaml's Chart, a renderer: it keeps the candles it is given and draws
// nothing; and for Ecng.Xaml's GuiAsync.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using StockSharp.Algo.Candles;

namespace StockSharp.Xaml.Charting
{
	public class Chart : Control
	{
		private readonly List<Candle> _candles = new List<Candle>();

		public void Draw(Candle candle)
		{
			_candles.Add(candle);
		}
	}
}

namespace Ecng.Xaml
{
	public static class XamlHelper
	{
		public static void GuiAsync(this DispatcherObject obj, Action action)
		{
			obj.Dispatcher.BeginInvoke(action);
		}
	}
}
