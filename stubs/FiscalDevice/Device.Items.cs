// Stand-in for the fiscal receipt printer, which these machines lack: its item database and its
// electronic journal.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FiscalDevice
{
	public partial class Device
	{
		private const int ItemCapacity = 3000;

		private class Item
		{
			public int Plu, Group, Department, StockGroup, PriceType;
			public decimal Price, Turnover, Sold, Stock;
			public string[] Barcodes;
			public string Name;
		}

		private readonly SortedDictionary<int, Item> items = new SortedDictionary<int, Item>();
		private int lastItem;
		private Document selected;
		private int selectedLine;

		private int Plu(int index)
		{
			int plu = Integer(index);
			if (plu < 1 || plu > ItemCapacity) throw new Failure(Error.OutOfRange);
			return plu;
		}

		private Item ItemAt(int plu)
		{
			return items.GetValueOrDefault(plu) ?? throw new Failure(Error.NoItem);
		}

		/// <summary>
		/// Command 107: option I tells the capacity, P programs, A adds stock, D deletes, R reads,
		/// F, L and N walk the items, f, l and n those with sales, X and x find a free PLU.
		/// </summary>
		private string ItemCommand()
		{
			string option = Text(0);
			IEnumerable<Item> walk = items.Values.Where(item => option == option.ToUpperInvariant() || item.Sold != 0);
			switch (option)
			{
				case "I": return Fields(ItemCapacity, items.Count);
				case "P": return ProgramItem();
				case "A": ItemAt(Plu(1)).Stock += Number(2); return "";
				case "D": return DeleteItems();
				case "R": return ItemRecord(ItemAt(Plu(1)));
				case "F":
				case "f":
					int from = Plu(1);
					return ItemRecord(walk.FirstOrDefault(item => item.Plu >= from));
				case "L":
				case "l":
					int upTo = Plu(1);
					return ItemRecord(walk.LastOrDefault(item => item.Plu <= upTo));
				case "N": case "n": return ItemRecord(walk.FirstOrDefault(item => item.Plu > lastItem));
				case "X": return FreePlu(Enumerable.Range(Plu(1), ItemCapacity));
				case "x": return FreePlu(Enumerable.Range(1, Plu(1)).Reverse());
				default: throw new Failure(Error.OutOfRange);
			}
		}

		/// <summary>
		/// addQty "A" adds the quantity to the stock that an item already has; else it is the stock.
		/// </summary>
		private string ProgramItem()
		{
			int plu = Plu(1), group = Integer(2) - 1, department = Integer(3), stockGroup = Integer(4), priceType = Integer(5);
			if (group < 0 || group > 7) throw new Failure(Error.OutOfRange);
			Item item = items.GetValueOrDefault(plu) ?? new Item { Plu = plu };
			decimal price = Number(6), stock = (Text(7) == "A" ? item.Stock : 0) + Number(8, 0);
			item.Group = group;
			item.Department = department;
			item.StockGroup = stockGroup;
			item.PriceType = priceType;
			item.Price = price;
			item.Stock = stock;
			item.Barcodes = new[] { Text(9), Text(10), Text(11), Text(12) };
			item.Name = Text(13);
			items[plu] = item;
			return "";
		}

		/// <summary>
		/// startPLU to endPLU, or every item when the second field is "A".
		/// </summary>
		private string DeleteItems()
		{
			bool all = Text(1) == "A";
			int start = all ? 1 : Plu(1), end = all ? ItemCapacity : Plu(2);
			foreach (int plu in items.Keys.Where(plu => plu >= start && plu <= end).ToList()) items.Remove(plu);
			return "";
		}

		private string ItemRecord(Item item)
		{
			if (item == null) throw new Failure(Error.NoItem);
			lastItem = item.Plu;
			return Fields(item.Plu, item.Group + 1, item.Department, item.StockGroup, item.PriceType, item.Price, item.Turnover, Quantity(item.Sold), Quantity(item.Stock), item.Barcodes, item.Name);
		}

		private string FreePlu(IEnumerable<int> plus)
		{
			int free = plus.TakeWhile(plu => plu <= ItemCapacity).FirstOrDefault(plu => !items.ContainsKey(plu));
			if (free == 0) throw new Failure(Error.NoItem);
			return Fields(free);
		}

		/// <summary>
		/// Sells a programmed item; once the receipt closes, the item's turnover, sold quantity and
		/// stock and its group's totals take the sale.
		/// </summary>
		private string ItemSale()
		{
			Receipt open = FiscalReceipt();
			Item item = ItemAt(Plu(0));
			decimal quantity = Number(1, 1), price = Number(2, item.Price);
			decimal amount = Sell(item.Name, item.Group, price, quantity, 3, item.Department);
			open.Closed += () =>
			{
				item.Turnover += amount;
				item.Sold += quantity;
				item.Stock -= quantity;
				Sales.Add(day.ItemGroups, item.StockGroup, item.Group, price, quantity, amount);
			};
			return Fields(open.Document.Number);
		}

		private string PluReport()
		{
			Integer(0);
			int start = Plu(1), end = Plu(2);
			Begin(DocumentReport, "PLU REPORT");
			foreach (Item item in items.Values.Where(item => item.Plu >= start && item.Plu <= end))
			{
				Print(item.Plu + " " + item.Name + "  " + Money(item.Price) + "  sold " + Quantity(item.Sold) + " = " + Money(item.Turnover) + "  stock " + Quantity(item.Stock));
			}
			End("END OF REPORT");
			return "";
		}

		/// <summary>
		/// The first and last document from startDate to endDate (whole days) of the type sent, 0
		/// for any.
		/// </summary>
		private string SearchJournal()
		{
			DateTime start = Date(0).Date, end = Date(1).Date;
			int type = Integer(2, 0);
			List<Document> found = journal.Where(document => document.Date.Date >= start && document.Date.Date <= end && (type == 0 || document.Type == type)).ToList();
			if (found.Count == 0) throw new Failure(Error.NoRecord);
			return Fields(Stamp(found[0].Date), Stamp(found[^1].Date), found[0].Number, found[^1].Number);
		}

		/// <summary>
		/// Option 0 selects a document, 1 and 2 read its next line as text or as hex of its code
		/// page bytes, 3 prints it again.
		/// </summary>
		private string JournalCommand()
		{
			switch (Integer(0))
			{
				case 0: return SelectDocument();
				case 1: return Fields(NextLine());
				case 2: return Fields(Convert.ToHexString(Encoding.GetBytes(NextLine())));
				case 3: return Reprint(selected, "COPY");
				default: throw new Failure(Error.OutOfRange);
			}
		}

		private string SelectDocument()
		{
			int number = Integer(1), type = Integer(2, 0);
			Document document = journal.ElementAtOrDefault(number - 1);
			if (document == null || type != 0 && document.Type != type) throw new Failure(Error.NoRecord);
			selected = document;
			selectedLine = 0;
			return Fields(document.Number, document.Lines.Count, Stamp(document.Date), document.Type, document.ZNumber);
		}

		private string NextLine()
		{
			if (selected == null || selectedLine == selected.Lines.Count) throw new Failure(Error.NoRecord);
			return selected.Lines[selectedLine++];
		}

		/// <summary>
		/// Prints a document of the journal again, on the paper alone.
		/// </summary>
		private string Reprint(Document document, string title)
		{
			if (document == null) throw new Failure(Error.NoRecord);
			Console.WriteLine(title);
			foreach (string line in document.Lines) Console.WriteLine(line);
			return "";
		}
	}
}
