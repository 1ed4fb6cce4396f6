// Stand-in for the POS host's session object model, reached late-bound as the host is. It keeps
// the transaction in memory and reads and writes the store database (a SQLite file run through the
// SQL Server stand-in). Only the members the project calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using ADODB;
using SqlServer;

namespace QuateTraRMS
{
    /// <summary>
    /// One row of a store table, by column name.
    /// </summary>
    public class Row : Dictionary<string, object>
    {
        public Row() : base(StringComparer.OrdinalIgnoreCase) { }

        public string S(string sColumn) { object v = this[sColumn]; return v is DBNull ? "" : Convert.ToString(v); }
        public int I(string sColumn) { object v = this[sColumn]; return v is DBNull ? 0 : Convert.ToInt32(v); }
        public decimal M(string sColumn) { object v = this[sColumn]; return v is DBNull ? 0m : Convert.ToDecimal(v); }
        public double F(string sColumn) { object v = this[sColumn]; return v is DBNull ? 0.0 : Convert.ToDouble(v); }
        public bool B(string sColumn) { object v = this[sColumn]; return !(v is DBNull) && Convert.ToBoolean(v); }
    }

    public class Session
    {
        private readonly Dictionary<int, object> variables = new Dictionary<int, object>();
        private readonly int iRegisterID;
        private Register register;

        /// <summary>
        /// Opens the store database file for the register with the given ID.
        /// </summary>
        public Session(string sStoreDatabase, int iRegister = 1)
        {
            StoreDatabase = Path.GetFullPath(sStoreDatabase);
            Database = new TSqlDatabase(StoreDatabase);
            iRegisterID = iRegister;
            Transaction = new Transaction(this);
        }

        public string StoreDatabase { get; private set; }
        public TSqlDatabase Database { get; private set; }
        public Transaction Transaction { get; private set; }
        public Cashier Cashier { get; private set; }
        public Configuration Configuration { get { return new Configuration(ReadRows("SELECT * FROM Configuration")[0]); } }
        public Register Register { get { return register ?? (register = new Register(this, ReadRow("SELECT * FROM Register WHERE ID = @ID", "@ID", iRegisterID))); } }
        public ReasonCodes ReasonCodes { get { return new ReasonCodes(this); } }

        [IndexerName("Variable")]
        public object this[int iNumber]
        {
            get { object value; return variables.TryGetValue(iNumber, out value) ? value : null; }
            set { variables[iNumber] = value; }
        }

        public Recordset OpenRecordset(string sSql, bool bReadOnly)
        {
            return new Recordset(Database.Execute(sSql).Rows);
        }

        public bool LogIn(string sNumber, string sPassword, bool bPunchIn)
        {
            Row row = ReadRow("SELECT * FROM Cashier WHERE Number = @N", "@N", sNumber);
            if (row == null || row.S("Password") != sPassword)
                return false;
            Cashier = new Cashier(row);
            return true;
        }

        public void LogOut(bool bPunchOut)
        {
            Cashier = null;
        }

        public void RecallTransaction(int iType, int iID)
        {
            Transaction = new Transaction(this) { RecallType = iType, RecallID = iID };
        }

        public List<Row> ReadRows(string sSql, params object[] nameValues)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
                parameters[(string)nameValues[i]] = nameValues[i + 1];
            TSqlResult result = Database.Execute(sSql, parameters);
            List<Row> rows = new List<Row>();
            foreach (object[] values in result.Rows)
            {
                Row row = new Row();
                for (int i = 0; i < values.Length; i++)
                    row[result.Columns[i]] = values[i];
                rows.Add(row);
            }
            return rows;
        }

