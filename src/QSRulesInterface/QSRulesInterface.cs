/*
 * Wraps objects taken from the point-of-sale host session (the cashier, the register's batch, a
 * receipt printer and discount reason codes) behind typed properties. Each wrapper keeps the raw
 * host object and reads members through QSSession.Get, or calls them through QSSession.Exec, on
 * every access, so no value is cached. The receipt printer can also print plain text through
 * Windows printing. It pages the text line by line in a fixed-pitch font, with a left margin of
 * spaces taken from a register setting.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows.Forms;
using ADODB;

namespace QSRulesInterface
{
    public class QSCashier
    {
        object ocashier;
        public QSSession thisQS;
        
        public QSCashier(QSSession qs)
        {
            thisQS = qs;
            ocashier = QSSession.Get(qs.Session, "Cashier", null);
        }

        /// <summary>
        /// Get returns object, so each getter unboxes to the exact type the host supplies.
        /// </summary>
        public string Number { get { return ((string)QSSession.Get(ocashier, "Number", null)); } }

        public string Name { get { return ((string)QSSession.Get(ocashier, "Name", null)); } }

        public int CashierID { get { return ((int)QSSession.Get(ocashier, "ID", null)); } }

        public bool HasPrivilege(CashierPrivilegeEnum cp)
        {
            // The privilege enum is passed to the host's HasPrivilege as its integer value.
            return ((bool)QSSession.Get(ocashier, "HasPrivilege", (int)cp));
        }

        public bool IsAdmin
        {
            get { return (HasPrivilege(CashierPrivilegeEnum.AdministratorRights)); }
        }

        public int SecurityLevel
        {
            // The host value is boxed as a short, and unboxing must name that exact type before it
            // widens to int.
            get { return ((short)QSSession.Get(ocashier, "SecurityLevel", null)); }
        }
    }

    public class QSBatch
    {
        object obatch;
        public QSSession thisQS;

        public QSBatch(QSRegister qRegister)
        {
            thisQS = qRegister.thisQS;
            // The batch object is fetched once here; BatchNumber reads from it on each call.
            obatch = QSSession.Get(qRegister.oregister, "Batch", null);
        }

        public int BatchNumber { get { return ((int)QSSession.Get(obatch, "BatchNumber", null)); } }
    }

    public class QSReceiptPrinter
    {
        object oprinter;
        public QSSession thisQS;
        /// <summary>
        /// Left margin in characters, applied as leading spaces. It keeps its previous value,
        /// initially 0, when the register setting is absent or not a number.
        /// </summary>
        public int iMargin;
        public int iPrinterNum = 1;
        public Font printFont = new System.Drawing.Font("Courier New", 8, FontStyle.Bold);
        /// <summary>
        /// PrinterOutput holds the whole text of the current job; PrinterString is the part not yet
        /// printed and is null between jobs.
        /// </summary>
        string PrinterString, PrinterOutput;

        /// <summary>
        /// Printer 2 maps to the host's ReceiptPrinter2 and every other number to ReceiptPrinter.
        /// iPrinterNum keeps the number given, so printer 3 reads the margin setting "Printer Left
        /// Margin (3)".
        /// </summary>
        public QSReceiptPrinter(QSRegister qRegister, int inPrinterNum)
        {
            thisQS = qRegister.thisQS;
            string printername = "";
            if (inPrinterNum == 2) { printername = "2"; }
            oprinter = QSSession.Get(qRegister.oregister, "ReceiptPrinter" + printername, null);
            iPrinterNum = inPrinterNum;
        }

        //This is the only way we can tell whether this printer is OPOS
        public bool IsOPOS { get { return ((int)QSSession.Get(oprinter, "PrinterType", null) == 0); } }

        public bool IsEnabled { get { return ((bool)QSSession.Get(oprinter, "PrintEnabled", null)); } }

        /// <summary>
        /// Passes the station as its integer value and returns the host call's integer result.
        /// </summary>
        public int Print(PrinterStation iStation, string sData)
        {
            return ((int)QSSession.Exec(oprinter, "PrintNormal", (int)iStation, sData));
        }

        public int Claim()
        {
            return ((int)QSSession.Exec(oprinter, "Claim", null));
        }

        public void Release()
        {
            QSSession.Exec(oprinter, "Release", null);
        }

        //This is for non-OPOS printers
        public string PrinterName { get { return ((string)QSSession.Get(oprinter, "Name", null)); } }

        /// <summary>
        /// Prints through Windows printing instead of the host printer calls. Page margins are set
        /// to 0 so the margin bounds start at the page edge and the character margin is the only
        /// indent. An empty printer name leaves the system default printer.
        /// </summary>
        public void PrintWin(string sText)
        {
            string Margin;
            PrinterOutput = sText;
            
            Margin = thisQS.GetRSetting("Printer Left Margin (" + iPrinterNum.ToString() + ")");
            if (Margin != "")
            {
                try
                {
                    iMargin = Convert.ToInt32(Margin);
                }
                catch
                {
                    //Just pass on the conversion error
                }
            }

            PrintDocument pd = new PrintDocument();
            pd.DefaultPageSettings.Margins.Left = 0;
            pd.DefaultPageSettings.Margins.Right = 0;
            pd.DefaultPageSettings.Margins.Top = 0;
            pd.DefaultPageSettings.Margins.Bottom = 0;

            if (PrinterName != "")
            {
                pd.PrinterSettings.PrinterName = PrinterName;
            }
            // Print raises PrintPage once per page until HasMorePages is false. A new
            // PrintDocument on each call keeps handlers from piling up.
            pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
            pd.Print();
        }

        /// <summary>
        /// Fills one page. The line count is the margin-bounds height over the font height, e.g.
        /// 1000 / 12.5 = 80 lines. When the loop stops because the page filled, line still holds
        /// the last printed line, so another page is requested even if no text remains. Finishing
        /// resets PrinterString to null so the next job starts from PrinterOutput.
        /// </summary>
        void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            float fLinesPerPage = 0;
            float fYPos = 0;
            int iCount = 0;
            float fLeftMargin = ev.MarginBounds.Left;
            float fTopMargin = ev.MarginBounds.Top;
            string line = null;

            fLinesPerPage = ev.MarginBounds.Height / printFont.GetHeight(ev.Graphics);

            if (PrinterString == null)
            {
                PrinterString = PrinterOutput;
            }

            while (iCount < fLinesPerPage && ((line = NextPrinterLine()) != null))
            {
                fYPos = fTopMargin + (iCount * printFont.GetHeight(ev.Graphics));
                ev.Graphics.DrawString("".PadLeft(iMargin,' ') + line, printFont, Brushes.Black, fLeftMargin, fYPos, new StringFormat());
                iCount++;
            }

            if (line != null)
            {
                ev.HasMorePages = true;
                return;
            }

            ev.HasMorePages = false;
            PrinterString = null;
        }

        /// <summary>
        /// Removes and returns the next line, split on \n: "AB\nC" yields "AB", then "C", then
        /// null. A \r before \n stays in the line, and an empty remainder returns null.
        /// </summary>
        string NextPrinterLine()
        {
            string sLine;
            int i = PrinterString.IndexOf("\n");

            if (i == -1)
            {
                sLine = PrinterString.Length > 0 ? PrinterString : null;
                PrinterString = "";
                return sLine;
            }
            if (i == 0)
            {
                sLine = "";
            }
            else
            {
                sLine = PrinterString.Substring(0, i);
            }
            PrinterString = PrinterString.Substring(i + 1);
            
            return sLine;
        }
    }
        
    public class QSDiscountReasonCode
    {
        object _oDRC;
        QSSession thisQS;

        public object oDRC { get { return _oDRC; } }

        /// <summary>
        /// Wraps an existing host reason code and builds a separate session from that object's
        /// Session property.
        /// </summary>
        public QSDiscountReasonCode(object o)
        {
            thisQS = new QSSession(QSSession.Get(o, "Session", null), "");
            _oDRC = o;
        }
        
        /// <summary>
        /// Picks the first reason code in the session's collection whose Code equals sReasonCode,
        /// requesting elements by 1-based index. With no match, _oDRC stays null.
        /// </summary>
        public QSDiscountReasonCode(QSSession qs, string sReasonCode)
        {
            thisQS = qs;
            object oReasonCollection = QSSession.Get(thisQS.Session, "ReasonCodes", null);
            int iCount = (int)QSSession.Get(oReasonCollection, "Count", null);
            for (int i = 0; i < iCount; i++)
            {
                object oReasonCode = QSSession.Get(oReasonCollection, "Element", i + 1);
                if ((string)QSSession.Get(oReasonCode, "Code", null) == sReasonCode)
                {
                    _oDRC = oReasonCode;
                    break;
                }
            }
        }
        
        public string Code { get { return ((string)QSSession.Get(_oDRC, "Code", null)); } }
        public string Description { get { return ((string)QSSession.Get(_oDRC, "Description", null)); } }
    }
}
