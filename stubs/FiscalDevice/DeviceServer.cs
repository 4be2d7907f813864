// Stand-in for the fiscal receipt printer, which these machines lack: it reads the device's
// extended request frames and answers each with a reply frame of the same SEQ and CMD.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace FiscalDevice
{
	public class DeviceServer
	{
		private readonly TcpListener listener;
		private readonly Device device = new Device();

		/// <summary>
		/// Starts listening at once; port 0 takes a free port, which Port then tells.
		/// </summary>
		public DeviceServer(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		/// <summary>
		/// Serves one connection at a time, for as long as the process lives.
		/// </summary>
		public void Run()
		{
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					try
					{
						Serve(client.GetStream());
					}
					catch (IOException)
					{
					}
				}
			}
		}

		/// <summary>
		/// Reads request frames until the caller closes the connection. A frame whose BCC is wrong
		/// is answered with NAK.
		/// </summary>
		private void Serve(Stream stream)
		{
			int first;
			while ((first = stream.ReadByte()) >= 0)
			{
				if (first != 0x01) continue;
				byte[] length = new byte[4];
				stream.ReadExactly(length);
				int counted = Word(length, 0) - 0x20;
				byte[] frame = length.Concat(new byte[Math.Max(counted + 1, 4)]).ToArray();
				stream.ReadExactly(frame, 4, frame.Length - 4);
				if (counted < 10 || frame[counted - 1] != 0x05 || Word(frame, counted) != (frame.Take(counted).Sum(b => b) & 0xFFFF))
				{
					stream.WriteByte(0x15);
					continue;
				}
				string reply = device.Execute(Word(frame, 5), Device.Encoding.GetString(frame, 9, counted - 10));
				byte[] body = Device.Encoding.GetBytes(reply).Append((byte)0x04).Concat(device.Status()).Append((byte)0x05).ToArray();
				byte[] head = Nibbles(0x20 + 9 + body.Length).Append(frame[4]).Concat(Nibbles(Word(frame, 5))).ToArray();
				byte[] sum = Nibbles(head.Concat(body).Sum(b => b) & 0xFFFF);
				stream.Write(new byte[] { 0x01 }.Concat(head).Concat(body).Concat(sum).Append((byte)0x03).ToArray());
			}
		}

		private static int Word(byte[] frame, int index)
		{
			return frame.Skip(index).Take(4).Aggregate(0, (value, b) => (value << 4) | (b - 0x30));
		}

		private static byte[] Nibbles(int value)
		{
			return new[] { 12, 8, 4, 0 }.Select(shift => (byte)(0x30 + ((value >> shift) & 0x0F))).ToArray();
		}
	}
}
