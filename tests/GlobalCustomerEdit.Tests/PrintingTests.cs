using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QSRulesInterface;
using QuateTraRMS;
using Xunit;

namespace GlobalCustomerEdit.Tests
{
    public class PrintingTests
    {
        const string sCut = "\x1b|95fP";

        static QSSession Store(string sRegisterUpdate)
        {
            QSSession qs = TestStore.NewQS();
            ((Session)qs.Session).Database.Execute("UPDATE Register SET " + sRegisterUpdate);
            return qs;
        }

        static string Printed(QSSession qs, int iPrinter)
        {
            string sFile = Path.Combine(Path.GetDirectoryName(((Session)qs.Session).StoreDatabase), "ReceiptPrinter" + iPrinter + ".txt");
            return File.Exists(sFile) ? File.ReadAllText(sFile) : null;
        }

        [Fact]
        public void BestPrinterIsPrinterOneWhenEnabled()
        {
            QSSession qs = Store("Printer1Enabled = 1, Printer2Enabled = 1");
            qs.Register.PrintToBestPrinter("slip one", "slip two");
            Assert.Equal("slip one" + Environment.NewLine + sCut, Printed(qs, 1));
            Assert.Null(Printed(qs, 2));
            Assert.False(((Session)qs.Session).Register.ReceiptPrinter.Claimed);
        }

        [Fact]
        public void BestPrinterIsPrinterTwoWhenOneIsDisabled()
        {
            QSSession qs = Store("Printer1Enabled = 0, Printer2Enabled = 1");
            qs.Register.PrintToBestPrinter("slip one", "slip two");
            Assert.Null(Printed(qs, 1));
            Assert.Equal("slip two" + Environment.NewLine + sCut, Printed(qs, 2));
        }

        [Fact]
        public void AnyPrintersFollowEachPrintersMode()
        {
            QSSession qs = Store("Printer1Options = 6, Printer2Options = 7");
            using (MessageBoxes boxes = new MessageBoxes(DialogResult.No))
            {
                qs.Register.PrintToAnyPrinters("auto", "asked");
                Assert.Equal(new[] { "Would you like to print a receipt on printer 2?" }, boxes.Texts);
            }
            Assert.Equal("auto" + Environment.NewLine + sCut, Printed(qs, 1));
            Assert.Null(Printed(qs, 2));

            ((Session)qs.Session).Database.Execute("UPDATE Register SET Printer1Options = 0, Printer2Options = 0");
            qs.Register.PrintToAnyPrinters("never", "never");
            Assert.DoesNotContain("never", Printed(qs, 1));
            Assert.Null(Printed(qs, 2));
        }

        [Fact]
        public void WindowsPrinterPrintsTheLinesToTheQueue()
        {
            string sFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            DateTime dtStart = DateTime.Now.AddSeconds(-1);
            QSSession qs = Store("Printer1Type = 1, Printer1Name = 'PDF', Printer1Enabled = 1");
            string sMark = "Receipt " + Guid.NewGuid().ToString("N").Substring(0, 8);
            qs.Register.PrintToBestPrinter(sMark + "\nTotal 22.50\nThank you", "");

            string sText = "";
            for (int i = 0; i < 60 && !sText.Contains(sMark); i++)
            {
                Thread.Sleep(500);
                foreach (FileInfo pdf in new DirectoryInfo(sFolder).GetFiles("*.pdf").Where(f => f.LastWriteTime >= dtStart && f.Length > 0))
                    sText += PdfText(pdf.FullName);
            }
            Assert.Contains(sMark, sText);
            Assert.Contains("Total 22.50", sText);
            Assert.Contains("Thank you", sText);
        }

        static string PdfText(string sPdf)
        {
            ProcessStartInfo psi = new ProcessStartInfo("pdftotext", "\"" + sPdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false };
            using (Process p = Process.Start(psi))
            {
                string s = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return s;
            }
        }
    }
}
