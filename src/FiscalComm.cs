using System.IO;

namespace FiscalPrinterSDK
{
	/// <summary>
	/// Link to the device over a stream that the caller opens: a serial port's BaseStream or the
	/// stream of a TCP connection. Read timeouts are the ones set on that stream.
	/// </summary>
	public class FiscalComm
	{
		private readonly Stream stream;

		public FiscalComm(Stream stream)
		{
			this.stream = stream;
		}

		/// <summary>
		/// Sends one whole frame.
		/// </summary>
		public void Write(byte[] frame)
		{
			stream.Write(frame, 0, frame.Length);
			stream.Flush();
		}

		/// <summary>
		/// Waits for the next byte from the device. The end of the stream means the link is lost.
		/// </summary>
		public byte ReadByte()
		{
			int value = stream.ReadByte();
			if (value < 0) throw new FiscalException(FiscalPrinter.LinkError, "The link to the device was closed.");
			return (byte)value;
		}
	}
}
