using System.Collections.Generic;
using System.Text;

namespace FiscalPrinterSDK
{
	/// <summary>
	/// The device's extended framing. A request goes out as 01h, LEN, SEQ, CMD, DATA, 05h, BCC,
	/// 03h and the reply comes back as 01h, LEN, SEQ, CMD, DATA, 04h, STATUS, 05h, BCC, 03h.
	/// LEN, CMD and BCC are 16-bit values sent as four nibbles plus 30h, most significant first.
	/// </summary>
	public abstract class FiscalPrinter
	{
		/// <summary>
		/// Error code of a frame that could not be exchanged: the link closed, the device kept
		/// rejecting it, or its reply was damaged.
		/// </summary>
		internal const int LinkError = -1;

		private const byte SYN = 0x16;
		private const byte NAK = 0x15;
		private const int MaxSends = 4;

		private readonly FiscalComm comm;
		private readonly Encoding encoding;
		private byte sequence = 0xFF;

		/// <summary>
		/// The eight status bytes of the last reply.
		/// </summary>
		public byte[] StatusBytes { get; private set; } = new byte[8];

		/// <summary>
		/// Only the extended framing exists, so protocol names it and nothing else. Text is
		/// encoded in the given code page both ways.
		/// </summary>
		protected FiscalPrinter(FiscalComm comm, FiscalPrinterProtocol protocol, int codePage)
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			this.comm = comm;
			encoding = Encoding.GetEncoding(codePage);
		}

		/// <summary>
		/// Sends one command with its tab-separated data and returns the reply's data as text.
		/// The reply's status bytes are left in StatusBytes.
		/// </summary>
		public string CustomCommand(int command, string data)
		{
			sequence = sequence == 0xFF ? (byte)0x20 : (byte)(sequence + 1);
			byte[] body = encoding.GetBytes(data);
			List<byte> frame = new List<byte> { 0x01 };
			AddWord(frame, 0x20 + 10 + body.Length);
			frame.Add(sequence);
			AddWord(frame, command);
			frame.AddRange(body);
			frame.Add(0x05);
			AddWord(frame, Sum(frame, 1));
			frame.Add(0x03);
			for (int sends = 0; sends < MaxSends; sends++)
			{
				comm.Write(frame.ToArray());
				byte first = comm.ReadByte();
				while (first == SYN) first = comm.ReadByte();
				if (first != NAK) return ReadReply(first);
			}
			throw new FiscalException(LinkError, "The device rejected the frame " + MaxSends + " times.");
		}

		/// <summary>
		/// Reads the rest of a reply whose first byte has come.
		/// </summary>
		private string ReadReply(byte first)
		{
			if (first != 0x01) throw new FiscalException(LinkError, "The device's reply is damaged.");
			List<byte> reply = new List<byte> { first };
			for (int i = 0; i < 4; i++) reply.Add(comm.ReadByte());
			int length = ReadWord(reply, 1) - 0x20;
			for (int i = 4; i < length + 5; i++) reply.Add(comm.ReadByte());
			if (length < 19 || ReadWord(reply, length + 1) != Sum(reply.GetRange(0, length + 1), 1) || reply[length + 5] != 0x03)
			{
				throw new FiscalException(LinkError, "The device's reply is damaged.");
			}
			StatusBytes = reply.GetRange(length - 8, 8).ToArray();
			return encoding.GetString(reply.ToArray(), 10, length - 19);
		}

		private static void AddWord(List<byte> frame, int value)
		{
			for (int shift = 12; shift >= 0; shift -= 4) frame.Add((byte)(0x30 + ((value >> shift) & 0x0F)));
		}

		private static int ReadWord(List<byte> frame, int index)
		{
			int value = 0;
			for (int i = index; i < index + 4; i++) value = (value << 4) | (frame[i] - 0x30);
			return value;
		}

		private static int Sum(List<byte> frame, int start)
		{
			int sum = 0;
			for (int i = start; i < frame.Count; i++) sum += frame[i];
			return sum & 0xFFFF;
		}
	}
}