        public Row ReadRow(string sSql, params object[] nameValues)
        {
            List<Row> rows = ReadRows(sSql, nameValues);
            return rows.Count > 0 ? rows[0] : null;
        }
    }

    public class Cashier
    {
        private readonly Row row;

        public Cashier(Row cashierRow) { row = cashierRow; }

        public string Number { get { return row.S("Number"); } }
        public string Name { get { return row.S("Name"); } }
        public int ID { get { return row.I("ID"); } }
        public short SecurityLevel { get { return (short)row.I("SecurityLevel"); } }

        [IndexerName("HasPrivilege")]
        public bool this[int iPrivilege] { get { return (row.I("Privileges") & iPrivilege) != 0; } }
    }

    public class Configuration
    {
        private readonly Row row;

        public Configuration(Row configurationRow) { row = configurationRow; }

        public int StoreID { get { return row.I("StoreID"); } }
        public string StoreName { get { return row.S("StoreName"); } }
        public string StoreAddress1 { get { return row.S("StoreAddress1"); } }
        public string StoreAddress2 { get { return row.S("StoreAddress2"); } }
        public string StoreCity { get { return row.S("StoreCity"); } }
        public string StoreState { get { return row.S("StoreState"); } }
        public string StoreZip { get { return row.S("StoreZip"); } }
        public string StoreCountry { get { return row.S("StoreCountry"); } }
        public string StorePhone { get { return row.S("StorePhone"); } }
        public string StoreFax { get { return row.S("StoreFax"); } }
        public string StoreEmail { get { return row.S("StoreEmail"); } }
        public int TaxSystem { get { return row.I("TaxSystem"); } }
    }

    public class ReasonCodes
    {
        private readonly List<ReasonCode> codes = new List<ReasonCode>();

        public ReasonCodes(Session session)
        {
            foreach (Row row in session.ReadRows("SELECT * FROM ReasonCode ORDER BY ID"))
                codes.Add(new ReasonCode(session, row));
        }

        public int Count { get { return codes.Count; } }

        [IndexerName("Element")]
        public ReasonCode this[int iIndex] { get { return codes[iIndex - 1]; } }
    }

    public class ReasonCode
    {
        private readonly Row row;

        public ReasonCode(Session session, Row codeRow) { Session = session; row = codeRow; }

        public Session Session { get; private set; }
        public string Code { get { return row.S("Code"); } }
        public string Description { get { return row.S("Description"); } }
    }

    public class Register
    {
        private readonly Row row;

        public Register(Session session, Row registerRow)
        {
            row = registerRow;
            ReceiptPrinter = new ReceiptPrinter(session, row, 1);
            ReceiptPrinter2 = new ReceiptPrinter(session, row, 2);
        }

        public int ID { get { return row.I("ID"); } }
        public int Number { get { return row.I("Number"); } }
        public Batch Batch { get { return new Batch(row.I("BatchNumber")); } }
        public ReceiptPrinter ReceiptPrinter { get; private set; }
        public ReceiptPrinter ReceiptPrinter2 { get; private set; }
    }

    public class Batch
    {
        public Batch(int iNumber) { BatchNumber = iNumber; }

        public int BatchNumber { get; private set; }
    }

    /// <summary>
    /// A receipt printer. An OPOS printer (PrinterType 0) is a device driven by the host: here it
    /// writes what it is given to ReceiptPrinterN.txt beside the store database. A Windows printer
    /// is printed by the caller to the queue that Name names.
    /// </summary>
    public class ReceiptPrinter
    {
        public const int OposSuccess = 0;
        public const int OposNotClaimed = 103;

        private readonly Row row;
        private readonly string sColumnPrefix;

        public ReceiptPrinter(Session session, Row registerRow, int iNumber)
        {
            row = registerRow;
            sColumnPrefix = "Printer" + iNumber;
            OutputFile = Path.Combine(Path.GetDirectoryName(session.StoreDatabase), "ReceiptPrinter" + iNumber + ".txt");
        }

        public string OutputFile { get; private set; }
        public bool Claimed { get; private set; }
        public int PrinterType { get { return row.I(sColumnPrefix + "Type"); } }
        public bool PrintEnabled { get { return row.B(sColumnPrefix + "Enabled"); } }
        public string Name { get { return row.S(sColumnPrefix + "Name"); } }

        /// <summary>
        /// Claim here always succeeds at once and takes no timeout, whereas an OPOS claim can fail
        /// while another program holds the device.
        /// </summary>
        public int Claim()
        {
            Claimed = true;
            return OposSuccess;
        }

        public int Release()
        {
            Claimed = false;
            return OposSuccess;
        }

        /// <summary>
        /// The station argument is ignored and all text goes to the one output file, whereas OPOS
        /// prints to the station it is given.
        /// </summary>
        public int PrintNormal(int iStation, string sData)
        {
            if (!Claimed)
                return OposNotClaimed;
            File.AppendAllText(OutputFile, sData);
            return OposSuccess;
        }
    }
}
