using System.Linq;
using Xunit;
using static FiscalPrinterSDK.Tests.ScriptedPeer;

namespace FiscalPrinterSDK.Tests
{
	public class FramingTests
	{
		[Fact]
		public void SendsFieldsInFrameAndNamesReplyFields()
		{
			// The reply's fields after the leading 0 come back under names, so slipNumber is the
			// 7.
			ScriptedPeer peer = new ScriptedPeer(Frame(0x20, 51, "0\t7\t12.50\t10.00\t2.50\t0.00\t0.00\t0.00\t0.00\t0.00\t0.00\t", Status()));
			var reply = new FMP350BGR(new FiscalComm(peer)).command51Variant0Version0("1", "2", "12345678.00");

			byte[] sent = peer.Sent.ToArray();
			// The length word 0x3A is 0x20 plus 26 counted bytes: 4 length bytes, 1 SEQ, 4 command
			// bytes, 16 data bytes and the closing 0x05. The nibble 0xA travels as ':'.
			Assert.Equal(Frame(0x20, 51, "1\t2\t12345678.00\t"), sent);
			Assert.Equal("\u0001003:", System.Text.Encoding.ASCII.GetString(sent, 0, 5));
			Assert.Equal("0033", System.Text.Encoding.ASCII.GetString(sent, 6, 4));
			Assert.Equal(("7", "12.50", "10.00", "2.50", "0.00"), (reply["slipNumber"], reply["subtotal"], reply["taxA"], reply["taxB"], reply["taxH"]));
		}

		[Fact]
		public void SkipsSynAndSendsSameFrameAgainAfterNak()
		{
			// Each SYN is skipped, and the NAK makes the driver send the same frame once more, SEQ
			// 0x20 included. The second call then moves on to SEQ 0x21.
			ScriptedPeer peer = new ScriptedPeer(new byte[] { 0x16, 0x16, 0x15, 0x16 }, Frame(0x20, 45, "0\t", Status()), Frame(0x21, 45, "0\t", Status()));
			FMP350BGR printer = new FMP350BGR(new FiscalComm(peer));
			printer.command45Variant0Version0();
			printer.command45Variant0Version0();

			byte[] first = Frame(0x20, 45, "");
			Assert.Equal(first.Concat(first).Concat(Frame(0x21, 45, "")), peer.Sent.ToArray());
		}

		[Fact]
		public void StatusFaultsAndErrorCodesThrow()
		{
			// The faults in status byte 0xA3 take precedence over the -5 in the data, so the call
			// reports -23 with one message line per fault. The next reply has a clean status, so
			// its -5 comes through.
			ScriptedPeer peer = new ScriptedPeer(Frame(0x20, 45, "-5\t", Status(0xA3)), Frame(0x21, 45, "-5\t", Status()));
			FMP350BGR printer = new FMP350BGR(new FiscalComm(peer));

			FiscalException fault = Assert.Throws<FiscalException>(() => printer.command45Variant0Version0());
			Assert.Equal(-23, fault.ErrorCode);
			Assert.Equal("General error - OR of all errors marked with #.\n# Invalid command code\n# Incoming data has syntax error\n", fault.Message);
			Assert.Equal(-5, Assert.Throws<FiscalException>(() => printer.command45Variant0Version0()).ErrorCode);
		}

		[Fact]
		public void DamagedRepliesAndRepeatedNaksThrow()
		{
			byte[] damaged = Frame(0x20, 45, "0\t", Status());
			// Raising the last checksum byte, the one before 0x03, spoils the BCC.
			damaged[^2]++;
			ScriptedPeer peer = new ScriptedPeer(damaged, new byte[] { 0x15, 0x15, 0x15, 0x15 });
			FMP350BGR printer = new FMP350BGR(new FiscalComm(peer));

			Assert.Throws<FiscalException>(() => printer.command45Variant0Version0());
			Assert.Throws<FiscalException>(() => printer.command45Variant0Version0());
			// Integer division counts whole request frames. Every empty command-45 request has
			// this length, since SEQ is always one byte.
			Assert.Equal(5, peer.Sent.Length / Frame(0, 45, "").Length);
		}

		[Fact]
		public void CyrillicTextTravelsInCodePage1251()
		{
			ScriptedPeer peer = new ScriptedPeer(Frame(0x20, 100, "0\t-1\tГрешка\t", Status()));
			var reply = new FMP350BGR(new FiscalComm(peer)).command100Variant0Version0("Код");

			// Data starts at byte 10, after SOH, four length bytes, SEQ and four command bytes.
			// These four bytes are "Код" in code page 1251, then a tab.
			Assert.Equal(new byte[] { 0xCA, 0xEE, 0xE4, 0x09 }, peer.Sent.ToArray()[10..14]);
			Assert.Equal("Грешка", reply["errorMessage"]);
		}

		[Fact]
		public void SequenceWrapsFromFFTo20()
		{
			ScriptedPeer peer = new ScriptedPeer(Enumerable.Repeat(Frame(0x20, 45, "0\t", Status()), 225).ToArray());
			FMP350BGR printer = new FMP350BGR(new FiscalComm(peer));
			for (int i = 0; i < 225; i++) printer.command45Variant0Version0();

			int length = Frame(0, 45, "").Length;
			// Call i carries SEQ 0x20 + i, so call 223 sends 0xFF and call 224 starts again at
			// 0x20. Byte 5 of each frame is SEQ.
			Assert.Equal(new byte[] { 0xFF, 0x20 }, new[] { peer.Sent.ToArray()[223 * length + 5], peer.Sent.ToArray()[224 * length + 5] });
		}
	}
}
