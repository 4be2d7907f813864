// Stand-in for the fiscal receipt printer, which these machines lack: it serves the device's
// frames on 127.0.0.1 and prints its paper to standard output.
using System;

namespace FiscalDevice
{
	public static class Program
	{
		/// <summary>
		/// Takes the TCP port as its first argument and serves until it is stopped.
		/// </summary>
		public static void Main(string[] args)
		{
			DeviceServer server = new DeviceServer(int.Parse(args[0]));
			Console.WriteLine("Fiscal printer stand-in listening on 127.0.0.1:" + server.Port);
			server.Run();
		}
	}
}
