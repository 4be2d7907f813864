using System;
using Xunit;
using static FiscalPrinterSDK.Tests.StandIn;

namespace FiscalPrinterSDK.Tests
{
	public class ReportTests
	{
		private readonly FMP350BGR printer = Connect();

		private void SellAndClose(string operatorCode, string password, string price, string quantity, string department, string payMode)
		{
			printer.command48Variant0Version0(operatorCode, password, "1", "");
			printer.command49Variant0Version0("Item", "2", price, quantity, "", "", department);
			printer.command53Variant0Version0(payMode, "");
			printer.command56Variant0Version0();
		}

		[Fact]
		public void VatRatesSetThenRead()
		{
			// Rates go to tax groups A to H in order, so C gets 10%. After this change, 29 more
			// are allowed.
			Assert.Equal("29", printer.command83Variant0Version0("0", "20", "10", "9", "0", "0", "0", "0", "2")["remainingChanges"]);
			var rates = printer.command50Variant0Version0();
			Assert.Equal(("10.00", "0"), (rates["taxC"], rates["nZreport"]));
			printer.command48Variant0Version0("1", "0000", "1", "");
			printer.command49Variant0Version0("Book", "3", "11.00", "", "", "", "0");
			// The tax in 11.00 at group C's 10% is 11.00 × 10 / 110 = 1.00.
			Assert.Equal("1.00", printer.command103Variant0Version0()["sumVATC"]);
			// Rates cannot change while a receipt is open.
			Assert.Equal(-104, Code(() => printer.command83Variant0Version0("0", "20", "10", "9", "0", "0", "0", "0", "2")));
		}

		[Fact]
		public void SerialTaxNumberFiscalizationAndDiagnostic()
		{
			Assert.Equal("BG", printer.command91Variant0Version0("AB123456", "12345678")["country"]);
			printer.command98Variant0Version0("111111111");
			Assert.Equal("111111111", printer.command99Variant0Version0()["tAXnumber"]);
			// Fiscalization is refused because ZZ000000 does not match the serial number set
			// above.
			Assert.Equal(-113, Code(() => printer.command72Variant0Version0("ZZ000000", "222222222")));
			printer.command72Variant0Version0("AB123456", "222222222");
			Assert.Equal("222222222", printer.command99Variant0Version0()["tAXnumber"]);
			// Once fiscalized, the device accepts neither a second fiscalization nor a new serial
			// number, and the diagnostic keeps the first serial.
			Assert.Equal(-112, Code(() => printer.command72Variant0Version0("AB123456", "222222222")));
			Assert.Equal(-112, Code(() => printer.command91Variant0Version0("CD123456", "12345678")));
			var diagnostic = printer.command90Variant1Version0("1");
			Assert.Equal(("AB123456", "12345678"), (diagnostic["serialNumber"], diagnostic["fMNumber"]));
			// These are the eight status bytes, two hex digits each.
			Assert.Equal("8080808080888080", printer.command74Variant0Version0()["statusBytes"]);
		}

		[Fact]
		public void XAndZReportsAndFiscalMemory()
		{
			SellAndClose("1", "0000", "12.00", "", "0", "0");
			var x = printer.command69Variant0Version0("X");
			var z = printer.command69Variant0Version0("Z");
			// The X report leaves the report count alone, so the Z that follows is still number 1.
			// Both carry the 12.00 of group B.
			Assert.Equal(("1", "12.00", "1", "12.00"), (x["nRep"], x["totB"], z["nRep"], z["totB"]));
			var today = printer.command65Variant0Version0("0");
			// After the Z, today's figures are cleared and the next report is number 2.
			Assert.Equal(("2", "0.00"), (today["nRep"], today["sumB"]));
			var last = printer.command64Variant0Version0("0");
			Assert.Equal(("1", "12.00"), (last["nRep"], last["sumB"]));
			// With "1" the same report answers 2.00, the tax in 12.00 at 20% (12.00 × 20 / 120).
			Assert.Equal("2.00", printer.command64Variant0Version0("1")["sumB"]);
			// The one Z report made the single fiscal-memory record, and 1799 reports remain.
			Assert.Equal(("1799", "1"), (printer.command68Variant0Version0()["reportsLeft"], printer.command89Variant0Version0("0")["records"]));
			string date = printer.command62Variant0Version0()["dateTime"][..8];
			printer.command94Variant0Version0("1", date, date);
			printer.command95Variant0Version0("0", "1", "1");
			// Only record 1 exists, so a range from 2 to 5 gives -110.
			Assert.Equal(-110, Code(() => printer.command95Variant0Version0("0", "2", "5")));
			// Two reads are joined: 4 bytes from offset 12 give 8 hex digits, and 2 bytes from
			// offset 40 give 4.
			Assert.Equal("000004B0FFFF", printer.command116Variant0Version0("0", "12", "4")["data"] + printer.command116Variant0Version0("0", "40", "2")["data"]);
		}

