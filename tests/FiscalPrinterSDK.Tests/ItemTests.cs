using Xunit;
using static FiscalPrinterSDK.Tests.StandIn;

namespace FiscalPrinterSDK.Tests
{
	public class ItemTests
	{
		private readonly FMP350BGR printer = Connect();

		private void Program(string plu, string name)
		{
			// The reads below give back tax group 2, price 2.50, stock 10 and barcode 123. Group 4
			// is where SellProgrammedItem finds its sales.
			printer.command107Variant1Version0("P", plu, "2", "3", "4", "0", "2.50", "", "10", "123", "", "", "", name);
		}

		[Fact]
		public void ProgramReadAndWalkItems()
		{
			Program("5", "Tea");
			Program("9", "Кафе");
			var count = printer.command107Variant0Version0("I");
			// prog counts the two PLUs just programmed.
			Assert.Equal(("3000", "2"), (count["total"], count["prog"]));
			// An "x" where a number belongs is refused as a syntax error.
			Assert.Equal(-23, Code(() => printer.command107Variant1Version0("P", "9", "1", "x", "4", "0", "2.50", "", "10", "", "", "", "", "Tea")));
			var read = printer.command107Variant4Version0("R", "9");
			Assert.Equal(("Кафе", "2", "2.50", "10", "123"), (read["itemName"], read["taxGr"], read["price"], read["stockQty"], read["bar1"]));
			// Only PLUs 5 and 9 are programmed. F finds the first one from 1, and N continues from
			// the item last found, so the N calls must stay in this order. After 9 there is no
			// further item, which gives -117.
			Assert.Equal("5", printer.command107Variant5Version0("F", "1")["PLU"]);
			Assert.Equal("9", printer.command107Variant7Version0("N")["PLU"]);
			Assert.Equal(-117, Code(() => printer.command107Variant7Version0("N")));
			// L searches down from 8 and finds 5. X searching up from 5 and x searching down from
			// 9 give the nearest unprogrammed PLUs, 6 and 8.
			Assert.Equal("5", printer.command107Variant6Version0("L", "8")["PLU"]);
			Assert.Equal("6", printer.command107Variant11Version0("X", "5")["PLU"]);
			Assert.Equal("8", printer.command107Variant12Version0("x", "9")["PLU"]);
			// No item has been sold yet.
			Assert.Equal(-117, Code(() => printer.command107Variant8Version0("f", "1")));
			printer.command111Variant0Version0("0", "1", "10");
		}

		[Fact]
		public void SellProgrammedItem()
		{
			Program("7", "Tea");
			// Adding 5 to the stock of 10 makes 15, and selling 2 leaves the 13 read below.
			printer.command107Variant2Version0("A", "7", "5");
			printer.command48Variant0Version0("1", "0000", "1", "");
			// PLU 8 is not programmed.
			Assert.Equal(-117, Code(() => printer.command58Variant0Version0("8", "1", "", "", "")));
			printer.command58Variant0Version0("7", "2", "", "", "");
			printer.command53Variant0Version0("0", "");
			printer.command56Variant0Version0();
			Assert.Equal("0", printer.command109Variant0Version0()["errorCode"]);
			var item = printer.command107Variant4Version0("R", "7");
			// Turnover 5.00 is 2 × 2.50.
			Assert.Equal(("5.00", "2", "13"), (item["turnover"], item["soldQty"], item["stockQty"]));
			Assert.Equal("7", printer.command107Variant8Version0("f", "1")["PLU"]);
			var group = printer.command87Variant0Version0("4");
			Assert.Equal(("2", "5.00"), (group["totSales"], group["totSum"]));
		}

		[Fact]
		public void DeleteRangeThenAll()
		{
			Program("1", "A");
			Program("2", "B");
			Program("3", "C");
			printer.command107Variant3Version0("D", "1", "2");
			Assert.Equal("3", printer.command107Variant5Version0("F", "1")["PLU"]);
			printer.command107Variant3Version1("D", "A", "");
			Assert.Equal("0", printer.command107Variant0Version0("I")["prog"]);
		}

		[Fact]
		public void JournalFindSelectAndRead()
		{
			// With no document in the journal, the read gives -110.
			Assert.Equal(-110, Code(() => printer.command109Variant0Version0()));
			printer.command38Variant0Version0();
			printer.command39Variant0Version0();
			printer.command48Variant0Version0("1", "0000", "1", "");
			printer.command54Variant0Version0("Ш");
			printer.command60Variant0Version0();
			// The first 8 characters of dateTime are the date, in dd-MM-yy form.
			string date = printer.command62Variant0Version0()["dateTime"][..8];
			var found = printer.command124Variant0Version0(date, date, "1");
			// Document 1 is the non-fiscal receipt. Searching type 1 over today finds only
			// document 2, the cancelled fiscal receipt.
			Assert.Equal(("2", "2"), (found["firstDoc"], found["lastDoc"]));
			var document = printer.command125Variant0Version0("0", "2", "1");
			Assert.Equal(("2", "3", "1", "1"), (document["docNumber"], document["recNumber"], document["type"], document["znumber"]));
			Assert.StartsWith("FISCAL RECEIPT No 2", printer.command125Variant1Version0("1", "", "")["textData"]);
			Assert.Equal("D8", printer.command125Variant2Version0("2", "", "")["data"]);
			printer.command125Variant3Version0("3", "", "");
			// No documents exist in 2020.
			Assert.Equal(-110, Code(() => printer.command124Variant0Version0("01-01-20", "31-12-20", "0")));
		}
	}
}
