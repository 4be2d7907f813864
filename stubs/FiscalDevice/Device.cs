// Stand-in for the fiscal receipt printer, which these machines lack: its state in memory, and
// the commands that answer from it. What it prints goes to standard output and to its journal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace FiscalDevice
{
	public partial class Device
	{
		public static readonly Encoding Encoding = CodePagesEncodingProvider.Instance.GetEncoding(1251);

		private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

		private const string DateFormat = "dd-MM-yy HH:mm:ss";

		private enum Error
		{
			UnknownCommand = -101,
			SyntaxError = -102,
			NoFiscalReceipt = -103,
			ReceiptOpen = -104,
			WrongPassword = -105,
			NotPaid = -106,
			NoInvoice = -107,
			NoNonFiscalReceipt = -108,
			OutOfRange = -109,
			NoRecord = -110,
			InvoiceRangeUsedUp = -111,
			Fiscalized = -112,
			WrongSerialNumber = -113,
			NoCash = -114,
			NoChangesLeft = -115,
			FiscalMemoryFull = -116,
			NoItem = -117,
		}

		private static readonly Dictionary<Error, string> Messages = new Dictionary<Error, string>
		{
			{ Error.UnknownCommand, "Unknown command" },
			{ Error.SyntaxError, "Syntax error" },
			{ Error.NoFiscalReceipt, "No fiscal receipt is open" },
			{ Error.ReceiptOpen, "A receipt is already open" },
			{ Error.WrongPassword, "Wrong operator or password" },
			{ Error.NotPaid, "The receipt is not fully paid" },
			{ Error.NoInvoice, "No invoice is open" },
			{ Error.NoNonFiscalReceipt, "No non-fiscal receipt is open" },
			{ Error.OutOfRange, "Value out of range" },
			{ Error.NoRecord, "No such record" },
			{ Error.InvoiceRangeUsedUp, "The invoice range is used up" },
			{ Error.Fiscalized, "Not allowed once fiscalized" },
			{ Error.WrongSerialNumber, "The serial number is not the programmed one" },
			{ Error.NoCash, "Not enough cash in the drawer" },
			{ Error.NoChangesLeft, "No changes left" },
			{ Error.FiscalMemoryFull, "The fiscal memory is full" },
			{ Error.NoItem, "No such item" },
		};

		/// <summary>
		/// A refused command: its error code, and the status byte 0 bits it sets.
		/// </summary>
		private class Failure : Exception
		{
			public readonly Error Code;
			public readonly byte Bits;

			public Failure(Error code, byte bits = 0)
			{
				Code = code;
				Bits = bits;
			}
		}

		/// <summary>
		/// A printed document, receipt or report, as the journal keeps it.
		/// </summary>
		private class Document
		{
			public int Number;
			public DateTime Date;
			public int Type;
			public int ZNumber;
			public List<string> Lines = new List<string>();
		}

		private class Receipt
		{
			public Document Document;
			public bool Fiscal;
			public int Operator;
			public long Invoice;
			public int Items;
			public decimal Paid;
			public decimal[] Groups = new decimal[8];
			public decimal[] Payments = new decimal[6];

			/// <summary>
			/// What the receipt adds to the day's and the items' totals once it is paid and closed.
			/// </summary>
			public Action Closed = () => { };

			public decimal Total
			{
				get { return Groups.Sum(); }
			}
		}

		/// <summary>
		/// Counts and sums kept for the day and for each operator.
		/// </summary>
		private class Counters
		{
			public int Receipts, NDiscount, NSurcharge, NVoid, NAnul;
			public decimal Total, Discount, Surcharge, Void, Anul;
		}

		/// <summary>
		/// Everything that a Z report closes.
		/// </summary>
		private class Day
		{
			public decimal[] Groups = new decimal[8];
			public decimal[] Payments = new decimal[6];
			public int[] PaymentCounts = new int[6];
			public Counters Totals = new Counters();
			public int CashInCount, CashOutCount;
			public decimal CashIn, CashOut;
			public Dictionary<int, Sales> Departments = new Dictionary<int, Sales>();
			public Dictionary<int, Sales> ItemGroups = new Dictionary<int, Sales>();

			public decimal Cash
			{
				get { return Payments[0] + CashIn - CashOut; }
			}
		}

		/// <summary>
		/// The sales of a department or an item group: the tax group and price of the last sale.
		/// </summary>
		private class Sales
		{
			public int Group = -1;
			public decimal Price, Quantity, Sum;

			public static void Add(Dictionary<int, Sales> sales, int key, int group, decimal price, decimal quantity, decimal amount)
			{
				if (!sales.ContainsKey(key)) sales[key] = new Sales();
				sales[key].Group = group;
				sales[key].Price = price;
				sales[key].Quantity += quantity;
				sales[key].Sum += amount;
			}
		}

		/// <summary>
		/// A Z report's record in the fiscal memory.
		/// </summary>
		private class Record
		{
			public int Number;
			public DateTime Date;
			public decimal[] Totals;
			public decimal[] Vat;
		}

		private const int DocumentFiscal = 1, DocumentNonFiscal = 2, DocumentZReport = 3, DocumentReport = 4;

		private string[] fields;
		private byte statusBits;
		private TimeSpan clockOffset;
		private Receipt receipt;
		private Document printing;
		private Document lastFiscalReceipt;
		private DateTime? lastFiscalRecord;
		private Day day = new Day();
		private long invoiceEnd = 9999999999, invoiceNext = 1;
		private decimal[] rates = { 0, 20, 20, 9, 0, 0, 0, 0 };
		private readonly List<Document> journal = new List<Document>();
		private readonly List<Record> fiscalMemory = new List<Record>();
		private readonly Dictionary<int, string> passwords = Enumerable.Range(1, 16).ToDictionary(code => code, code => "0000");
		private readonly Dictionary<int, Counters> operators = Enumerable.Range(1, 16).ToDictionary(code => code, code => new Counters());
		private string serialNumber = "", fiscalMemoryNumber = "", taxNumber = "";
		private bool fiscalized;

		/// <summary>
		/// Runs one command on its tab-separated fields and gives the reply's data: the error code,
		/// then each field followed by a tab.
		/// </summary>
		public string Execute(int command, string data)
		{
			fields = data.Split('\t');
			statusBits = 0;
			try
			{
				return "0\t" + Run(command);
			}
			catch (Failure failure)
			{
				statusBits = failure.Bits;
				return Fields((int)failure.Code);
			}
		}

		/// <summary>
		/// The eight status bytes of the last reply, each with bit 7 set: byte 0 has the fault
		/// bits, byte 2 tells an open fiscal (08h) or non-fiscal (20h) receipt, byte 5 that the
		/// device is fiscalized (08h).
		/// </summary>
		public byte[] Status()
		{
			byte receiptBits = receipt == null ? (byte)0 : receipt.Fiscal ? (byte)0x08 : (byte)0x20;
			byte fiscalizedBits = fiscalized ? (byte)0x08 : (byte)0;
			return new byte[] { (byte)(0x80 | statusBits), 0x80, (byte)(0x80 | receiptBits), 0x80, 0x80, (byte)(0x80 | fiscalizedBits), 0x80, 0x80 };
		}

		private string Run(int command)
		{
			switch (command)
			{
				case 38: return OpenReceipt(false);
				case 39: return CloseNonFiscalReceipt();
				case 42: return PrintText(false);
				case 44: return FeedPaper();
				case 45: return Report("--- paper cut ---");
				case 48: return OpenReceipt(true);
				case 49: return Sale();
				case 50: return Fields(ratesZReport, rates, Stamp(ratesDate));
				case 51: return Subtotal();
				case 53: return Payment();
				case 54: return PrintText(true);
				case 56: return CloseFiscalReceipt();
				case 57: return ClientData();
				case 58: return ItemSale();
				case 60: return CancelReceipt();
				case 61: return SetDateTime();
				case 62: return Fields(Stamp(Now));
				case 64: return LastFiscalEntry();
				case 65: return Fields(ZNumber, TurnoverOrVat(day.Groups, Vat(day.Groups)));
				case 66: return InvoiceRange();
				case 68: return Fields(FiscalMemorySize - fiscalMemory.Count);
				case 69: return DailyReport();
				case 70: return CashInOut();
				case 71: return DiagnosticPrint();
				case 72: return Fiscalize();
				case 74: return Fields(Convert.ToHexString(Status()));
				case 76: return ReceiptStatus();
				case 80: return Report("(sound " + Integer(0) + " Hz, " + Integer(1) + " ms)");
				case 83: return SetVatRates();
				case 84: return Report("|| barcode " + Integer(0) + ": " + Text(1) + " ||");
				case 86: return Fields(Stamp(lastFiscalRecord ?? throw new Failure(Error.NoRecord)));
				case 87: return SalesInformation(day.ItemGroups, "GROUP ", false);
				case 88: return SalesInformation(day.Departments, "DEPARTMENT ", true);
				case 89: return TestFiscalMemory();
				case 90: return Fields(Identity());
				case 91: return SetSerialNumber();
				case 92: return Report(new string(Integer(0) == 2 ? '=' : '-', 32));
				case 94: return FiscalMemoryReport(record => record.Date.Date.Ticks, Date(1).Date.Ticks, Date(2).Date.Ticks);
				case 95: return FiscalMemoryReport(record => record.Number, Integer(1), Integer(2));
				case 98: return SetTaxNumber();
				case 99: return Fields(taxNumber);
				case 100: return ErrorText();
				case 101: return SetPassword();
				case 103: return CurrentReceipt();
				case 105: return OperatorsReport();
				case 107: return ItemCommand();
				case 109: return Reprint(lastFiscalReceipt, "DUPLICATE");
				case 110: return DailyInformation();
				case 111: return PluReport();
				case 112: return OperatorInformation(operators.GetValueOrDefault(Integer(0)) ?? throw new Failure(Error.OutOfRange));
				case 116: return ReadFiscalMemory();
				case 124: return SearchJournal();
				case 125: return JournalCommand();
				default: throw new Failure(Error.UnknownCommand, 0x22);
			}
		}

		/// <summary>
		/// The number of the day, which its Z report will take.
		/// </summary>
		private int ZNumber
		{
			get { return fiscalMemory.Count + 1; }
		}

		private DateTime Now
		{
			get { return DateTime.Now + clockOffset; }
		}

		private string Text(int index)
		{
			return index < fields.Length ? fields[index] : "";
		}

		/// <summary>
		/// A field that must be a number; empty gives the default where there is one.
		/// </summary>
		private decimal Number(int index, decimal? empty = null)
		{
			if (Text(index) == "" && empty.HasValue) return empty.Value;
			if (!decimal.TryParse(Text(index), NumberStyles.Float, Invariant, out decimal value)) throw new Failure(Error.SyntaxError, 0x21);
			return value;
		}

		private int Integer(int index, int? empty = null)
		{
			decimal value = Number(index, empty);
			if (value != decimal.Truncate(value) || value > int.MaxValue || value < int.MinValue) throw new Failure(Error.SyntaxError, 0x21);
			return (int)value;
		}

		private static string Fields(params object[] values)
		{
			IEnumerable<object> flat = values.SelectMany(value => value is Array array ? array.Cast<object>() : new[] { value });
			return string.Concat(flat.Select(value => (value is decimal amount ? Money(amount) : Convert.ToString(value, Invariant)) + "\t"));
		}

		private static string Money(decimal amount)
		{
			return amount.ToString("0.00", Invariant);
		}

		private static string Quantity(decimal quantity)
		{
			return quantity.ToString("0.###", Invariant);
		}

		private static string Stamp(DateTime date)
		{
			return date.ToString(DateFormat, Invariant);
		}

		private static char Letter(int group)
		{
			return (char)('A' + group);
		}

		private void Print(string line)
		{
			Console.WriteLine(line);
			printing?.Lines.Add(line);
		}

		/// <summary>
		/// Prints one line, into the open document if there is one, and answers with no fields.
		/// </summary>
		private string Report(string line)
		{
			Print(line);
			return "";
		}

		/// <summary>
		/// Starts the next numbered document of the journal; what is printed until it ends is its.
		/// </summary>
		private Document Begin(int type, string title)
		{
			if (receipt != null) throw new Failure(Error.ReceiptOpen);
			printing = new Document { Number = journal.Count + 1, Date = Now, Type = type, ZNumber = ZNumber };
			journal.Add(printing);
			Print(title + " No " + printing.Number + "  " + Stamp(printing.Date));
			return printing;
		}

		private void End(string line)
		{
			Print(line);
			printing = null;
		}

		private string OpenReceipt(bool fiscal)
		{
			Receipt opened = new Receipt { Fiscal = fiscal };
			bool invoice = fiscal && Text(3) == "I";
			if (fiscal)
			{
				opened.Operator = Integer(0);
				Integer(2);
				if (!passwords.TryGetValue(opened.Operator, out string password) || password != Text(1)) throw new Failure(Error.WrongPassword);
				if (invoice && invoiceNext > invoiceEnd) throw new Failure(Error.InvoiceRangeUsedUp);
			}
			opened.Document = Begin(fiscal ? DocumentFiscal : DocumentNonFiscal, fiscal ? "FISCAL RECEIPT" : "NON-FISCAL RECEIPT");
			if (invoice)
			{
				opened.Invoice = invoiceNext++;
				Print("INVOICE No " + opened.Invoice);
			}
			receipt = opened;
			return Fields(opened.Document.Number);
		}

		private Receipt FiscalReceipt()
		{
			if (receipt == null || !receipt.Fiscal) throw new Failure(Error.NoFiscalReceipt);
			return receipt;
		}

		private string CloseNonFiscalReceipt()
		{
			if (receipt == null || receipt.Fiscal) throw new Failure(Error.NoNonFiscalReceipt);
			End("END OF NON-FISCAL RECEIPT");
			int number = receipt.Document.Number;
			receipt = null;
			return Fields(number);
		}

		private string PrintText(bool fiscal)
		{
			if (fiscal) FiscalReceipt();
			else if (receipt == null || receipt.Fiscal) throw new Failure(Error.NoNonFiscalReceipt);
			return Report(Text(0));
		}

		private string FeedPaper()
		{
			for (int line = Integer(0); line > 0; line--) Print("");
			return "";
		}

		/// <summary>
		/// Adds to the counters of the day and of the open receipt's operator.
		/// </summary>
		private void Count(Action<Counters> add)
		{
			add(day.Totals);
			add(operators[receipt.Operator]);
		}

		/// <summary>
		/// The surcharge (+) or discount (-) that discountType and discountValue, in the fields at
		/// index and index + 1, make on an amount.
		/// </summary>
		private decimal Adjustment(decimal amount, int index)
		{
			int type = Integer(index, 0);
			decimal value = Number(index + 1, 0);
			if (type == 0) return 0;
			if (type > 4 || type < 0 || amount == 0) throw new Failure(Error.OutOfRange);
			decimal change = type <= 2 ? Math.Round(amount * value / 100, 2) : value;
			return type % 2 == 0 ? -change : change;
		}

		private void PrintAdjustment(decimal change)
		{
			if (change < 0) Count(counters => { counters.NDiscount++; counters.Discount -= change; });
			if (change > 0) Count(counters => { counters.NSurcharge++; counters.Surcharge += change; });
			if (change != 0) Print((change < 0 ? "DISCOUNT " : "SURCHARGE ") + Money(change));
		}

		/// <summary>
		/// Sells a line in the open fiscal receipt; a negative quantity voids. The discount fields
		/// stand at discountIndex; department 0 is none. Gives the line's amount.
		/// </summary>
		private decimal Sell(string name, int group, decimal price, decimal quantity, int discountIndex, int department)
		{
			Receipt open = FiscalReceipt();
			if (group < 0 || group > 7) throw new Failure(Error.OutOfRange);
			decimal amount = Math.Round(price * quantity, 2), change = Adjustment(amount, discountIndex);
			Print(name + "  " + Quantity(quantity) + " x " + Money(price) + " = " + Money(amount) + " " + Letter(group));
			PrintAdjustment(change);
			amount += change;
			if (amount < 0) Count(counters => { counters.NVoid++; counters.Void -= amount; });
			open.Groups[group] += amount;
			open.Items++;
			if (department != 0) open.Closed += () => Sales.Add(day.Departments, department, group, price, quantity, amount);
			return amount;
		}

		private string Sale()
		{
			Receipt open = FiscalReceipt();
			Sell(Text(0), Integer(1) - 1, Number(2), Number(3, 1), 4, Integer(6, 0));
			return Fields(open.Document.Number);
		}

		/// <summary>
		/// Prints the subtotal if asked, and spreads a discount or surcharge on it over the tax
		/// groups in proportion, the rounding left on the last group sold.
		/// </summary>
		private string Subtotal()
		{
			Receipt open = FiscalReceipt();
			decimal total = open.Total, change = Adjustment(total, 1), left = change;
			if (Integer(0, 0) == 1) Print("SUBTOTAL " + Money(total));
			PrintAdjustment(change);
			int last = Array.FindLastIndex(open.Groups, sum => sum != 0);
			for (int group = 0; group <= last; group++)
			{
				decimal share = group == last || change == 0 ? left : Math.Round(change * open.Groups[group] / total, 2);
				open.Groups[group] += share;
				left -= share;
			}
			return Fields(open.Document.Number, open.Total, open.Groups);
		}

		private string Payment()
		{
			Receipt open = FiscalReceipt();
			int mode = Integer(0);
			if (mode < 0 || mode > 5) throw new Failure(Error.OutOfRange);
			decimal amount = Number(1, open.Total - open.Paid);
			open.Paid += amount;
			open.Payments[mode] += amount;
			Print("PAYMENT " + mode + "  " + Money(amount));
			if (open.Paid < open.Total) return Fields("D", open.Total - open.Paid);
			Print("CHANGE " + Money(open.Paid - open.Total));
			return Fields("R", open.Paid - open.Total);
		}

		/// <summary>
		/// A paid receipt adds to the day's totals per tax group and per payment mode; its change
		/// comes out of the cash.
		/// </summary>
		private string CloseFiscalReceipt()
		{
			Receipt open = FiscalReceipt();
			if (open.Paid < open.Total) throw new Failure(Error.NotPaid);
			open.Payments[0] -= open.Paid - open.Total;
			for (int group = 0; group < 8; group++) day.Groups[group] += open.Groups[group];
			for (int mode = 0; mode < 6; mode++)
			{
				day.Payments[mode] += open.Payments[mode];
				if (open.Payments[mode] != 0) day.PaymentCounts[mode]++;
			}
			Count(counters => { counters.Receipts++; counters.Total += open.Total; });
			open.Closed();
			End("TOTAL " + Money(open.Total));
			lastFiscalReceipt = open.Document;
			lastFiscalRecord = Now;
			receipt = null;
			return Fields(open.Document.Number);
		}

		private string CancelReceipt()
		{
			Receipt open = FiscalReceipt();
			Count(counters => { counters.NAnul++; counters.Anul += open.Total; });
			End("RECEIPT CANCELLED");
			receipt = null;
			return "";
		}

		private string ClientData()
		{
			if (FiscalReceipt().Invoice == 0) throw new Failure(Error.NoInvoice);
			string[] labels = { "Seller", "Receiver", "Buyer", "Address", "Address", "Tax number type", "Tax number", "VAT number" };
			for (int index = 0; index < labels.Length; index++) Print(labels[index] + ": " + Text(index));
			return "";
		}

		private string SetDateTime()
		{
			if (!DateTime.TryParseExact(Text(0), DateFormat, Invariant, DateTimeStyles.None, out DateTime date)) throw new Failure(Error.SyntaxError, 0x21);
			clockOffset = date - DateTime.Now;
			return "";
		}

		private string DiagnosticPrint()
		{
			Integer(0);
			foreach (string line in Identity()) Print(line);
			return "";
		}

		/// <summary>
		/// Name, firmware revision, date and time, checksum, switches, serial number and fiscal
		/// memory number, as command 90 gives them and command 71 prints them.
		/// </summary>
		private string[] Identity()
		{
			int checksum = System.IO.File.ReadAllBytes(typeof(Device).Assembly.Location).Sum(b => b) & 0xFFFF;
			return new[] { "FiscalDevice stand-in", "1.00", "01-12-26", "00:00", checksum.ToString("X4"), "00000000", serialNumber, fiscalMemoryNumber };
		}

		private string ReceiptStatus()
		{
			Receipt open = receipt != null && receipt.Fiscal ? receipt : null;
			if (open == null) return Fields(0, journal.Count, 0, 0m, 0m);
			return Fields(1, open.Document.Number, open.Items, open.Total, open.Paid);
		}

		/// <summary>
		/// The VAT in each of the sums at its group's rate.
		/// </summary>
		private decimal[] Vat(decimal[] sums)
		{
			return sums.Select((sum, group) => Math.Round(sum * rates[group] / (100 + rates[group]), 2)).ToArray();
		}

		private string CurrentReceipt()
		{
			Receipt open = receipt != null && receipt.Fiscal ? receipt : new Receipt();
			return Fields(Vat(open.Groups), open.Invoice > 0 ? 1 : 0, open.Invoice);
		}

		private string ErrorText()
		{
			int code = Integer(0);
			if (code == 0) return Fields(code, "No error");
			if (!Messages.TryGetValue((Error)code, out string text)) throw new Failure(Error.OutOfRange);
			return Fields(code, text);
		}
	}
}
