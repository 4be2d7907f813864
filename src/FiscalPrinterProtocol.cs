namespace FiscalPrinterSDK
{
	/// <summary>
	/// Framing that a device speaks. Extended frames carry four-byte length, command and
	/// checksum fields and eight status bytes.
	/// </summary>
	public enum FiscalPrinterProtocol
	{
		Extended
	}
}
