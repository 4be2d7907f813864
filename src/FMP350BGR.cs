/*
 * Wraps each numbered device command in a method that builds a tab-separated request, sends it,
 * and returns the reply fields as a string dictionary. Every command method follows the same path.
 * It appends each argument followed by a tab, then passes the command number and that text to the
 * inherited CustomCommand. It then calls CheckResult, which turns set status bits into a
 * FiscalException, splits the reply on tabs and rejects a nonzero first field. Reply fields are
 * stored by position under fixed key names, and fields absent from the reply leave their keys out.
 * Several methods share one command number and differ only in the arguments they send or in the
 * names they give the reply fields.
 */
using System.Collections.Generic;
using System.Text;
using System;
using System.Globalization;

namespace FiscalPrinterSDK
{
	/// <summary>
	/// Binds the FiscalPrinter base to the extended protocol and adds one wrapper per command. The
	/// class keeps a single field of its own, the last decoded error text. Ordering rules between
	/// commands are not enforced here. A rejected command surfaces as a FiscalException, either
	/// from CheckResult or from the reply's error code.
	/// </summary>
	public class FMP350BGR : FiscalPrinter
	{
		/// <summary>
		/// Holds the error text built by the most recent CheckResult call. It is reset to empty on
		/// every call, then filled with one line per matching status bit. It keeps its text after
		/// the exception is thrown, until the next command runs CheckResult again.
		/// </summary>
		private string infoLastErrorText;

		/// <summary>
		/// All construction work happens in the base class. This constructor only fixes the
		/// protocol to Extended and passes 1251 along with the communication object supplied by the
		/// caller.
		/// </summary>
		public FMP350BGR(FiscalComm comm) : base(comm, FiscalPrinterProtocol.Extended, 1251)
		{
		}

		/// <summary>
		/// Converts error bits in StatusBytes into one FiscalException. Only bytes 0, 1, 2 and 4
		/// are tested, each against fixed masks. Every set bit adds one line, in the order the
		/// checks appear, and any line at all causes a throw with code -23. Example: if byte 0 is
		/// 0x22 and the other tested bits are clear, masks 0x20 and 0x02 match. The text becomes
		/// the general-error line followed by the invalid-command line, and the exception carries
		/// both.
		/// </summary>
		private void CheckResult()
		{
			// Clearing first stops lines from an earlier command from being carried into this one.
			infoLastErrorText = "";
			// Bit 0x20 gets its own line in addition to any detailed bit of byte 0 or byte 1 below
			// it, so a single fault can yield two or more lines.
			if ((StatusBytes[0] & 0x20) != 0)	infoLastErrorText += "General error - OR of all errors marked with #.\n";
			if ((StatusBytes[0] & 0x10) != 0) infoLastErrorText += "# Failure in printing mechanism\n";
			if ((StatusBytes[0] & 0x02) != 0) infoLastErrorText += "# Invalid command code\n";
			if ((StatusBytes[0] & 0x01) != 0) infoLastErrorText += "# Incoming data has syntax error\n";
			if ((StatusBytes[1] & 0x02) != 0) infoLastErrorText += "# Command is not permitted.\n";
			if ((StatusBytes[1] & 0x01) != 0) infoLastErrorText += "#Overflow during command execution.\n";
			// The paper bit in byte 2 is handled like the error bits. When it is set, every
			// command method throws, including the ones that only read data.
			if ((StatusBytes[2] & 0x01) != 0) infoLastErrorText += "# Out of paper\n";
			// Byte 4 is a second group whose 0x20 line refers to the lines marked with an
			// asterisk. Byte 3 is never tested.
			if ((StatusBytes[4] & 0x20) != 0) infoLastErrorText += "OR of all mistakes marked by *\n";
			if ((StatusBytes[4] & 0x10) != 0) infoLastErrorText += "* Fiscal memory is full\n";
			if ((StatusBytes[4] & 0x01) != 0) infoLastErrorText += "* Fiscal memory write error\n";
			// The message is all collected lines joined, each ending in a newline. When no tested
			// bit is set, the method returns and its only effect is the cleared text.
			if (infoLastErrorText.Length > 0) throw new FiscalException(-23, infoLastErrorText);
		}

