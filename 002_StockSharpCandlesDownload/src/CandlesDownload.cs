/*
 * Fetches historical candles for an instrument through one shared History object built over an
 * in-memory security store. GetHistoryCandles finds the instrument's Finam entry, copies its
 * market and security ids into the security's ExtensionInfo, then asks the base source for
 * candles. The store keys saved securities by that FinamSecurityId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StockSharp.Algo.Candles;
using StockSharp.Algo.History;
using StockSharp.Algo.History.Finam;
using StockSharp.BusinessEntities;
using Ecng.Collections;

namespace StockSharp.CandlesDownload
{
	public static class Finam
	{
		public static readonly History History;

		static Finam()
		{
			History = new History(new SimpleSecurityStorage())
					  {
						  DumpFolder = @"E:\History"
					  };
		}
	}

	public class History : FinamHistorySource
	{
		public History(ISecurityStorage securityStorage) : base(securityStorage)
		{
		}

		private IEnumerable<FinamSecurityInfo> Securities
		{
			get
			{
				// Runs again on every property access, so each GetHistoryCandles call calls
				// DownloadSecurityInfo anew.
				return DownloadSecurityInfo();
			}
		}

		public IEnumerable<Candle> GetHistoryCandles(Security security, TimeSpan timeFrame, DateTime from, DateTime to)
		{
			// Matching is by Code only; a code that no listed instrument has gets no candles.
			var securityInfo = Securities.FirstOrDefault(f => f.Code == security.Code);
			if (securityInfo == null)
				return Enumerable.Empty<Candle>();

			// SimpleSecurityStorage reads the FinamSecurityId key when a security is saved and
			// skips caching a security without it.
			security.ExtensionInfo["FinamMarketId"] = securityInfo.FinamMarketId;
			security.ExtensionInfo["FinamSecurityId"] = securityInfo.FinamSecurityId;

			return GetCandles(security, from, to, timeFrame);
		}

	}

	internal class SimpleSecurityStorage : ISecurityStorage
	{
		private readonly SynchronizedDictionary<long, Security> _cacheByFinamId = new SynchronizedDictionary<long, Security>();

		/// <summary>
		/// fieldName is ignored; fieldValue must be a boxed long, or the unboxing cast throws.
		/// </summary>
		public Security LoadBy(string fieldName, object fieldValue) // NOTE: пока работаем только по FinamId
		{
			return _cacheByFinamId.TryGetValue((long)fieldValue);
		}

		public void Save(Security security)
		{
			TryAddToCache(security);
		}

		private void TryAddToCache(Security security)
		{
			if (security == null)
				throw new ArgumentNullException("security");

			var finamId = security.ExtensionInfo.TryGetValue("FinamSecurityId");
			if (finamId != null)
				_cacheByFinamId.SafeAdd((long)finamId, key => security);
		}
	}
}
