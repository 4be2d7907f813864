using System;

namespace FiscalPrinterSDK
{
	/// <summary>
	/// Raised when the device reports a fault or an error code, or when a frame cannot be
	/// exchanged with it. ErrorCode carries the number that the thrower passed in.
	/// </summary>
	public class FiscalException : Exception
	{
		public int ErrorCode { get; }

		public FiscalException(int errorCode, string message) : base(message)
		{
			ErrorCode = errorCode;
		}
	}
}
