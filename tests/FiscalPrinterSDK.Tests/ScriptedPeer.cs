using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FiscalPrinterSDK.Tests
{
	/// <summary>
	/// Plays the device for the framing tests: keeps every byte the driver sends and answers
	/// with the reply bytes that the test composed beforehand.
	/// </summary>
	public class ScriptedPeer : Stream
	{
		public readonly MemoryStream Sent = new MemoryStream();
		private readonly MemoryStream replies;

		public ScriptedPeer(params byte[][] replies)
		{
			this.replies = new MemoryStream(replies.SelectMany(r => r).ToArray());
		}

		/// <summary>
		/// Composes a frame as the device's framing lays it out: the request form without status,
		/// the reply form with it.
		/// </summary>
		public static byte[] Frame(int seq, int command, string data, byte[] status = null)
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			byte[] body = Encoding.GetEncoding(1251).GetBytes(data);
			List<byte> inner = new List<byte> { (byte)seq };
			inner.AddRange(Word(command));
			inner.AddRange(body);
			if (status != null) inner.Add(0x04);
			if (status != null) inner.AddRange(status);
			inner.Add(0x05);
			inner.InsertRange(0, Word(0x20 + 4 + inner.Count));
			int sum = inner.Sum(b => b);
			return new byte[] { 0x01 }.Concat(inner).Concat(Word(sum)).Append((byte)0x03).ToArray();
		}

		public static byte[] Status(byte first = 0x80) => new byte[] { first, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80 };

		private static byte[] Word(int value) => Encoding.ASCII.GetBytes(value.ToString("X4")).Select(c => (byte)(c <= '9' ? c : c - 'A' + 0x3A)).ToArray();

		public override int Read(byte[] buffer, int offset, int count) => replies.Read(buffer, offset, count);
		public override void Write(byte[] buffer, int offset, int count) => Sent.Write(buffer, offset, count);
		public override void Flush() { }
		public override bool CanRead => true;
		public override bool CanSeek => false;
		public override bool CanWrite => true;
		public override long Length => throw new NotSupportedException();
		public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
	}
}