		[Fact]
		public void CashInAndOut()
		{
			printer.command70Variant0Version0("0", "50.00");
			// Only 50.00 is in the drawer, so taking out 80.00 is refused.
			Assert.Equal(-114, Code(() => printer.command70Variant0Version0("1", "80.00")));
			// 20 without decimals counts as 20.00, leaving 50.00 - 20.00 = 30.00.
			var cash = printer.command70Variant0Version0("1", "20");
			Assert.Equal(("30.00", "50.00", "20.00"), (cash["cashSum"], cash["cashIn"], cash["cashOut"]));
			var counts = printer.command110Variant5Version0("5");
			Assert.Equal(("1", "50.00", "1", "20.00"), (counts["qCashIn1"], counts["sCashIn1"], counts["qCashOut1"], counts["sCashOut1"]));
		}

		[Fact]
		public void DailyInformationAfterDiscountAndCancel()
		{
			printer.command48Variant0Version0("1", "0000", "1", "");
			// The "2", "10" pair takes 10% off 10.00, so 9.00 is paid and 1.00 is counted as a
			// discount.
			printer.command49Variant0Version0("Item", "2", "10.00", "", "2", "10", "0");
			printer.command53Variant0Version0("1", "");
			printer.command56Variant0Version0();
			printer.command48Variant0Version0("1", "0000", "1", "");
			printer.command49Variant0Version0("Item", "2", "5.00", "", "", "", "0");
			printer.command60Variant0Version0();
			var payments = printer.command110Variant0Version0("0");
			// Pay mode 1 is reported under pay2.
			Assert.Equal(("9.00", "0.00"), (payments["pay2"], payments["pay1"]));
			Assert.Equal("1", printer.command110Variant1Version0("1")["pay2"]);
			var receipts = printer.command110Variant2Version0("2");
			// Only the closed receipt counts here. The cancelled one shows under annulled with its
			// 5.00.
			Assert.Equal(("1", "9.00"), (receipts["num"], receipts["sum"]));
			var discounts = printer.command110Variant3Version0("3");
			Assert.Equal(("1", "1.00", "0"), (discounts["qDis"], discounts["sDis"], discounts["qSur"]));
			var annulled = printer.command110Variant4Version0("4");
			Assert.Equal(("1", "5.00"), (annulled["qAnul"], annulled["sAnul"]));
		}

		[Fact]
		public void OperatorAndDepartmentTotals()
		{
			// The operator's password is still 0000, so 1111 is refused.
			Assert.Equal(-105, Code(() => printer.command101Variant0Version0("2", "1111", "42")));
			printer.command101Variant0Version0("2", "0000", "42");
			// The password is now 42, and the old 0000 no longer opens a receipt.
			Assert.Equal(-105, Code(() => printer.command48Variant0Version0("2", "0000", "1", "")));
			SellAndClose("2", "42", "4.00", "2", "3", "0");
			var totals = printer.command112Variant0Version0("2");
			// One receipt of 2 × 4.00 = 8.00.
			Assert.Equal(("1", "8.00"), (totals["receipts"], totals["total"]));
			var department = printer.command88Variant0Version0("3");
			Assert.Equal(("2", "4.00", "2", "8.00"), (department["taxGr"], department["price"], department["totSales"], department["totSum"]));
			// Clearing operators 1 to 16 takes in operator 2, whose receipt count falls to 0.
			printer.command105Variant0Version0("1", "16", "1");
			Assert.Equal("0", printer.command112Variant0Version0("2")["receipts"]);
		}
	}
}
