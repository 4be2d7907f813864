// Stand-in for the fiscal receipt printer, which these machines lack: its setup, daily totals,
// reports and fiscal memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FiscalDevice
{
	public partial class Device
	{
		private const int FiscalMemorySize = 1800;

		private int vatChangesLeft = 30, ratesZReport;
		private DateTime ratesDate = DateTime.Now;
		private long invoiceStart = 1;

		/// <summary>
		/// A date field, "DD-MM-YY" with or without " hh:mm:ss".
		/// </summary>
		private DateTime Date(int index)
		{
			if (!DateTime.TryParseExact(Text(index), new[] { "dd-MM-yy", DateFormat }, Invariant, DateTimeStyles.None, out DateTime date)) throw new Failure(Error.SyntaxError, 0x21);
			return date;
		}

		/// <summary>
		/// Field 0 chooses the turnover (0) or the VAT in it (1).
		/// </summary>
		private decimal[] TurnoverOrVat(decimal[] turnover, decimal[] vat)
		{
			int type = Integer(0);
			if (type != 0 && type != 1) throw new Failure(Error.OutOfRange);
			return type == 0 ? turnover : vat;
		}

		private string SetVatRates()
		{
			if (receipt != null) throw new Failure(Error.ReceiptOpen);
			decimal[] sent = Enumerable.Range(0, 8).Select(group => Number(group)).ToArray();
			Integer(8);
			if (sent.Any(rate => rate < 0 || rate >= 100)) throw new Failure(Error.OutOfRange);
			if (vatChangesLeft == 0) throw new Failure(Error.NoChangesLeft);
			rates = sent;
			ratesDate = Now;
			ratesZReport = fiscalMemory.Count;
			return Fields(--vatChangesLeft);
		}

		private string SetSerialNumber()
		{
			if (fiscalized) throw new Failure(Error.Fiscalized);
			serialNumber = Text(0);
			fiscalMemoryNumber = Text(1);
			return Fields("BG");
		}

		private string SetTaxNumber()
		{
			taxNumber = Text(0);
			return "";
		}

		private string Fiscalize()
		{
			if (fiscalized) throw new Failure(Error.Fiscalized);
			if (serialNumber == "" || Text(0) != serialNumber) throw new Failure(Error.WrongSerialNumber);
			taxNumber = Text(1);
			fiscalized = true;
			Print("FISCALIZED  " + serialNumber + "  " + taxNumber);
			return "";
		}

		private string SetPassword()
		{
			int code = Integer(0);
			if (!passwords.TryGetValue(code, out string password) || password != Text(1)) throw new Failure(Error.WrongPassword);
			passwords[code] = Text(2);
			return "";
		}

		/// <summary>
		/// Start and end, or end alone; a start sent starts the numbering again from it.
		/// </summary>
		private string InvoiceRange()
		{
			bool endAlone = Text(1) == "";
			long start = endAlone ? invoiceStart : (long)Number(0);
			long end = (long)Number(endAlone ? 0 : 1);
			if (start > end) throw new Failure(Error.OutOfRange);
			if (!endAlone) invoiceNext = start;
			invoiceStart = start;
			invoiceEnd = end;
			return Fields(invoiceStart, invoiceEnd, invoiceNext);
		}

		/// <summary>
		/// X prints the day's totals; Z prints them, writes them to the fiscal memory and starts a
		/// new day.
		/// </summary>
		private string DailyReport()
		{
			bool z = Text(0) == "Z";
			if (!z && Text(0) != "X") throw new Failure(Error.OutOfRange);
			if (z && fiscalMemory.Count == FiscalMemorySize) throw new Failure(Error.FiscalMemoryFull);
			Begin(z ? DocumentZReport : DocumentReport, z ? "Z REPORT" : "X REPORT");
			for (int group = 0; group < 8; group++) Print("TAX " + Letter(group) + "  " + Money(day.Groups[group]));
			for (int mode = 0; mode < 6; mode++) Print("PAYMENT " + mode + "  " + Money(day.Payments[mode]));
			string reply = Fields(ZNumber, day.Groups);
			if (z)
			{
				fiscalMemory.Add(new Record { Number = ZNumber, Date = Now, Totals = day.Groups, Vat = Vat(day.Groups) });
				lastFiscalRecord = Now;
				day = new Day();
			}
			End("END OF REPORT");
			return reply;
		}

		private string LastFiscalEntry()
		{
			Record last = fiscalMemory.LastOrDefault() ?? throw new Failure(Error.NoRecord);
			return Fields(last.Number, TurnoverOrVat(last.Totals, last.Vat), Stamp(last.Date));
		}

		private string CashInOut()
		{
			int type = Integer(0);
			decimal amount = Number(1);
			if (type != 0 && type != 1 || amount < 0) throw new Failure(Error.OutOfRange);
			if (type == 1 && amount > day.Cash) throw new Failure(Error.NoCash);
			if (amount > 0 && type == 0)
			{
				day.CashIn += amount;
				day.CashInCount++;
			}
			if (amount > 0 && type == 1)
			{
				day.CashOut += amount;
				day.CashOutCount++;
			}
			if (amount > 0) Print((type == 0 ? "CASH IN  " : "CASH OUT  ") + Money(amount));
			return Fields(day.Cash, day.CashIn, day.CashOut);
		}

		/// <summary>
		/// reportType 0: sums paid in each mode, 1: the number of receipts paid in each mode, 2:
		/// fiscal receipts, 3: surcharges and discounts, 4: voids and annulled receipts, 5: cash in
		/// and out. The stand-in has one currency, so the foreign figures stay 0.
		/// </summary>
		private string DailyInformation()
		{
			Counters totals = day.Totals;
			switch (Integer(0))
			{
				case 0: return Fields(day.Payments, 0m);
				case 1: return Fields(day.PaymentCounts, 0);
				case 2: return Fields(totals.Receipts, totals.Total);
				case 3: return Fields(totals.NSurcharge, totals.Surcharge, totals.NDiscount, totals.Discount);
				case 4: return Fields(totals.NVoid, totals.Void, totals.NAnul, totals.Anul);
				case 5: return Fields(day.CashInCount, day.CashIn, day.CashOutCount, day.CashOut, 0, 0m, 0, 0m);
				default: throw new Failure(Error.OutOfRange);
			}
		}

		private static string OperatorInformation(Counters counters)
		{
			return Fields(counters.Receipts, counters.Total, counters.NDiscount, counters.Discount, counters.NSurcharge, counters.Surcharge, counters.NVoid, counters.Void);
		}

		/// <summary>
		/// Prints the counters of operators firstOper to lastOper; clear 1 sets them to zero.
		/// </summary>
		private string OperatorsReport()
		{
			int first = Integer(0), last = Integer(1);
			bool clear = Integer(2, 0) == 1;
			Begin(DocumentReport, "OPERATORS REPORT");
			foreach (int code in operators.Keys.Where(code => code >= first && code <= last).ToList())
			{
				Print("OPERATOR " + code + "  " + OperatorInformation(operators[code]).TrimEnd().Replace('\t', ' '));
				if (clear) operators[code] = new Counters();
			}
			End("END OF REPORT");
			return "";
		}

		private string SalesInformation(Dictionary<int, Sales> all, string name, bool department)
		{
			int number = Integer(0);
			Sales sales = all.GetValueOrDefault(number) ?? new Sales();
			if (department) return Fields(sales.Group + 1, sales.Price, Quantity(sales.Quantity), sales.Sum, name + number);
			return Fields(Quantity(sales.Quantity), sales.Sum, name + number);
		}

		private string TestFiscalMemory()
		{
			Integer(0);
			return Fields(fiscalMemory.Count);
		}

		/// <summary>
		/// Prints the records whose date or number is from first to last, each with its totals per
		/// group when type is 1.
		/// </summary>
		private string FiscalMemoryReport(Func<Record, long> key, long first, long last)
		{
			bool detailed = Integer(0) == 1;
			List<Record> records = fiscalMemory.Where(record => key(record) >= first && key(record) <= last).ToList();
			if (records.Count == 0) throw new Failure(Error.NoRecord);
			Begin(DocumentReport, "FISCAL MEMORY REPORT");
			foreach (Record record in records)
			{
				Print("Z " + record.Number + "  " + Stamp(record.Date) + "  " + Money(record.Totals.Sum()));
				for (int group = 0; detailed && group < 8; group++) Print("  TAX " + Letter(group) + "  " + Money(record.Totals[group]));
			}
			End("END OF REPORT");
			return "";
		}

		/// <summary>
		/// The fiscal memory holds 40 bytes a record: its number (2 bytes), date and time (6), and
		/// the totals per group in cents (4 bytes each, high byte first). Unwritten bytes read FFh.
		/// </summary>
		private string ReadFiscalMemory()
		{
			Integer(0);
			int address = Integer(1), count = Integer(2);
			if (address < 0 || count < 0 || count > 256) throw new Failure(Error.OutOfRange);
			List<byte> image = new List<byte>();
			foreach (Record record in fiscalMemory)
			{
				DateTime date = record.Date;
				image.AddRange(new[] { record.Number >> 8, record.Number, date.Year % 100, date.Month, date.Day, date.Hour, date.Minute, date.Second }.Select(value => (byte)value));
				foreach (decimal total in record.Totals) image.AddRange(BitConverter.GetBytes((int)(total * 100)).Reverse());
			}
			return Fields(Convert.ToHexString(Enumerable.Range(address, count).Select(index => index < image.Count ? image[index] : (byte)0xFF).ToArray()));
		}
	}
}
