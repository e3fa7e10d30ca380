using System.Windows;

namespace DonchianChannel
{
	public partial class App
	{
	}
}
