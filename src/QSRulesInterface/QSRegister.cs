using ADODB;
using QuateTraConstants;
using QuateTraRMS;
using System;
using System.Windows.Forms;

namespace QSRulesInterface
{
	/// <summary>
	/// Provides information about the current register
	/// </summary>
	public class QSRegister
	{
		/// <summary>
		/// The QuateTra register object
		/// </summary>
		public object oregister;
		/// <summary>
		/// The QuateTra session
		/// </summary>
		public QSSession thisQS;
		/// <summary>
		/// Gets a <see cref="QSRegister"/> object using a <see cref="QSSession"/>
		/// </summary>
		/// <param name="qs"></param>
		public QSRegister(QSSession qs)
		{
			thisQS = qs;
			oregister = QSSession.Get(qs.Session, "Register");
		}
		/// <summary>
		/// The register number
		/// </summary>
		public int Number
		{
			get
			{
				return (int)QSSession.Get(oregister, "Number");
			}
		}
		/// <summary>
		/// The register ID number
		/// </summary>
		public int RegisterID
		{
			get
			{
				return (int)QSSession.Get(oregister, "ID");
			}
		}
		/// <summary>
		/// Gets a <see cref="QSBatch"/> object for this register
		/// </summary>
		public QSBatch Batch
		{
			get
			{
				return new QSBatch(this);
			}
		}
		/// <summary>
		/// A pointer to the first receipt printer
		/// </summary>
		public QSReceiptPrinter Printer1
		{
			get
			{
				return new QSReceiptPrinter(this, 1);
			}
		}
		/// <summary>
		/// A pointer to the second receipt printer
		/// </summary>
		public QSReceiptPrinter Printer2
		{
			get
			{
				return new QSReceiptPrinter(this, 2);
			}

		}
		/// <summary>
		/// The operating mode of receipt printer 1 (AutoPrint, AskCashier, DoNotPrint)
		/// </summary>
		public ReceiptPrintMode Printer1Mode
		{
			get
			{
				int iMode = 0;
				// The SQL masks out bit 4 before the mode is compared, so 6 reads as 2 (AutoPrint)
				// and 7 reads as 3 (AskCashier).
				Recordset rPrint = QSSession.ExecSQLRead(thisQS.Session, "SELECT Printer1Options & ~ 4 FROM Register WHERE ID = " + RegisterID);
				if (!rPrint.EOF)
				{
					iMode = (int)rPrint.Fields[0].Value;
				}
				rPrint.Close();
				// Any value other than 2 or 3, including a missing register row, is treated as
				// DoNotPrint.
				if (iMode == 2)
				{
					return ReceiptPrintMode.AutoPrint;
				}
				else if (iMode == 3)
				{
					return ReceiptPrintMode.AskCashier;
				}
				else
				{
					return ReceiptPrintMode.DoNotPrint;
				}
			}
		}
		/// <summary>
		/// The operating mode of receipt printer 2 (AutoPrint, AskCashier, DoNotPrint)
		/// </summary>
		public ReceiptPrintMode Printer2Mode
		{
			get
			{
				int iMode = 0;
				Recordset rPrint = QSSession.ExecSQLRead(thisQS.Session, "SELECT Printer2Options & ~ 4 FROM Register WHERE ID = " + RegisterID);
				if (!rPrint.EOF)
				{
					iMode = (int)rPrint.Fields[0].Value;
				}
				rPrint.Close();
				if (iMode == 2)
				{
					return ReceiptPrintMode.AutoPrint;
				}
				else if (iMode == 3)
				{
					return ReceiptPrintMode.AskCashier;
				}
				else
				{
					return ReceiptPrintMode.DoNotPrint;
				}
			}
		}
		/// <summary>
		/// Prints the input text strings to the best option for a printer. This is intended to be used for a packing slip or similar document. 
		/// It will check for a printer in the following order and only print on the first printer which is enabled (Printer1, Printer2). 
		/// This performs no Cashier Dialog and assumes any enabled printer should be used.
		/// </summary>
		/// <param name="sText1">The text to be printed on printer 1</param>
		/// <param name="sText2">The text to be printed on printer 2</param>
		public void PrintToBestPrinter(string sText1, string sText2)
		{
			// Only the first enabled printer prints; printer 2 is used only when printer 1 is
			// disabled, and its text is sText2.
			if (Printer1.IsEnabled)
			{
				// An OPOS printer is claimed, printed to on the receipt station, then released.
				// The escape sequence appended after the text is sent as-is. Every Printer1 access
				// builds a new QSReceiptPrinter.
				if (Printer1.IsOPOS)
				{
					Printer1.Claim();
					Printer1.Print(PrinterStation.Receipt, sText1 + System.Environment.NewLine + "\x1b|95fP");
					Printer1.Release();
				}
				else
				{
					Printer1.PrintWin(sText1);
				}
			}
			else if (Printer2.IsEnabled)
			{
				if (Printer2.IsOPOS)
				{
					Printer2.Claim();
					Printer2.Print(PrinterStation.Receipt, sText2 + System.Environment.NewLine + "\x1b|95fP");
					Printer2.Release();
				}
				else
				{
					Printer2.PrintWin(sText2);
				}
			}
		}
		/// <summary>
		/// Prints the input text strings to any printers. This is intended to be used for a packing slip or similar document. It will check printer 1 and printer 2 
		/// and ask for each one if it should be used. This performs the Cashier Dialog routine using the operating mode 
		/// of the receipt printers.
		/// </summary>
		/// <param name="sText1">The text to be printed on printer 1</param>
		/// <param name="sText2">The text to be printed on printer 2</param>
		public void PrintToAnyPrinters(string sText1, string sText2)
		{
			DialogResult dr;
			// Printer 1 and printer 2 are decided independently, so both, one or neither may
			// print. Only AskCashier prompts; AutoPrint prints without asking.
			if (Printer1Mode == ReceiptPrintMode.AskCashier)
			{
				dr = MessageBox.Show("Would you like to print a receipt on printer 1?", "RMS Addin", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			}
			else if (Printer1Mode == ReceiptPrintMode.DoNotPrint)
			{
				dr = DialogResult.No;
			}
			else
			{
				dr = DialogResult.Yes;
			}
			if (dr == DialogResult.Yes)
			{
				// IsEnabled is not checked here; the print mode alone decides whether to print.
				if (Printer1.IsOPOS)
				{
					Printer1.Claim();
					Printer1.Print(PrinterStation.Receipt, sText1 + System.Environment.NewLine + "\x1b|95fP");
					Printer1.Release();
				}
				else
				{
					Printer1.PrintWin(sText1);
				}
			}

			// dr is reused and is always reassigned below, before it is tested for printer 2.
			if (Printer2Mode == ReceiptPrintMode.AskCashier)
			{
				dr = MessageBox.Show("Would you like to print a receipt on printer 2?", "RMS Addin", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			}
			else if (Printer2Mode == ReceiptPrintMode.DoNotPrint)
			{
				dr = DialogResult.No;
			}
			else
			{
				dr = DialogResult.Yes;
			}
			if (dr == DialogResult.Yes)
			{
				if (Printer2.IsOPOS)
				{
					Printer2.Claim();
					Printer2.Print(PrinterStation.Receipt, sText2 + System.Environment.NewLine + "\x1b|95fP");
					Printer2.Release();
				}
				else
				{
					Printer2.PrintWin(sText2);
				}
			}
		}
	}
}
