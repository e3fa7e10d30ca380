/*
 * Prints each candle the Finam history wrapper returns for a security code, time frame and date
 * range taken from the command line, one space-separated line of open time, prices and volume.
 */
using System;
using System.Globalization;
using StockSharp.BusinessEntities;
using StockSharp.CandlesDownload;

namespace CandlesDownloadExample
{
	// Usage: <dump folder> <security code> <time frame in minutes> <from> <to>
	internal static class Program
	{
		private static void Main(string[] args)
		{
			Finam.History.DumpFolder = args[0];
			var security = new Security { Code = args[1] };
			var from = DateTime.Parse(args[3], CultureInfo.InvariantCulture);
			var to = DateTime.Parse(args[4], CultureInfo.InvariantCulture);

			// The frame argument is whole minutes, so an hourly frame is passed as 60.
			foreach (var candle in Finam.History.GetHistoryCandles(security, TimeSpan.FromMinutes(int.Parse(args[2])), from, to))
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm} {1} {2} {3} {4} {5}",
					candle.OpenTime, candle.OpenPrice, candle.HighPrice, candle.LowPrice, candle.ClosePrice, candle.TotalVolume));
		}
	}
}
