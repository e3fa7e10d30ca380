/*
 * Checks the Finam history wrapper against dump files written to a temporary folder. An hourly
 * request for 12 December must give one candle, attached to the caller's Security, which must then
 * hold market 1 and id 3 from the SBER line of securities.txt. A second, wider request on the same
 * Security must also succeed.
 */
using System;
using System.IO;
using System.Linq;
using StockSharp.Algo.Candles;
using StockSharp.BusinessEntities;
using StockSharp.CandlesDownload;
using Xunit;

namespace Tests
{
	public class CandlesDownloadTest
	{
		[Fact]
		public void GetHistoryCandlesReturnsAskedFrameAndPeriodAndAllowsRepeat()
		{
			var folder = Directory.CreateTempSubdirectory().FullName;
			File.WriteAllLines(Path.Combine(folder, "securities.txt"), new[] { "GAZP,1,16842", "SBER,1,3" });
			File.WriteAllLines(Path.Combine(folder, "3.txt"), new[]
			{
				"<TICKER>,<PER>,<DATE>,<TIME>,<OPEN>,<HIGH>,<LOW>,<CLOSE>,<VOL>",
				"SBER,60,20131212,100000,100.1,100.8,99.9,100.5,150",
				"SBER,1440,20131212,000000,100.1,101.9,99.5,101.6,2300",
				"SBER,60,20131213,100000,101.4,101.7,100.6,100.9,120"
			});
			Finam.History.DumpFolder = folder;
			var security = new Security { Code = "SBER" };

			// Of the three rows, only the 10:00 row with period 60 matches: the 1440-minute daily
			// row has the wrong frame and the 13 December row is after the end time.
			var candle = (TimeFrameCandle)Finam.History.GetHistoryCandles(security, TimeSpan.FromHours(1), new DateTime(2013, 12, 12), new DateTime(2013, 12, 12, 23, 0, 0)).Single();

			Assert.Equal(new DateTime(2013, 12, 12, 10, 0, 0), candle.OpenTime);
			Assert.Equal(100.5m, candle.ClosePrice);
			Assert.Equal(150m, candle.TotalVolume);
			Assert.Same(security, candle.Security);
			Assert.Equal(1L, security.ExtensionInfo["FinamMarketId"]);
			Assert.Equal(3L, security.ExtensionInfo["FinamSecurityId"]);
			// Moving the end to the 14th also admits the 13 December hourly row, giving 2.
			Assert.Equal(2, Finam.History.GetHistoryCandles(security, TimeSpan.FromHours(1), new DateTime(2013, 12, 12), new DateTime(2013, 12, 14)).Count());
		}
	}
}
