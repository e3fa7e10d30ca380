// Stand-in for the StockSharp.BusinessEntities members that the project calls.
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
}
