// Stand-in for StockSharp's Finam history source: Finam's export service cannot be reached,
// so its answers are read from files in DumpFolder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StockSharp.Algo.Candles;
using StockSharp.BusinessEntities;

namespace StockSharp.Algo.History
{
	public interface ISecurityStorage
	{
		Security LoadBy(string fieldName, object fieldValue);

		void Save(Security security);
	}
}

namespace StockSharp.Algo.History.Finam
{
	public class FinamSecurityInfo
	{
		public string Code { get; set; }

		public long FinamMarketId { get; set; }

		public long FinamSecurityId { get; set; }
	}

	public class FinamHistorySource
	{
		private readonly ISecurityStorage _securityStorage;

		public FinamHistorySource(ISecurityStorage securityStorage)
		{
			_securityStorage = securityStorage;
		}

		public string DumpFolder { get; set; }

		public IEnumerable<FinamSecurityInfo> DownloadSecurityInfo()
		{
			return File.ReadAllLines(Path.Combine(DumpFolder, "securities.txt"))
				.Select(line => line.Split(','))
				.Select(f => new FinamSecurityInfo { Code = f[0], FinamMarketId = long.Parse(f[1]), FinamSecurityId = long.Parse(f[2]) })
				.ToList();
		}

		public IEnumerable<Candle> GetCandles(Security security, DateTime from, DateTime to, TimeSpan timeFrame)
		{
			var finamId = security.ExtensionInfo["FinamSecurityId"];
			var stored = _securityStorage.LoadBy("FinamSecurityId", finamId);
			if (stored == null)
				_securityStorage.Save(stored = security);

			var candles = new List<Candle>();
			// <TICKER>,<PER>,<DATE>,<TIME>,<OPEN>,<HIGH>,<LOW>,<CLOSE>,<VOL> after a header line
			foreach (var f in File.ReadAllLines(Path.Combine(DumpFolder, finamId + ".txt")).Skip(1).Select(line => line.Split(',')))
			{
				var time = DateTime.ParseExact(f[2] + f[3], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
				if (int.Parse(f[1]) != timeFrame.TotalMinutes || time < from || time > to)
					continue;

				Func<int, decimal> value = i => decimal.Parse(f[i], CultureInfo.InvariantCulture);
				candles.Add(new TimeFrameCandle
				{
					Security = stored,
					TimeFrame = timeFrame,
					OpenTime = time,
					OpenPrice = value(4),
					HighPrice = value(5),
					LowPrice = value(6),
					ClosePrice = value(7),
					TotalVolume = value(8)
				});
			}
			return candles;
		}
	}
}
