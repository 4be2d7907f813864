using System;
using System.Globalization;
using Xunit;
using static FiscalPrinterSDK.Tests.StandIn;

namespace FiscalPrinterSDK.Tests
{
	public class ReceiptTests
	{
		private readonly FMP350BGR printer = Connect();

		[Fact]
		public void FiscalReceiptFromOpenToClose()
		{
			string slip = printer.command48Variant0Version0("1", "0000", "1", "")["slipNumber"];
			printer.command49Variant0Version0("Bread", "2", "1.50", "2", "", "", "0");
			printer.command49Variant0Version0("Milk", "4", "2.00", "", "", "", "0");
			// The 10 takes 10% off the 5.00 total, giving 4.50. Per tax group, B goes from 3.00 to
			// 2.70 and D from 2.00 to 1.80.
			var subtotal = printer.command51Variant0Version0("1", "2", "10");
			Assert.Equal(("4.50", "2.70", "1.80", "0.00"), (subtotal["subtotal"], subtotal["taxB"], subtotal["taxD"], subtotal["taxA"]));
			// Paying 4.00 of 4.50 leaves 0.50 due (D). A further 2.00 overpays by 1.50, which is
			// returned as change (R).
			var due = printer.command53Variant0Version0("0", "4.00");
			Assert.Equal(("D", "0.50"), (due["status"], due["amount"]));
			var change = printer.command53Variant1Version0("0", "2.00", "");
			Assert.Equal(("R", "1.50"), (change["status"], change["amount"]));
			Assert.Equal(slip, printer.command56Variant0Version0()["slipNumber"]);
			Assert.Equal(printer.command62Variant0Version0()["dateTime"][..8], printer.command86Variant0Version0()["dateTime"][..8]);
		}

		[Fact]
		public void NonFiscalReceiptTakesNextSlipNumber()
		{
			string slip = printer.command38Variant0Version0()["slipNumber"];
			printer.command42Variant0Version0("Hello");
			// The slip number is fixed when the receipt opens, and the next receipt takes the one
			// after it.
			Assert.Equal(slip, printer.command39Variant0Version0()["slipNumber"]);
			Assert.Equal(int.Parse(slip) + 1, int.Parse(printer.command38Variant0Version0()["slipNumber"]));
		}

		[Fact]
		public void InvoiceTakesClientData()
		{
			printer.command48Variant0Version0("1", "0000", "1", "I");
			printer.command57Variant0Version0("Seller", "Receiver", "Buyer", "Street 1", "Town", "0", "123456789", "BG123456789");
			var current = printer.command103Variant0Version0();
			Assert.Equal(("1", "1"), (current["inv"], current["invNmb"]));
			printer.command49Variant0Version0("Кафе", "2", "12.00", "", "", "", "0");
			// A payment with no amount pays the whole sum due, leaving 0.00 change.
			var paid = printer.command53Variant0Version0("1", "");
			Assert.Equal(("R", "0.00"), (paid["status"], paid["amount"]));
			printer.command56Variant0Version0();
			printer.command48Variant0Version0("1", "0000", "1", "");
			// Client data are refused in a receipt opened without I.
			Assert.Equal(-107, Code(() => printer.command57Variant0Version0("", "", "", "", "", "", "", "")));
		}

		[Fact]
		public void PrintingCommands()
		{
			printer.command38Variant0Version0();
			Assert.Equal("0", printer.command44Variant0Version0("2")["errorCode"]);
			Assert.Equal("0", printer.command92Variant0Version0("1")["errorCode"]);
			Assert.Equal("0", printer.command84Variant0Version0("1", "12345678")["errorCode"]);
			Assert.Equal("0", printer.command80Variant0Version0("1000", "100")["errorCode"]);
			Assert.Equal("0", printer.command71Variant0Version0("0")["errorCode"]);
			Assert.Equal("0", printer.command45Variant0Version0()["errorCode"]);
		}

		[Fact]
		public void DateAndTimeSetThenRead()
		{
			// The format is dd-MM-yy HH:mm:ss, so this is 1 February 2027. The clock runs on after
			// setting, hence the 10-second window below.
			printer.command61Variant0Version0("01-02-27 10:20:30");
			DateTime read = DateTime.ParseExact(printer.command62Variant0Version0()["dateTime"], "dd-MM-yy HH:mm:ss", CultureInfo.InvariantCulture);
			Assert.InRange(read, new DateTime(2027, 2, 1, 10, 20, 30), new DateTime(2027, 2, 1, 10, 20, 40));
			// An ISO-style date is refused as a syntax error.
			Assert.Equal(-23, Code(() => printer.command61Variant0Version0("2027-02-01 10:20")));
		}

		[Fact]
		public void ReceiptStatusAndCurrentReceipt()
		{
			Assert.Equal("0", printer.command76Variant0Version0()["isOpen"]);
			string slip = printer.command48Variant0Version0("1", "0000", "1", "")["slipNumber"];
			printer.command49Variant0Version0("Tea", "2", "6.00", "2", "", "", "0");
			printer.command53Variant0Version0("0", "5.00");
			var status = printer.command76Variant0Version0();
			// items counts sale lines, not quantity: one line of 2 × 6.00 = 12.00, with 5.00 paid.
			Assert.Equal(("1", slip, "1", "12.00", "5.00"), (status["isOpen"], status["number"], status["items"], status["amount"], status["payed"]));
			var current = printer.command103Variant0Version0();
			// 2.00 is the tax contained in 12.00 at 20%: 12.00 × 20 / 120.
			Assert.Equal(("2.00", "0.00", "0"), (current["sumVATB"], current["sumVATA"], current["inv"]));
		}

		[Fact]
		public void RefusedCommands()
		{
			int code = Code(() => printer.command49Variant0Version0("Bread", "2", "1.50", "", "", "", "0"));
			Assert.Equal("No fiscal receipt is open", printer.command100Variant0Version0(code.ToString())["errorMessage"]);
			printer.command48Variant0Version0("1", "0000", "1", "");
			FiscalException syntax = Assert.Throws<FiscalException>(() => printer.command49Variant0Version0("Bread", "2", "abc", "", "", "", "0"));
			Assert.Equal(-23, syntax.ErrorCode);
			Assert.Contains("syntax error", syntax.Message);
			printer.command49Variant0Version0("Bread", "2", "1.50", "", "", "", "0");
			// A receipt cannot be closed while it is still unpaid.
			Assert.Equal(-106, Code(() => printer.command56Variant0Version0()));
			// Quantity -1 at 1.50 cancels the earlier 1.50 sale, so the subtotal is 0.00.
			printer.command49Variant0Version0("Deposit", "1", "1.50", "-1", "", "", "0");
			Assert.Equal("0.00", printer.command51Variant0Version0("0", "", "")["subtotal"]);
			// An unknown command does not throw here and shows only in StatusBytes.
			printer.CustomCommand(200, "");
			Assert.Equal(0xA2, printer.StatusBytes[0]);
			// CurrentCulture stays he-IL for every call after this line, which is why it comes
			// last.
			CultureInfo.CurrentCulture = new CultureInfo("he-IL");
			Assert.Equal(-103, Code(() => Connect().command56Variant0Version0()));
		}
	}
}
