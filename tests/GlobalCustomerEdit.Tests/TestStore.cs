using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QSRulesInterface;
using QuateTraRMS;

namespace GlobalCustomerEdit.Tests
{
    /// <summary>A store database made from the stand-in's schema, with a few rows, in its own folder.</summary>
    public static class TestStore
    {
        public const string Seed = @"
INSERT INTO Configuration (StoreID, StoreName, StoreCity, TaxSystem) VALUES (7, 'Main Street', 'Springfield', 2);
INSERT INTO Register VALUES (1, 3, 42, 0, 1, '', 6, 0, 1, '', 7);
INSERT INTO Cashier VALUES (1, '100', 'Pat', 'pw', 5, 1), (2, '200', 'Sam', 'pw2', 1, 0);
INSERT INTO Customer (ID, AccountNumber, AccountTypeID, GlobalCustomer, PrimaryShipToID, Title, FirstName, LastName, Company, Address, City, EmailAddress, CustomNumber2)
  VALUES (1, 'O''NEIL-1', 2, 1, 11, 'Ms', 'Ann', 'Lee', 'Acme', '1 Main St', 'Springfield', 'ann@example.com', 2.5);
INSERT INTO ShipTo (ID, CustomerID, HQID, Name, Company, Address, City) VALUES (11, 1, 501, 'Warehouse', 'Acme', '9 Dock Rd', 'Shelbyville'), (12, 1, 502, 'Office', 'Acme', '2 Elm St', 'Springfield');
INSERT INTO ItemTax VALUES (1, 'ST', 'State tax', 10), (2, 'EX', 'Exempt', 0);
INSERT INTO Item (ID, ItemLookupCode, Description, SubDescription1, Price, MSRP, TaxID, Weight, ItemType, UnitOfMeasure, TagAlongItem)
  VALUES (1, 'WIDGET', 'Widget', 'Blue', 10, 12, 1, 1.5, 1, 'EA', 0), (2, 'GADGET', 'Gadget', '', 20, 25, 1, 0, 0, '', 3), (3, 'DEPOSIT', 'Deposit', '', 0.5, 0, 2, 0, 0, '', 0);
INSERT INTO Tender VALUES (1, 'CASH', 'Cash', 1), (2, 'CHK', 'Check', 2);
INSERT INTO ReasonCode VALUES (1, 'TX1', 'Tax exempt'), (2, 'DS1', 'Damaged');
";

        public static Session NewSession(string sExtraSql = "")
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "gce-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            Session session = new Session(Path.Combine(sFolder, "store.db"));
            session.Database.RunScript(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "store.sql")) + Seed + sExtraSql);
            return session;
        }

        public static QSSession NewQS(string sSettingsTable = "")
        {
            return new QSSession(NewSession(), sSettingsTable);
        }
    }

    /// <summary>Answers the message boxes that the code under test shows, and keeps their texts.</summary>
    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Timer timer = new Timer { Interval = 50 };

        public MessageBoxes(DialogResult answer = DialogResult.OK)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = answer;
                    f.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