		/// <summary>
		/// Sends command 38 with an empty argument string and returns errorCode and, when the reply
		/// has a second field, slipNumber. Example: a reply of 0\t12 splits into two tokens, passes
		/// the zero check, and yields errorCode 0 and slipNumber 12. A reply of just 0 yields
		/// errorCode alone.
		/// </summary>
		public Dictionary<string, string> command38Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			// The builder stays empty, so ToString gives an empty string and command 38 goes out
			// with no argument text and no tab. The reply string returned here is all that the
			// rest of the method parses.
			string res = CustomCommand(38, buffer.ToString());
			// The status check runs before the reply is read. A set status bit therefore raises
			// the -23 exception and the reply's own error field is never parsed.
			CheckResult();
			// Split with a single tab separator keeps empty fields. A reply of 0\t\t7 gives three
			// tokens with an empty middle one, so positions never shift when a field is blank.
			string[] tokens = res.Split(new[] { '\t' });
			// String.Split always returns at least one element, even for an empty reply, so this
			// test always holds and tokens[0] always exists. An empty reply reaches int.Parse as
			// an empty string and throws FormatException.
			if (tokens.Length >= 1)
			{
				// The first token must be a plain integer. int.Parse reads it in the invariant
				// culture, as the device sends it, and throws on non-numeric text. Any nonzero value,
				// including a negative one, is raised as a FiscalException carrying that same number.
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				// Only zero counts as success. A value outside the int range never gets here,
				// because int.Parse throws OverflowException first.
				if (errorCode != 0)
				{
					// The message embeds tokens[0] exactly as received, including any surrounding
					// whitespace int.Parse accepted. The text can therefore differ from the number
					// in the exception code; for example, 05 gives code 5.
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			// Each key is added only if the reply reached that position, so a short reply gives a
			// smaller dictionary. Indexing a missing key throws KeyNotFoundException, while
			// TryGetValue just reports absence. Fields beyond the last mapped position are
			// ignored.
			Dictionary<string, string> results = new Dictionary<string, string>();
			// errorCode stays the raw string, which at this point always parses to zero.
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			// Index 1 is read only when the reply had a tab after the error code. A reply of 0\t
			// splits into two tokens and gives an empty slipNumber rather than no key.
			if (tokens.Length >= 2) results["slipNumber"] = tokens[1];

			// A new dictionary is built on every call, so results of separate calls never share
			// state.
			return results;
		}

		/// <summary>
		/// Sends command 39 with no arguments and reads errorCode and an optional slipNumber from
		/// the first two fields, exactly as the command 38 wrapper does. A reply of 0\t5\t has a
		/// trailing tab that creates an empty third token, which is ignored.
		/// </summary>
		public Dictionary<string, string> command39Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(39, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["slipNumber"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends command 42 with the caller's text followed by one tab; text abc goes out as abc\t.
		/// The text is appended unchanged with no escaping. A null text appends nothing, so the
		/// request is then just a tab. Only errorCode is returned.
		/// </summary>
		public Dictionary<string, string> command42Variant0Version0(string text)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(text);
			buffer.Append("\t");
			// The trailing tab closes the single field the same way it closes each field in every
			// wrapper that sends arguments.
			string res = CustomCommand(42, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			// The key is set without a length test because Split always yields tokens[0]. Any
			// further reply fields are discarded.
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends command 44 with lines as one tab-closed field and returns only errorCode. The
		/// value passes through unchecked and unconverted, so its layout is whatever the caller
		/// supplies.
		/// </summary>
		public Dictionary<string, string> command44Variant0Version0(string lines)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(lines);
			buffer.Append("\t");
			string res = CustomCommand(44, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends command 45 with no arguments. On success the dictionary holds errorCode alone,
		/// whatever else the reply carries.
		/// </summary>
		public Dictionary<string, string> command45Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(45, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Builds a four-field request in parameter order, each field closed by a tab. For
		/// arguments a, b, c and an empty invoice the text is a\tb\tc\t\t. An empty or null
		/// argument still leaves its tab, so later fields keep their positions. The reply gives
		/// errorCode and, when present, slipNumber.
		/// </summary>
		public Dictionary<string, string> command48Variant0Version0(string opCode, string opPwd, string tillNmb, string invoice)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(opCode);
			buffer.Append("\t");
			buffer.Append(opPwd);
			buffer.Append("\t");
			buffer.Append(tillNmb);
			buffer.Append("\t");
			buffer.Append(invoice);
			buffer.Append("\t");
			// The four fields go to CustomCommand as one joined string, not as a separate list.
			string res = CustomCommand(48, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["slipNumber"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends command 49 with seven tab-closed fields in the order pluName, taxCd, price,
		/// quantity, discountType, discountValue, department. Values go out exactly as given, with
		/// no number formatting, so a price of 1.50 is sent as the characters the caller wrote.
		/// Returns errorCode, plus slipNumber when present.
		/// </summary>
		public Dictionary<string, string> command49Variant0Version0(string pluName, string taxCd, string price, string quantity, string discountType, string discountValue, string department)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(pluName);
			buffer.Append("\t");
			buffer.Append(taxCd);
			buffer.Append("\t");
			buffer.Append(price);
			buffer.Append("\t");
			buffer.Append(quantity);
			buffer.Append("\t");
			buffer.Append(discountType);
			buffer.Append("\t");
			buffer.Append(discountValue);
			buffer.Append("\t");
			buffer.Append(department);
			buffer.Append("\t");
			// The Append order is the field order sent. Since every argument is a string, swapping
			// two Append pairs changes the meaning without any compile error.
			string res = CustomCommand(49, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["slipNumber"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends command 50 without arguments and maps up to eleven reply fields. nZreport is at
		/// position 1, taxA to taxH at positions 2 to 9, and entDate at 10. Example: a reply with
		/// four fields yields errorCode, nZreport, taxA and taxB; taxC onward are absent, not
		/// empty.
		/// </summary>
		public Dictionary<string, string> command50Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(50, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["nZreport"] = tokens[1];
			if (tokens.Length >= 3) results["taxA"] = tokens[2];
			if (tokens.Length >= 4) results["taxB"] = tokens[3];
			if (tokens.Length >= 5) results["taxC"] = tokens[4];
			if (tokens.Length >= 6) results["taxD"] = tokens[5];
			if (tokens.Length >= 7) results["taxE"] = tokens[6];
			if (tokens.Length >= 8) results["taxF"] = tokens[7];
			if (tokens.Length >= 9) results["taxG"] = tokens[8];
			if (tokens.Length >= 10) results["taxH"] = tokens[9];
			// entDate is the eleventh token. A reply with exactly ten tokens returns every tax key
			// but no entDate.
			if (tokens.Length >= 11) results["entDate"] = tokens[10];

			return results;
		}

		/// <summary>
		/// Sends print, discountType and discountValue to command 51 as three tab-closed fields.
		/// The reply maps slipNumber, subtotal, then taxA to taxH at positions 3 to 10. The tax
		/// keys therefore sit one place later than in the command 50 wrapper, where taxA is at
		/// position 2.
		/// </summary>
		public Dictionary<string, string> command51Variant0Version0(string print, string discountType, string discountValue)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(print);
			buffer.Append("\t");
			buffer.Append(discountType);
			buffer.Append("\t");
			buffer.Append(discountValue);
			buffer.Append("\t");
			string res = CustomCommand(51, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["slipNumber"] = tokens[1];
			if (tokens.Length >= 3) results["subtotal"] = tokens[2];
			if (tokens.Length >= 4) results["taxA"] = tokens[3];
			if (tokens.Length >= 5) results["taxB"] = tokens[4];
			if (tokens.Length >= 6) results["taxC"] = tokens[5];
			if (tokens.Length >= 7) results["taxD"] = tokens[6];
			if (tokens.Length >= 8) results["taxE"] = tokens[7];
			if (tokens.Length >= 9) results["taxF"] = tokens[8];
			if (tokens.Length >= 10) results["taxG"] = tokens[9];
			if (tokens.Length >= 11) results["taxH"] = tokens[10];

			return results;
		}

		/// <summary>
		/// Sends paidMode and amount to command 53 and returns status and amount from positions 1
		/// and 2. The returned amount is read from the reply, not copied from the argument of the
		/// same name.
		/// </summary>
		public Dictionary<string, string> command53Variant0Version0(string paidMode, string amount)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(paidMode);
			buffer.Append("\t");
			buffer.Append(amount);
			buffer.Append("\t");
			string res = CustomCommand(53, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["status"] = tokens[1];
			if (tokens.Length >= 3) results["amount"] = tokens[2];

			return results;
		}

		/// <summary>
		/// Uses the same command number and reply layout as the two-argument form, with change
		/// added as a third field: the request is paidMode\tamount\tchange\t. Choosing between the
		/// two forms decides only whether that third field is sent.
		/// </summary>
		public Dictionary<string, string> command53Variant1Version0(string paidMode, string amount, string change)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(paidMode);
			buffer.Append("\t");
			buffer.Append(amount);
			buffer.Append("\t");
			buffer.Append(change);
			buffer.Append("\t");
			string res = CustomCommand(53, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["status"] = tokens[1];
			if (tokens.Length >= 3) results["amount"] = tokens[2];

			return results;
		}

		/// <summary>
		/// Sends the text as one tab-closed field to command 54 and keeps only errorCode. Failure
		/// can come from a status bit, with code -23, or from a nonzero first field, with that
		/// field's number; both surface as FiscalException.
		/// </summary>
		public Dictionary<string, string> command54Variant0Version0(string text)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(text);
			buffer.Append("\t");
			string res = CustomCommand(54, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends command 56 with no arguments and reads the reply like the command 38 wrapper:
		/// errorCode, then an optional slipNumber.
		/// </summary>
		public Dictionary<string, string> command56Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(56, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["slipNumber"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends eight fields to command 57 in the order seller, receiver, buyer, address1,
		/// address2, typeTAXN, tAXN, vATN. The builder adds eight tabs of its own, one after each
		/// field, whether or not a value is empty. Only errorCode comes back.
		/// </summary>
		public Dictionary<string, string> command57Variant0Version0(string seller, string receiver, string buyer, string address1, string address2, string typeTAXN, string tAXN, string vATN)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(seller);
			buffer.Append("\t");
			buffer.Append(receiver);
			buffer.Append("\t");
			buffer.Append(buyer);
			buffer.Append("\t");
			buffer.Append(address1);
			buffer.Append("\t");
			buffer.Append(address2);
			buffer.Append("\t");
			buffer.Append(typeTAXN);
			buffer.Append("\t");
			buffer.Append(tAXN);
			buffer.Append("\t");
			buffer.Append(vATN);
			buffer.Append("\t");
			string res = CustomCommand(57, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends pluCode, quanity, price, discountType and discountValue to command 58 as five
		/// tab-closed fields. The reply gives errorCode and, when present, slipNumber.
		/// </summary>
		public Dictionary<string, string> command58Variant0Version0(string pluCode, string quanity, string price, string discountType, string discountValue)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(pluCode);
			buffer.Append("\t");
			buffer.Append(quanity);
			buffer.Append("\t");
			buffer.Append(price);
			buffer.Append("\t");
			buffer.Append(discountType);
			buffer.Append("\t");
			buffer.Append(discountValue);
			buffer.Append("\t");
			string res = CustomCommand(58, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["slipNumber"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends command 60 with an empty argument string and returns errorCode alone.
		/// </summary>
		public Dictionary<string, string> command60Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(60, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends the dateTime string to command 61 exactly as passed. No date formatting or
		/// validation happens here, so the text must already be in the layout the device accepts.
		/// Returns errorCode.
		/// </summary>
		public Dictionary<string, string> command61Variant0Version0(string dateTime)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(dateTime);
			buffer.Append("\t");
			string res = CustomCommand(61, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends command 62 without arguments. The second reply field, if present, is returned
		/// under dateTime as raw text, not parsed into a DateTime.
		/// </summary>
		public Dictionary<string, string> command62Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(62, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["dateTime"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends type to command 64 and maps nRep at position 1, sumA to sumH at positions 2 to 9,
		/// and date at 10. Anything beyond index 10 is dropped.
		/// </summary>
		public Dictionary<string, string> command64Variant0Version0(string type)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(type);
			buffer.Append("\t");
			string res = CustomCommand(64, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["nRep"] = tokens[1];
			if (tokens.Length >= 3) results["sumA"] = tokens[2];
			if (tokens.Length >= 4) results["sumB"] = tokens[3];
			if (tokens.Length >= 5) results["sumC"] = tokens[4];
			if (tokens.Length >= 6) results["sumD"] = tokens[5];
			if (tokens.Length >= 7) results["sumE"] = tokens[6];
			if (tokens.Length >= 8) results["sumF"] = tokens[7];
			if (tokens.Length >= 9) results["sumG"] = tokens[8];
			if (tokens.Length >= 10) results["sumH"] = tokens[9];
			if (tokens.Length >= 11) results["date"] = tokens[10];

			return results;
		}

		/// <summary>
		/// Uses the same request shape and mapping as the command 64 wrapper up to sumH, but has no
		/// date key. Position 10 is not read even if the reply contains it.
		/// </summary>
		public Dictionary<string, string> command65Variant0Version0(string type)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(type);
			buffer.Append("\t");
			string res = CustomCommand(65, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["nRep"] = tokens[1];
			if (tokens.Length >= 3) results["sumA"] = tokens[2];
			if (tokens.Length >= 4) results["sumB"] = tokens[3];
			if (tokens.Length >= 5) results["sumC"] = tokens[4];
			if (tokens.Length >= 6) results["sumD"] = tokens[5];
			if (tokens.Length >= 7) results["sumE"] = tokens[6];
			if (tokens.Length >= 8) results["sumF"] = tokens[7];
			if (tokens.Length >= 9) results["sumG"] = tokens[8];
			if (tokens.Length >= 10) results["sumH"] = tokens[9];

			return results;
		}

		/// <summary>
		/// Sends start and end to command 66 and reads start, end and current from positions 1 to
		/// 3. The returned start and end come from the reply, not from the arguments.
		/// </summary>
		public Dictionary<string, string> command66Variant0Version0(string start, string end)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(start);
			buffer.Append("\t");
			buffer.Append(end);
			buffer.Append("\t");
			string res = CustomCommand(66, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["start"] = tokens[1];
			if (tokens.Length >= 3) results["end"] = tokens[2];
			if (tokens.Length >= 4) results["current"] = tokens[3];

			return results;
		}

		/// <summary>
		/// Sends only end to command 66, so the request holds a single field, end\t. The reply is
		/// read with the same four keys as the two-argument form.
		/// </summary>
		public Dictionary<string, string> command66Variant1Version0(string end)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(end);
			buffer.Append("\t");
			string res = CustomCommand(66, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["start"] = tokens[1];
			if (tokens.Length >= 3) results["end"] = tokens[2];
			if (tokens.Length >= 4) results["current"] = tokens[3];

			return results;
		}

		/// <summary>
		/// Sends command 68 with no arguments and returns reportsLeft from position 1 as text. A
		/// caller needing a number must parse it and handle the case where the key is absent.
		/// </summary>
		public Dictionary<string, string> command68Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(68, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["reportsLeft"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends reportType to command 69 and maps nRep plus totA to totH from positions 1 to 9, so
		/// the result holds ten keys at most.
		/// </summary>
		public Dictionary<string, string> command69Variant0Version0(string reportType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(reportType);
			buffer.Append("\t");
			string res = CustomCommand(69, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["nRep"] = tokens[1];
			if (tokens.Length >= 3) results["totA"] = tokens[2];
			if (tokens.Length >= 4) results["totB"] = tokens[3];
			if (tokens.Length >= 5) results["totC"] = tokens[4];
			if (tokens.Length >= 6) results["totD"] = tokens[5];
			if (tokens.Length >= 7) results["totE"] = tokens[6];
			if (tokens.Length >= 8) results["totF"] = tokens[7];
			if (tokens.Length >= 9) results["totG"] = tokens[8];
			if (tokens.Length >= 10) results["totH"] = tokens[9];

			return results;
		}

		/// <summary>
		/// Sends type and amount to command 70 and returns cashSum, cashIn and cashOut from
		/// positions 1 to 3. Example: a reply of 0\tx\ty\tz yields errorCode 0, cashSum x, cashIn y
		/// and cashOut z, while a reply of 0 alone yields errorCode only.
		/// </summary>
		public Dictionary<string, string> command70Variant0Version0(string type, string amount)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(type);
			buffer.Append("\t");
			buffer.Append(amount);
			buffer.Append("\t");
			string res = CustomCommand(70, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["cashSum"] = tokens[1];
			if (tokens.Length >= 3) results["cashIn"] = tokens[2];
			if (tokens.Length >= 4) results["cashOut"] = tokens[3];

			return results;
		}

		/// <summary>
		/// Sends infoType to command 71 and keeps only errorCode; other reply fields are not
		/// returned.
		/// </summary>
		public Dictionary<string, string> command71Variant0Version0(string infoType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(infoType);
			buffer.Append("\t");
			string res = CustomCommand(71, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends serialNumber and tAXnumber to command 72 as two tab-closed fields and returns only
		/// errorCode.
		/// </summary>
		public Dictionary<string, string> command72Variant0Version0(string serialNumber, string tAXnumber)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(serialNumber);
			buffer.Append("\t");
			buffer.Append(tAXnumber);
			buffer.Append("\t");
			string res = CustomCommand(72, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends command 74 with no arguments and returns the second reply field under statusBytes
		/// as text. That string is separate from the inherited StatusBytes that CheckResult tests,
		/// and it is not decoded here.
		/// </summary>
		public Dictionary<string, string> command74Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(74, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["statusBytes"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends command 76 with no arguments and maps isOpen, number, items, amount and payed from
		/// positions 1 to 5. Each value stays as the device sent it, so isOpen is a string, not a
		/// bool.
		/// </summary>
		public Dictionary<string, string> command76Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(76, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["isOpen"] = tokens[1];
			if (tokens.Length >= 3) results["number"] = tokens[2];
			if (tokens.Length >= 4) results["items"] = tokens[3];
			if (tokens.Length >= 5) results["amount"] = tokens[4];
			if (tokens.Length >= 6) results["payed"] = tokens[5];

			return results;
		}

		/// <summary>
		/// Sends hz and mSec to command 80 as two tab-closed fields. Both are strings, so the
		/// caller formats the numbers. Only errorCode is returned.
		/// </summary>
		public Dictionary<string, string> command80Variant0Version0(string hz, string mSec)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(hz);
			buffer.Append("\t");
			buffer.Append(mSec);
			buffer.Append("\t");
			string res = CustomCommand(80, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends nine fields to command 83: taxA to taxH in that order, then decimalPoint last.
		/// Returns remainingChanges from position 1 when present.
		/// </summary>
		public Dictionary<string, string> command83Variant0Version0(string taxA, string taxB, string taxC, string taxD, string taxE, string taxF, string taxG, string taxH, string decimalPoint)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(taxA);
			buffer.Append("\t");
			buffer.Append(taxB);
			buffer.Append("\t");
			buffer.Append(taxC);
			buffer.Append("\t");
			buffer.Append(taxD);
			buffer.Append("\t");
			buffer.Append(taxE);
			buffer.Append("\t");
			buffer.Append(taxF);
			buffer.Append("\t");
			buffer.Append(taxG);
			buffer.Append("\t");
			buffer.Append(taxH);
			buffer.Append("\t");
			buffer.Append(decimalPoint);
			buffer.Append("\t");
			string res = CustomCommand(83, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["remainingChanges"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends barcodeType, then barcodeData, to command 84. barcodeData is appended unchanged,
		/// so any tab it contains is sent inside the request as is. Returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command84Variant0Version0(string barcodeType, string barcodeData)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(barcodeType);
			buffer.Append("\t");
			buffer.Append(barcodeData);
			buffer.Append("\t");
			string res = CustomCommand(84, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends command 86 without arguments. The reply mapping matches the command 62 wrapper:
		/// errorCode and an optional dateTime string.
		/// </summary>
		public Dictionary<string, string> command86Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(86, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["dateTime"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends itemGroup to command 87 and maps totSales, totSum and name from positions 1 to 3.
		/// </summary>
		public Dictionary<string, string> command87Variant0Version0(string itemGroup)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(itemGroup);
			buffer.Append("\t");
			string res = CustomCommand(87, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["totSales"] = tokens[1];
			if (tokens.Length >= 3) results["totSum"] = tokens[2];
			if (tokens.Length >= 4) results["name"] = tokens[3];

			return results;
		}

		/// <summary>
		/// Sends departmentNumber to command 88 and maps taxGr, price, totSales, totSum and name
		/// from positions 1 to 5. Because name comes last, a reply cut short loses name before any
		/// other key.
		/// </summary>
		public Dictionary<string, string> command88Variant0Version0(string departmentNumber)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(departmentNumber);
			buffer.Append("\t");
			string res = CustomCommand(88, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["taxGr"] = tokens[1];
			if (tokens.Length >= 3) results["price"] = tokens[2];
			if (tokens.Length >= 4) results["totSales"] = tokens[3];
			if (tokens.Length >= 5) results["totSum"] = tokens[4];
			if (tokens.Length >= 6) results["name"] = tokens[5];

			return results;
		}

		/// <summary>
		/// Sends testType to command 89 and returns records from position 1 when present.
		/// </summary>
		public Dictionary<string, string> command89Variant0Version0(string testType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(testType);
			buffer.Append("\t");
			string res = CustomCommand(89, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["records"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends newFormat to command 90 and maps eight identification fields from positions 1 to
		/// 8, ending with serialNumber and fMNumber.
		/// </summary>
		public Dictionary<string, string> command90Variant0Version0(string newFormat)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(newFormat);
			buffer.Append("\t");
			string res = CustomCommand(90, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			// The space in this key is part of the string, so a lookup must use device name
			// exactly; a key such as deviceName is not present.
			if (tokens.Length >= 2) results["device name"] = tokens[1];
			if (tokens.Length >= 3) results["fwRev"] = tokens[2];
			if (tokens.Length >= 4) results["fwDate"] = tokens[3];
			if (tokens.Length >= 5) results["fwTime"] = tokens[4];
			if (tokens.Length >= 6) results["checksum"] = tokens[5];
			if (tokens.Length >= 7) results["sw"] = tokens[6];
			if (tokens.Length >= 8) results["serialNumber"] = tokens[7];
			if (tokens.Length >= 9) results["fMNumber"] = tokens[8];

			return results;
		}

		/// <summary>
		/// Has the same command number, request shape and reply keys as the newFormat form. Only
		/// the argument's name differs, so both methods send identical requests for identical text.
		/// </summary>
		public Dictionary<string, string> command90Variant1Version0(string calculate)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(calculate);
			buffer.Append("\t");
			string res = CustomCommand(90, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["device name"] = tokens[1];
			if (tokens.Length >= 3) results["fwRev"] = tokens[2];
			if (tokens.Length >= 4) results["fwDate"] = tokens[3];
			if (tokens.Length >= 5) results["fwTime"] = tokens[4];
			if (tokens.Length >= 6) results["checksum"] = tokens[5];
			if (tokens.Length >= 7) results["sw"] = tokens[6];
			if (tokens.Length >= 8) results["serialNumber"] = tokens[7];
			if (tokens.Length >= 9) results["fMNumber"] = tokens[8];

			return results;
		}

		/// <summary>
		/// Sends serialNumber and fMnumber to command 91 and returns country from position 1 when
		/// present.
		/// </summary>
		public Dictionary<string, string> command91Variant0Version0(string serialNumber, string fMnumber)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(serialNumber);
			buffer.Append("\t");
			buffer.Append(fMnumber);
			buffer.Append("\t");
			string res = CustomCommand(91, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["country"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends type to command 92 and returns errorCode alone.
		/// </summary>
		public Dictionary<string, string> command92Variant0Version0(string type)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(type);
			buffer.Append("\t");
			string res = CustomCommand(92, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends type, startDate and endDate to command 94 as three tab-closed fields. The dates
		/// pass through as caller-formatted text. Returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command94Variant0Version0(string type, string startDate, string endDate)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(type);
			buffer.Append("\t");
			buffer.Append(startDate);
			buffer.Append("\t");
			buffer.Append(endDate);
			buffer.Append("\t");
			string res = CustomCommand(94, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends type, startNumber and endNumber to command 95, in the same three-field shape as
		/// the command 94 wrapper but with number bounds instead of dates. Returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command95Variant0Version0(string type, string startNumber, string endNumber)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(type);
			buffer.Append("\t");
			buffer.Append(startNumber);
			buffer.Append("\t");
			buffer.Append(endNumber);
			buffer.Append("\t");
			string res = CustomCommand(95, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends tAXnumber to command 98 as one tab-closed field and returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command98Variant0Version0(string tAXnumber)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(tAXnumber);
			buffer.Append("\t");
			string res = CustomCommand(98, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends command 99 with no arguments and returns tAXnumber from position 1 when present.
		/// </summary>
		public Dictionary<string, string> command99Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(99, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["tAXnumber"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends code to command 100 and maps code and errorMessage from positions 1 and 2.
		/// </summary>
		public Dictionary<string, string> command100Variant0Version0(string code)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(code);
			buffer.Append("\t");
			string res = CustomCommand(100, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["code"] = tokens[1];
			// errorMessage is reachable only when the first field is zero, because any other value
			// throws before the dictionary is built.
			if (tokens.Length >= 3) results["errorMessage"] = tokens[2];

			return results;
		}

		/// <summary>
		/// Sends operatorCode, oldPassword and newPassword to command 101 as three tab-closed
		/// fields, appended as given in that order. Returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command101Variant0Version0(string operatorCode, string oldPassword, string newPassword)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(operatorCode);
			buffer.Append("\t");
			buffer.Append(oldPassword);
			buffer.Append("\t");
			buffer.Append(newPassword);
			buffer.Append("\t");
			string res = CustomCommand(101, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends command 103 without arguments and maps sumVATA to sumVATH from positions 1 to 8,
		/// then inv and invNmb at 9 and 10.
		/// </summary>
		public Dictionary<string, string> command103Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(103, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["sumVATA"] = tokens[1];
			if (tokens.Length >= 3) results["sumVATB"] = tokens[2];
			if (tokens.Length >= 4) results["sumVATC"] = tokens[3];
			if (tokens.Length >= 5) results["sumVATD"] = tokens[4];
			if (tokens.Length >= 6) results["sumVATE"] = tokens[5];
			if (tokens.Length >= 7) results["sumVATF"] = tokens[6];
			if (tokens.Length >= 8) results["sumVATG"] = tokens[7];
			if (tokens.Length >= 9) results["sumVATH"] = tokens[8];
			if (tokens.Length >= 10) results["inv"] = tokens[9];
			if (tokens.Length >= 11) results["invNmb"] = tokens[10];

			return results;
		}

		/// <summary>
		/// Sends firstOper, lastOper and clear to command 105 as three tab-closed fields and
		/// returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command105Variant0Version0(string firstOper, string lastOper, string clear)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(firstOper);
			buffer.Append("\t");
			buffer.Append(lastOper);
			buffer.Append("\t");
			buffer.Append(clear);
			buffer.Append("\t");
			string res = CustomCommand(105, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends a single option field to command 107 and returns total and prog from positions 1
		/// and 2. Every command 107 wrapper starts its request with option. What follows it, and
		/// how the reply is named, depend on which wrapper is called; option is not checked here.
		/// </summary>
		public Dictionary<string, string> command107Variant0Version0(string option)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["total"] = tokens[1];
			if (tokens.Length >= 3) results["prog"] = tokens[2];

			return results;
		}

		/// <summary>
		/// Sends fourteen tab-closed fields to command 107, with option first and itemName last.
		/// Between them come PLU, taxGr, dep, group, priceType, price, addQty, quantity and bar1 to
		/// bar4, in that order. Empty barcode slots still get their tab, which keeps itemName in
		/// the fourteenth field. Returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command107Variant1Version0(string option, string PLU, string taxGr, string dep, string group, string priceType, string price, string addQty, string quantity, string bar1, string bar2, string bar3, string bar4, string itemName)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(PLU);
			buffer.Append("\t");
			buffer.Append(taxGr);
			buffer.Append("\t");
			buffer.Append(dep);
			buffer.Append("\t");
			buffer.Append(group);
			buffer.Append("\t");
			buffer.Append(priceType);
			buffer.Append("\t");
			buffer.Append(price);
			buffer.Append("\t");
			buffer.Append(addQty);
			buffer.Append("\t");
			buffer.Append(quantity);
			buffer.Append("\t");
			buffer.Append(bar1);
			buffer.Append("\t");
			buffer.Append(bar2);
			buffer.Append("\t");
			buffer.Append(bar3);
			buffer.Append("\t");
			buffer.Append(bar4);
			buffer.Append("\t");
			buffer.Append(itemName);
			buffer.Append("\t");
			// All fourteen fields travel as one string. Dropping one Append-and-tab pair would
			// move every later field one place earlier.
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends option, PLU and quantity to command 107 and returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command107Variant2Version0(string option, string PLU, string quantity)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(PLU);
			buffer.Append("\t");
			buffer.Append(quantity);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends option, startPLU and endPLU to command 107 and returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command107Variant3Version0(string option, string startPLU, string endPLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(startPLU);
			buffer.Append("\t");
			buffer.Append(endPLU);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Shares the three-field shape of the startPLU form but fills the second and third fields
		/// with deleteAll and lastPLU. Both build the request the same way, so only the values sent
		/// set them apart.
		/// </summary>
		public Dictionary<string, string> command107Variant3Version1(string option, string deleteAll, string lastPLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(deleteAll);
			buffer.Append("\t");
			buffer.Append(lastPLU);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends option and PLU to command 107 and maps up to fourteen item fields from positions 1
		/// to 14. These are PLU, taxGr, department, stockGroup, priceType, price, turnover,
		/// soldQty, stockQty, bar1 to bar4 and itemName. Example: a reply of 0\t5\t1 gives
		/// errorCode, PLU 5 and taxGr 1 only.
		/// </summary>
		public Dictionary<string, string> command107Variant4Version0(string option, string PLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(PLU);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["PLU"] = tokens[1];
			if (tokens.Length >= 3) results["taxGr"] = tokens[2];
			if (tokens.Length >= 4) results["department"] = tokens[3];
			if (tokens.Length >= 5) results["stockGroup"] = tokens[4];
			if (tokens.Length >= 6) results["priceType"] = tokens[5];
			if (tokens.Length >= 7) results["price"] = tokens[6];
			if (tokens.Length >= 8) results["turnover"] = tokens[7];
			if (tokens.Length >= 9) results["soldQty"] = tokens[8];
			if (tokens.Length >= 10) results["stockQty"] = tokens[9];
			if (tokens.Length >= 11) results["bar1"] = tokens[10];
			if (tokens.Length >= 12) results["bar2"] = tokens[11];
			if (tokens.Length >= 13) results["bar3"] = tokens[12];
			if (tokens.Length >= 14) results["bar4"] = tokens[13];
			if (tokens.Length >= 15) results["itemName"] = tokens[14];

			return results;
		}

		/// <summary>
		/// Request and reply handling are the same as in the option-and-PLU form above. Only the
		/// option value passed by the caller tells them apart.
		/// </summary>
		public Dictionary<string, string> command107Variant5Version0(string option, string PLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(PLU);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["PLU"] = tokens[1];
			if (tokens.Length >= 3) results["taxGr"] = tokens[2];
			if (tokens.Length >= 4) results["department"] = tokens[3];
			if (tokens.Length >= 5) results["stockGroup"] = tokens[4];
			if (tokens.Length >= 6) results["priceType"] = tokens[5];
			if (tokens.Length >= 7) results["price"] = tokens[6];
			if (tokens.Length >= 8) results["turnover"] = tokens[7];
			if (tokens.Length >= 9) results["soldQty"] = tokens[8];
			if (tokens.Length >= 10) results["stockQty"] = tokens[9];
			if (tokens.Length >= 11) results["bar1"] = tokens[10];
			if (tokens.Length >= 12) results["bar2"] = tokens[11];
			if (tokens.Length >= 13) results["bar3"] = tokens[12];
			if (tokens.Length >= 14) results["bar4"] = tokens[13];
			if (tokens.Length >= 15) results["itemName"] = tokens[14];

			return results;
		}

		/// <summary>
		/// Uses the same two-field request and fifteen-key reply mapping as the other
		/// option-and-PLU wrappers of command 107, with bar1 to bar4 at positions 10 to 13 and
		/// itemName at 14.
		/// </summary>
		public Dictionary<string, string> command107Variant6Version0(string option, string PLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(PLU);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["PLU"] = tokens[1];
			if (tokens.Length >= 3) results["taxGr"] = tokens[2];
			if (tokens.Length >= 4) results["department"] = tokens[3];
			if (tokens.Length >= 5) results["stockGroup"] = tokens[4];
			if (tokens.Length >= 6) results["priceType"] = tokens[5];
			if (tokens.Length >= 7) results["price"] = tokens[6];
			if (tokens.Length >= 8) results["turnover"] = tokens[7];
			if (tokens.Length >= 9) results["soldQty"] = tokens[8];
			if (tokens.Length >= 10) results["stockQty"] = tokens[9];
			if (tokens.Length >= 11) results["bar1"] = tokens[10];
			if (tokens.Length >= 12) results["bar2"] = tokens[11];
			if (tokens.Length >= 13) results["bar3"] = tokens[12];
			if (tokens.Length >= 14) results["bar4"] = tokens[13];
			if (tokens.Length >= 15) results["itemName"] = tokens[14];

			return results;
		}

		/// <summary>
		/// Sends option alone to command 107 but reads the reply with the full item layout. A
		/// one-field request can therefore still return PLU, price, stock figures and itemName.
		/// </summary>
		public Dictionary<string, string> command107Variant7Version0(string option)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["PLU"] = tokens[1];
			if (tokens.Length >= 3) results["taxGr"] = tokens[2];
			if (tokens.Length >= 4) results["department"] = tokens[3];
			if (tokens.Length >= 5) results["stockGroup"] = tokens[4];
			if (tokens.Length >= 6) results["priceType"] = tokens[5];
			if (tokens.Length >= 7) results["price"] = tokens[6];
			if (tokens.Length >= 8) results["turnover"] = tokens[7];
			if (tokens.Length >= 9) results["soldQty"] = tokens[8];
			if (tokens.Length >= 10) results["stockQty"] = tokens[9];
			if (tokens.Length >= 11) results["bar1"] = tokens[10];
			if (tokens.Length >= 12) results["bar2"] = tokens[11];
			if (tokens.Length >= 13) results["bar3"] = tokens[12];
			if (tokens.Length >= 14) results["bar4"] = tokens[13];
			if (tokens.Length >= 15) results["itemName"] = tokens[14];

			return results;
		}

		/// <summary>
		/// Sends option and PLU to command 107 and maps the item reply by position. soldQty and
		/// stockQty come from tokens 8 and 9 and stay as text.
		/// </summary>
		public Dictionary<string, string> command107Variant8Version0(string option, string PLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(PLU);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["PLU"] = tokens[1];
			if (tokens.Length >= 3) results["taxGr"] = tokens[2];
			if (tokens.Length >= 4) results["department"] = tokens[3];
			if (tokens.Length >= 5) results["stockGroup"] = tokens[4];
			if (tokens.Length >= 6) results["priceType"] = tokens[5];
			if (tokens.Length >= 7) results["price"] = tokens[6];
			if (tokens.Length >= 8) results["turnover"] = tokens[7];
			if (tokens.Length >= 9) results["soldQty"] = tokens[8];
			if (tokens.Length >= 10) results["stockQty"] = tokens[9];
			if (tokens.Length >= 11) results["bar1"] = tokens[10];
			if (tokens.Length >= 12) results["bar2"] = tokens[11];
			if (tokens.Length >= 13) results["bar3"] = tokens[12];
			if (tokens.Length >= 14) results["bar4"] = tokens[13];
			if (tokens.Length >= 15) results["itemName"] = tokens[14];

			return results;
		}

		/// <summary>
		/// Uses the same request and item mapping as the other option-and-PLU forms. A reply that
		/// stops after price leaves turnover, the quantities, the barcodes and itemName absent.
		/// </summary>
		public Dictionary<string, string> command107Variant9Version0(string option, string PLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(PLU);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["PLU"] = tokens[1];
			if (tokens.Length >= 3) results["taxGr"] = tokens[2];
			if (tokens.Length >= 4) results["department"] = tokens[3];
			if (tokens.Length >= 5) results["stockGroup"] = tokens[4];
			if (tokens.Length >= 6) results["priceType"] = tokens[5];
			if (tokens.Length >= 7) results["price"] = tokens[6];
			if (tokens.Length >= 8) results["turnover"] = tokens[7];
			if (tokens.Length >= 9) results["soldQty"] = tokens[8];
			if (tokens.Length >= 10) results["stockQty"] = tokens[9];
			if (tokens.Length >= 11) results["bar1"] = tokens[10];
			if (tokens.Length >= 12) results["bar2"] = tokens[11];
			if (tokens.Length >= 13) results["bar3"] = tokens[12];
			if (tokens.Length >= 14) results["bar4"] = tokens[13];
			if (tokens.Length >= 15) results["itemName"] = tokens[14];

			return results;
		}

		/// <summary>
		/// Sends an option-only request, like the first item-reading form, and reads the reply with
		/// the same fifteen-key item layout.
		/// </summary>
		public Dictionary<string, string> command107Variant10Version0(string option)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["PLU"] = tokens[1];
			if (tokens.Length >= 3) results["taxGr"] = tokens[2];
			if (tokens.Length >= 4) results["department"] = tokens[3];
			if (tokens.Length >= 5) results["stockGroup"] = tokens[4];
			if (tokens.Length >= 6) results["priceType"] = tokens[5];
			if (tokens.Length >= 7) results["price"] = tokens[6];
			if (tokens.Length >= 8) results["turnover"] = tokens[7];
			if (tokens.Length >= 9) results["soldQty"] = tokens[8];
			if (tokens.Length >= 10) results["stockQty"] = tokens[9];
			if (tokens.Length >= 11) results["bar1"] = tokens[10];
			if (tokens.Length >= 12) results["bar2"] = tokens[11];
			if (tokens.Length >= 13) results["bar3"] = tokens[12];
			if (tokens.Length >= 14) results["bar4"] = tokens[13];
			if (tokens.Length >= 15) results["itemName"] = tokens[14];

			return results;
		}

		/// <summary>
		/// Sends a two-field request, option then PLU, and reads the reply with the item layout.
		/// PLU in the result comes from the reply's second field, not from the argument.
		/// </summary>
		public Dictionary<string, string> command107Variant11Version0(string option, string PLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(PLU);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["PLU"] = tokens[1];
			if (tokens.Length >= 3) results["taxGr"] = tokens[2];
			if (tokens.Length >= 4) results["department"] = tokens[3];
			if (tokens.Length >= 5) results["stockGroup"] = tokens[4];
			if (tokens.Length >= 6) results["priceType"] = tokens[5];
			if (tokens.Length >= 7) results["price"] = tokens[6];
			if (tokens.Length >= 8) results["turnover"] = tokens[7];
			if (tokens.Length >= 9) results["soldQty"] = tokens[8];
			if (tokens.Length >= 10) results["stockQty"] = tokens[9];
			if (tokens.Length >= 11) results["bar1"] = tokens[10];
			if (tokens.Length >= 12) results["bar2"] = tokens[11];
			if (tokens.Length >= 13) results["bar3"] = tokens[12];
			if (tokens.Length >= 14) results["bar4"] = tokens[13];
			if (tokens.Length >= 15) results["itemName"] = tokens[14];

			return results;
		}

		/// <summary>
		/// Uses the same option-and-PLU request and fifteen-key reply as the forms above. Like
		/// every item form, it returns errorCode alone when the reply holds a single field.
		/// </summary>
		public Dictionary<string, string> command107Variant12Version0(string option, string PLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(PLU);
			buffer.Append("\t");
			string res = CustomCommand(107, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["PLU"] = tokens[1];
			if (tokens.Length >= 3) results["taxGr"] = tokens[2];
			if (tokens.Length >= 4) results["department"] = tokens[3];
			if (tokens.Length >= 5) results["stockGroup"] = tokens[4];
			if (tokens.Length >= 6) results["priceType"] = tokens[5];
			if (tokens.Length >= 7) results["price"] = tokens[6];
			if (tokens.Length >= 8) results["turnover"] = tokens[7];
			if (tokens.Length >= 9) results["soldQty"] = tokens[8];
			if (tokens.Length >= 10) results["stockQty"] = tokens[9];
			if (tokens.Length >= 11) results["bar1"] = tokens[10];
			if (tokens.Length >= 12) results["bar2"] = tokens[11];
			if (tokens.Length >= 13) results["bar3"] = tokens[12];
			if (tokens.Length >= 14) results["bar4"] = tokens[13];
			if (tokens.Length >= 15) results["itemName"] = tokens[14];

			return results;
		}

		/// <summary>
		/// Sends command 109 with no arguments and returns errorCode alone.
		/// </summary>
		public Dictionary<string, string> command109Variant0Version0()
		{
			StringBuilder buffer = new StringBuilder();
			string res = CustomCommand(109, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends reportType to command 110 and maps pay1 to pay6 from positions 1 to 6 and
		/// foreignPay at 7. The six command 110 wrappers send identical requests for the same
		/// reportType and differ only in their reply keys. The caller must choose the wrapper whose
		/// layout matches the reportType passed; nothing here checks that pairing.
		/// </summary>
		public Dictionary<string, string> command110Variant0Version0(string reportType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(reportType);
			buffer.Append("\t");
			string res = CustomCommand(110, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["pay1"] = tokens[1];
			if (tokens.Length >= 3) results["pay2"] = tokens[2];
			if (tokens.Length >= 4) results["pay3"] = tokens[3];
			if (tokens.Length >= 5) results["pay4"] = tokens[4];
			if (tokens.Length >= 6) results["pay5"] = tokens[5];
			if (tokens.Length >= 7) results["pay6"] = tokens[6];
			// foreignPay is token 7. A reply holding only the error code and six pay fields lacks
			// it.
			if (tokens.Length >= 8) results["foreignPay"] = tokens[7];

			return results;
		}

		/// <summary>
		/// Request and reply mapping are identical to the pay1-to-foreignPay form above.
		/// </summary>
		public Dictionary<string, string> command110Variant1Version0(string reportType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(reportType);
			buffer.Append("\t");
			string res = CustomCommand(110, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["pay1"] = tokens[1];
			if (tokens.Length >= 3) results["pay2"] = tokens[2];
			if (tokens.Length >= 4) results["pay3"] = tokens[3];
			if (tokens.Length >= 5) results["pay4"] = tokens[4];
			if (tokens.Length >= 6) results["pay5"] = tokens[5];
			if (tokens.Length >= 7) results["pay6"] = tokens[6];
			if (tokens.Length >= 8) results["foreignPay"] = tokens[7];

			return results;
		}

		/// <summary>
		/// Sends reportType to command 110 and maps num and sum from positions 1 and 2.
		/// </summary>
		public Dictionary<string, string> command110Variant2Version0(string reportType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(reportType);
			buffer.Append("\t");
			string res = CustomCommand(110, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["num"] = tokens[1];
			if (tokens.Length >= 3) results["sum"] = tokens[2];

			return results;
		}

		/// <summary>
		/// Maps qSur, sSur, qDis and sDis from positions 1 to 4 of the command 110 reply.
		/// </summary>
		public Dictionary<string, string> command110Variant3Version0(string reportType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(reportType);
			buffer.Append("\t");
			string res = CustomCommand(110, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["qSur"] = tokens[1];
			if (tokens.Length >= 3) results["sSur"] = tokens[2];
			if (tokens.Length >= 4) results["qDis"] = tokens[3];
			if (tokens.Length >= 5) results["sDis"] = tokens[4];

			return results;
		}

		/// <summary>
		/// Maps qVoid, sVoid, qAnul and sAnul from positions 1 to 4. Keys are filled purely by
		/// position, whatever layout the reply actually has.
		/// </summary>
		public Dictionary<string, string> command110Variant4Version0(string reportType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(reportType);
			buffer.Append("\t");
			string res = CustomCommand(110, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["qVoid"] = tokens[1];
			if (tokens.Length >= 3) results["sVoid"] = tokens[2];
			if (tokens.Length >= 4) results["qAnul"] = tokens[3];
			if (tokens.Length >= 5) results["sAnul"] = tokens[4];

			return results;
		}

		/// <summary>
		/// Maps eight cash fields in two blocks of four. qCashIn1, sCashIn1, qCashOut1 and
		/// sCashOut1 come from positions 1 to 4, then the same names ending in 2 from positions 5
		/// to 8.
		/// </summary>
		public Dictionary<string, string> command110Variant5Version0(string reportType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(reportType);
			buffer.Append("\t");
			string res = CustomCommand(110, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["qCashIn1"] = tokens[1];
			if (tokens.Length >= 3) results["sCashIn1"] = tokens[2];
			if (tokens.Length >= 4) results["qCashOut1"] = tokens[3];
			if (tokens.Length >= 5) results["sCashOut1"] = tokens[4];
			if (tokens.Length >= 6) results["qCashIn2"] = tokens[5];
			if (tokens.Length >= 7) results["sCashIn2"] = tokens[6];
			if (tokens.Length >= 8) results["qCashOut2"] = tokens[7];
			if (tokens.Length >= 9) results["sCashOut2"] = tokens[8];

			return results;
		}

		/// <summary>
		/// Sends reportType, startPLU and endPLU to command 111 and returns only errorCode.
		/// </summary>
		public Dictionary<string, string> command111Variant0Version0(string reportType, string startPLU, string endPLU)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(reportType);
			buffer.Append("\t");
			buffer.Append(startPLU);
			buffer.Append("\t");
			buffer.Append(endPLU);
			buffer.Append("\t");
			string res = CustomCommand(111, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			// No range data is returned. Success is shown only by reaching this point with a zero
			// first field.
			results["errorCode"] = tokens[0];

			return results;
		}

		/// <summary>
		/// Sends wpOperator to command 112 and maps receipts and total, then discount, surcharge
		/// and void as count-and-amount pairs, each n-prefixed key before the plain one, from
		/// positions 1 to 8.
		/// </summary>
		public Dictionary<string, string> command112Variant0Version0(string wpOperator)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(wpOperator);
			buffer.Append("\t");
			string res = CustomCommand(112, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["receipts"] = tokens[1];
			if (tokens.Length >= 3) results["total"] = tokens[2];
			if (tokens.Length >= 4) results["nDiscount"] = tokens[3];
			if (tokens.Length >= 5) results["discount"] = tokens[4];
			if (tokens.Length >= 6) results["nSurcharge"] = tokens[5];
			if (tokens.Length >= 7) results["surcharge"] = tokens[6];
			if (tokens.Length >= 8) results["nVoid"] = tokens[7];
			if (tokens.Length >= 9) results["void"] = tokens[8];

			return results;
		}

		/// <summary>
		/// Sends operation, address and nBytes to command 116 and returns one data field from
		/// position 1. If the data contained a tab, only the part before it would land in data,
		/// because the rest would become unmapped tokens.
		/// </summary>
		public Dictionary<string, string> command116Variant0Version0(string operation, string address, string nBytes)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(operation);
			buffer.Append("\t");
			buffer.Append(address);
			buffer.Append("\t");
			buffer.Append(nBytes);
			buffer.Append("\t");
			string res = CustomCommand(116, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["data"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends startDate, endDate and type to command 124, in that order, and maps startDate,
		/// endDate, firstDoc and lastDoc from positions 1 to 4.
		/// </summary>
		public Dictionary<string, string> command124Variant0Version0(string startDate, string endDate, string type)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(startDate);
			buffer.Append("\t");
			buffer.Append(endDate);
			buffer.Append("\t");
			buffer.Append(type);
			buffer.Append("\t");
			string res = CustomCommand(124, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["startDate"] = tokens[1];
			if (tokens.Length >= 3) results["endDate"] = tokens[2];
			if (tokens.Length >= 4) results["firstDoc"] = tokens[3];
			if (tokens.Length >= 5) results["lastDoc"] = tokens[4];

			return results;
		}

		/// <summary>
		/// Sends option, docNum and recType to command 125 and maps docNumber, recNumber, date,
		/// type and znumber from positions 1 to 5. All four command 125 wrappers build the same
		/// request, so the chosen wrapper decides only how the reply is named.
		/// </summary>
		public Dictionary<string, string> command125Variant0Version0(string option, string docNum, string recType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(docNum);
			buffer.Append("\t");
			buffer.Append(recType);
			buffer.Append("\t");
			string res = CustomCommand(125, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["docNumber"] = tokens[1];
			if (tokens.Length >= 3) results["recNumber"] = tokens[2];
			if (tokens.Length >= 4) results["date"] = tokens[3];
			if (tokens.Length >= 5) results["type"] = tokens[4];
			// znumber is token 5. A reply ending after type leaves it out.
			if (tokens.Length >= 6) results["znumber"] = tokens[5];

			return results;
		}

		/// <summary>
		/// Returns the reply's second field under textData. Any text after a further tab in the
		/// reply is not kept.
		/// </summary>
		public Dictionary<string, string> command125Variant1Version0(string option, string docNum, string recType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(docNum);
			buffer.Append("\t");
			buffer.Append(recType);
			buffer.Append("\t");
			string res = CustomCommand(125, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["textData"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends the same request as the other command 125 forms and returns the second field under
		/// data.
		/// </summary>
		public Dictionary<string, string> command125Variant2Version0(string option, string docNum, string recType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(docNum);
			buffer.Append("\t");
			buffer.Append(recType);
			buffer.Append("\t");
			string res = CustomCommand(125, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			if (tokens.Length >= 1) results["errorCode"] = tokens[0];
			if (tokens.Length >= 2) results["data"] = tokens[1];

			return results;
		}

		/// <summary>
		/// Sends the same request again but keeps only errorCode, so further reply fields are
		/// dropped after the zero check.
		/// </summary>
		public Dictionary<string, string> command125Variant3Version0(string option, string docNum, string recType)
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append(option);
			buffer.Append("\t");
			buffer.Append(docNum);
			buffer.Append("\t");
			buffer.Append(recType);
			buffer.Append("\t");
			string res = CustomCommand(125, buffer.ToString());
			CheckResult();
			string[] tokens = res.Split(new[] { '\t' });
			if (tokens.Length >= 1)
			{
				int errorCode = int.Parse(tokens[0], CultureInfo.InvariantCulture);
				if (errorCode != 0)
				{
					throw new FiscalException(errorCode, "Operation failed with error code: " + tokens[0]);
				}
			}
			
			Dictionary<string, string> results = new Dictionary<string, string>();
			results["errorCode"] = tokens[0];

			return results;
		}
	}
}
