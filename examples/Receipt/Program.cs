/*
 * Connects to the device over TCP and runs one fiscal receipt through it in a fixed order: open,
 * two sales, subtotal, payment, close. Each reply's fields are written to the console. A
 * FiscalException from any step skips the remaining steps.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using FiscalPrinterSDK;

namespace Receipt
{
	public static class Program
	{
		/// <summary>
		/// Prints one fiscal receipt on the device at the host and port given as arguments.
		/// </summary>
		public static void Main(string[] args)
		{
			// Missing arguments throw before any connection is made, and a port that is not a
			// number makes int.Parse throw.
			using (TcpClient client = new TcpClient(args[0], int.Parse(args[1])))
			{
				FMP350BGR printer = new FMP350BGR(new FiscalComm(client.GetStream()));
				try
				{
					Show("open", printer.command48Variant0Version0("1", "0000", "1", ""));
					Show("sale", printer.command49Variant0Version0("Bread", "2", "1.50", "2", "", "", "0"));
					Show("sale", printer.command49Variant0Version0("Book", "1", "12.00", "1", "", "", "0"));
					Show("subtotal", printer.command51Variant0Version0("1", "", ""));
					Show("payment", printer.command53Variant0Version0("0", "20.00"));
					Show("close", printer.command56Variant0Version0());
				}
				catch (FiscalException e)
				{
					// ErrorCode is -1 (LinkError) when a frame could not be exchanged at all.
					Console.WriteLine("Error " + e.ErrorCode + ": " + e.Message);
				}
			}
		}

		private static void Show(string step, Dictionary<string, string> reply)
		{
			// Each dictionary entry is joined as "[key, value]".
			Console.WriteLine(step + ": " + string.Join(", ", reply));
		}
	}
}
