using System.Net.Sockets;
using System.Threading;
using FiscalDevice;

namespace FiscalPrinterSDK.Tests
{
	public static class StandIn
	{
		/// <summary>
		/// Starts a fresh printer stand-in in this process on a free port and connects the driver
		/// to it over TCP.
		/// </summary>
		public static FMP350BGR Connect()
		{
			DeviceServer server = new DeviceServer(0);
			new Thread(server.Run) { IsBackground = true }.Start();
			return new FMP350BGR(new FiscalComm(new TcpClient("127.0.0.1", server.Port).GetStream()));
		}

		public static int Code(System.Action command)
		{
			return Xunit.Assert.Throws<FiscalException>(command).ErrorCode;
		}
	}
}
