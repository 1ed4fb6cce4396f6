/*
 * Wraps a late-bound host session object so callers get typed properties and methods; every host
 * call goes through the static Get, Set and Exec helpers, which invoke a member by name through
 * reflection. QSSession also keeps a key/value settings table in the host database, creating it
 * when needed and reading or writing rows by building SQL text and running it through the
 * session's OpenRecordset method. The child wrappers (configuration, transaction, entry
 * collection, entry, item) each fetch their host object from their parent's object. Most
 * wrapper-returning properties build a new wrapper on every read, so they reflect the host's state
 * at that moment rather than a cached copy. QSTransaction is the exception: it copies its entries
 * into a list once, when it is constructed.
 */
using System;
using System.Collections.Generic;
using ADODB;
using QSRulesInterface.QSExtensions;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace QSRulesInterface
{
    public class QSSession
    {
        /// <summary>
        /// Host object that every instance call is dispatched on; it is set only in the
        /// constructor.
        /// </summary>
        private Object session;
        public Object Session { get { return session; } }

        /// <summary>
        /// Pending SQL text for the instance ExecSQLRead and ExecSQLQuery. Both do nothing when it
        /// is empty, and both reset it to empty after running it, so each assigned command runs at
        /// most once.
        /// </summary>
        public String SQLCommand = "";

        /// <summary>
        /// Settings table name used by the instance settings methods. When it is empty, every
        /// settings method short-circuits: reads return "" or an empty list, and writes do nothing.
        /// </summary>
        public String sSettingsTableName = "";

        /// <summary>
        /// Stores the session and table name, then immediately issues the create-if-missing
        /// statement. Constructing with a non-empty name therefore touches the database.
        /// </summary>
        public QSSession(Object sess, String sTableName = "")
        {
            session = sess;

            sSettingsTableName = sTableName;
            InitSettings(session, sTableName);
        }

        /// <summary>
        /// A new wrapper is built on every read, so hold the result in a local when you need
        /// several of its members.
        /// </summary>
        public QSCashier Cashier { get { return new QSCashier(this); } }

        public QSRegister Register { get { return new QSRegister(this); } }

        /// <summary>
        /// Building a QSTransaction reads every entry of the host transaction, so each access to
        /// this property costs one host call per line item.
        /// </summary>
        public QSTransaction Transaction { get { return new QSTransaction( this ); } }

        public QSConfiguration Configuration { get { return new QSConfiguration(this);  } }

        /// <summary>
        /// The enum is passed to the host as its int value.
        /// </summary>
        public void RecallTransaction(RecallTypeEnum recallType, int ID) { Exec(session, "RecallTransaction", new object[] { (int)recallType, ID }); }
        public void LogOut(bool bPunchOut = true) { Exec(session, "LogOut", new object[] { bPunchOut }); }
        public Boolean LogIn(String sCashierNum, String sCashierPass, bool bPunchIn = true) { return (Boolean)Exec(session, "LogIn", new object[] { sCashierNum, sCashierPass, bPunchIn }); }


        /// <summary>
        /// Returns null when nothing is pending. Otherwise it runs the text through OpenRecordset
        /// and returns the recordset still open, leaving the caller to close it.
        /// </summary>
        public ADODB.Recordset ExecSQLRead()
        {
            if (SQLCommand == "")
                return null;

            ADODB.Recordset rs = (ADODB.Recordset)Exec(session, "OpenRecordset", new object[] { SQLCommand, true });

            // This reset is only reached when Exec returns normally. If the host call throws,
            // SQLCommand keeps its text and would run again on the next call.
            SQLCommand = "";

            return rs;
        }
        /// <summary>
        /// Static form that takes the session and SQL explicitly and touches no instance state.
        /// </summary>
        public static ADODB.Recordset ExecSQLRead(Object sess, String SQLCmd)
        {
            if (SQLCmd == "")
                return null;

            return (ADODB.Recordset)Exec(sess, "OpenRecordset", new object[] { SQLCmd, true });
        }
        /// <summary>
        /// Same path as ExecSQLRead, but the recordset is discarded. Use it for statements that
        /// return no rows.
        /// </summary>
        public void ExecSQLQuery()
        {
            if (SQLCommand == "")
                return;

            Exec(session, "OpenRecordset", new object[] { SQLCommand, true });

            SQLCommand = "";
        }
        /// <summary>
        /// Runs against a separate SQL Server database named by the connection string, rather than
        /// through the host session.
        /// </summary>
        public static void ExecSQLQueryHQ(string HQConnectionString, String SQLCmd)
        {
            if (SQLCmd == "")
                return;

            SqlConnection cn = new SqlConnection(HQConnectionString);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Any exception from opening or executing is caught and shown in a message box instead
            // of being rethrown, so callers get no failure signal. The finally block closes the
            // connection either way.
            try
            {
                cn.Open();
                SqlCommand command = cn.CreateCommand();
                command.CommandText = SQLCmd;
                command.ExecuteNonQuery();
            }
            catch { MessageBox.Show("Failed to update HQ DB"); }
            finally { cn.Close(); }
        }
        public static void ExecSQLQuery(Object sess, String SQLCmd)
        {
            if (SQLCmd == "")
                return;
            
            Exec(sess, "OpenRecordset", new object[] { SQLCmd, true });
        }

        /// <summary>
        /// Variable is an indexed host property; the number is passed as the index argument and the
        /// value as the one to assign.
        /// </summary>
        public void SetVariable(int iNumber, Object value) { Set(session, "Variable", new object[] { iNumber, value }); }
        public object GetVariable(int iNumber) { return Get(session, "Variable", new object[] { iNumber });}

        /// <summary>
        /// Replaces the table name used by all later instance settings calls, then makes sure that
        /// table exists.
        /// </summary>
        public void InitSettings(String sTableName)
        { 
            sSettingsTableName = sTableName;
            InitSettings(session, sTableName);
    }
        /// <summary>
        /// An empty name skips the call. Otherwise the table name is concatenated unescaped into
        /// the sysobjects existence check and the CREATE TABLE. The table it creates has an
        /// identity ID, StoreID with default 0, Field, Setting and a DBTimeStamp column.
        /// </summary>
        public static void InitSettings(Object sess, String settingsTableName)
        {
            if (settingsTableName == "")
                return;

            String sSQL = "IF NOT EXISTS (SELECT top 1 id FROM sysobjects WHERE id = object_id(N'[dbo].[" + settingsTableName + "]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) CREATE TABLE " + settingsTableName + " (ID INT IDENTITY, StoreID INT DEFAULT 0, Field NVARCHAR(512), Setting NVARCHAR(512), DBTimeStamp TIMESTAMP)";
            Exec(sess, "OpenRecordset", new object[] { sSQL, true });
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' literal, e.g. O'Neil becomes
        /// O''Neil. Null stays null, and concatenating null yields nothing, so a null field name
        /// produces Field = ''.
        /// </summary>
        private static String SqlEscape(String s)
        {
            return s == null ? null : s.Replace("'", "''");
        }

        public String GetSetting(String sFieldName)
        {
            return GetSetting(session, sSettingsTableName, sFieldName);
        }

        /// <summary>
        /// Builds a register-scoped key: "R", the register ID left-padded with zeros to three
        /// digits, "_", then the name. Register 7 with "Printer" gives "R007_Printer". PadLeft
        /// never truncates, so ID 1234 gives "R1234_Printer". A new QSRegister is built on each
        /// call.
        /// </summary>
        public String GetRSetting(String sFieldName)
        {
            return GetSetting(session, sSettingsTableName, "R" + Register.RegisterID.ToString().PadLeft(3,'0') + "_" + sFieldName);
        }

        /// <summary>
        /// Static lookup shared by GetSetting and GetRSetting. It returns "" when the table name is
        /// empty or no row matches the field.
        /// </summary>
        public static String GetSetting(Object sess, String settingsTableName, String sFieldName)
        {
            if (settingsTableName == "")
                return "";

            String SQLCmd = "SELECT Setting FROM " + settingsTableName + " WHERE Field = '" + SqlEscape(sFieldName) + "'";

            ADODB.Recordset rs = (ADODB.Recordset)Exec(sess, "OpenRecordset", new object[] { SQLCmd, true });

            String sRet = "";

            // Only the first row is read. The query has no ORDER BY, so when a field has several
            // rows (see AddSetting), which value comes back is not fixed.
            if (!rs.EOF)
                sRet = (String)rs.Fields[0].Value;

            // The recordset is closed here because it never leaves this method.
            rs.Close();

            return sRet;
        }


        public List<String> GetSettings(String sFieldName)
        {
            return GetSettings(session, sSettingsTableName, sFieldName);
        }

        /// <summary>
        /// Returns the Setting of every row matching the field, in the order the recordset yields
        /// them. The list is empty when the table name is empty or no row matches. This is the
        /// reader for multi-valued fields written with AddSetting.
        /// </summary>
        public static List<String> GetSettings(Object sess, String settingsTableName, String sFieldName)
        {
            List<String> sRet = new List<string>();

            if (settingsTableName == "")
                return sRet;

            String SQLCmd = "SELECT Setting FROM " + settingsTableName + " WHERE Field = '" + SqlEscape(sFieldName) + "'";

            ADODB.Recordset rs = (ADODB.Recordset)Exec(sess, "OpenRecordset", new object[] { SQLCmd, true });

            while (!rs.EOF)
            {
                String s = (String)rs.Fields[0].Value;
                sRet.Add(s);

                // Advancing is what ends the loop at EOF; without MoveNext the loop would never
                // finish.
                rs.MoveNext();
            }

            rs.Close();

            return sRet;
        }

        public void SetSetting(String sFieldName, String sSetting)
        {
            SetSetting(session, sSettingsTableName, sFieldName, sSetting);
        }

        /// <summary>
        /// Writes under the same register-scoped key format that GetRSetting reads, e.g.
        /// "R007_Printer".
        /// </summary>
        public void SetRSetting(String sFieldName, String sSetting)
        {
            SetSetting(session, sSettingsTableName, "R" + Register.RegisterID.ToString().PadLeft(3, '0') + "_" + sFieldName, sSetting);
        }

        /// <summary>
        /// Upserts in one batch. The escaped field and value are loaded into NVARCHAR(512)
        /// variables; if no row has that field, a row is inserted, otherwise every row with that
        /// field is updated. After several AddSetting calls for one field, SetSetting collapses
        /// them all to the same value.
        /// </summary>
        public static void SetSetting(Object sess, String settingsTableName, String sFieldName, String sSetting)
        {
            if (settingsTableName == "")
                return;

            // StoreID comes from a subquery on the Configuration table, so that table must return
            // a single StoreID for the statement to succeed.
            String SQLCmd = "DECLARE @FLD NVARCHAR(512) SET @FLD = '" + SqlEscape(sFieldName) + "' " +
                            "DECLARE @VAL NVARCHAR(512) SET @VAL = '" + SqlEscape(sSetting) + "' " +
                            "IF NOT EXISTS (SELECT ID FROM " + settingsTableName + " WHERE Field = @FLD) INSERT INTO " + settingsTableName + " (Field, Setting, StoreID) VALUES (@FLD, @VAL, (SELECT StoreID FROM Configuration)) " +
                            "ELSE UPDATE " + settingsTableName + " SET Setting = @VAL, StoreID = (SELECT StoreID FROM Configuration) WHERE Field = @FLD";


            Exec(sess, "OpenRecordset", new object[] { SQLCmd, true });
        }

        public void AddSetting(String sFieldName, String sSetting)
        {
            AddSetting(session, sSettingsTableName, sFieldName, sSetting);
        }

        /// <summary>
        /// Always inserts, so repeated calls build a list of values under one field. StoreID is not
        /// supplied and takes the column default, which InitSettings declares as 0.
        /// </summary>
        public static void AddSetting(Object sess, String settingsTableName, String sFieldName, String sSetting)
        {
            if (settingsTableName == "")
                return;

            String SQLCmd = "DECLARE @FLD NVARCHAR(512) SET @FLD = '" + SqlEscape(sFieldName) + "' " +
                            "DECLARE @VAL NVARCHAR(512) SET @VAL = '" + SqlEscape(sSetting) + "' " +
                            "INSERT INTO " + settingsTableName + " (Field, Setting) VALUES (@FLD, @VAL) ";


            Exec(sess, "OpenRecordset", new object[] { SQLCmd, true });

        }

        public void DeleteSettings(String sFieldName)
        {
            DeleteSettings(session, sSettingsTableName, sFieldName);
        }

        /// <summary>
        /// Removes every row for the field, whether it holds one value or many.
        /// </summary>
        public static void DeleteSettings(Object sess, String settingsTableName, String sFieldName)
        {
            if (settingsTableName == "")
                return;

            String SQLCmd = "DELETE FROM " + settingsTableName + " WHERE Field = '" + SqlEscape(sFieldName) + "' ";

            Exec(sess, "OpenRecordset", new object[] { SQLCmd, true });
        }

        public void DeleteSetting(String sFieldName, String sSetting)
        {
            DeleteSetting(session, sSettingsTableName, sFieldName, sSetting);
        }

        /// <summary>
        /// Removes only rows matching both field and value, e.g. one item from a list built with
        /// AddSetting, leaving the field's other values in place.
        /// </summary>
        public static void DeleteSetting(Object sess, String settingsTableName, String sFieldName, String sSetting)
        {
            if (settingsTableName == "")
                return;

            String SQLCmd = "DELETE FROM " + settingsTableName + " WHERE Field = '" + SqlEscape(sFieldName) + "' AND Setting = '" + SqlEscape(sSetting) + "' ";

            Exec(sess, "OpenRecordset", new object[] { SQLCmd, true });
        }


        /// <summary>
        /// Late-bound property read by name. Any args are passed as index arguments, as with
        /// Variable and Element; a call without args passes an empty array.
        /// </summary>
        public static Object Get(Object ob, String member, params Object[] args)
        {
            return ob.GetType().InvokeMember(member, System.Reflection.BindingFlags.GetProperty, null, ob, args);
        }

        /// <summary>
        /// Late-bound property write. The value to assign is passed as the last element of args,
        /// after any index arguments.
        /// </summary>
        public static Object Set(Object ob, String member, params Object[] args)
        {
            return ob.GetType().InvokeMember(member, System.Reflection.BindingFlags.SetProperty, null, ob, args);
        }

        /// <summary>
        /// Late-bound method call by name with positional args. It returns whatever the member
        /// returns, boxed, which is why callers cast the result.
        /// </summary>
        public static Object Exec(Object ob, String member, params Object[] args)
        {
            return ob.GetType().InvokeMember(member, System.Reflection.BindingFlags.InvokeMethod, null, ob, args);
        }
    }


    /// <summary>
    /// Read-only view of store details. Each property makes a fresh late-bound read of the host's
    /// Configuration object, which is fetched once in the constructor.
    /// </summary>
    public class QSConfiguration
    {
        private Object config;
        private QSSession thisQS;

        public String storeName
        {
            get
            {
                return (String)QSSession.Get(config, "StoreName");
            }
        }
        public String storeAddress
        {
            get
            {
                // storeAddress maps to the host's StoreAddress1 member, not a member named
                // StoreAddress.
                return (String)QSSession.Get(config, "StoreAddress1");
            }
        }
        public String storeAddress2
        {
            get
            {
                return (String)QSSession.Get(config, "StoreAddress2");
            }
        }
        public String storeCity
        {
            get
            {
                return (String)QSSession.Get(config, "StoreCity");
            }
        }
        public String storeState
        {
            get
            {
                return (String)QSSession.Get(config, "StoreState");
            }
        }
        public String storeCountry
        {
            get
            {
                return (String)QSSession.Get(config, "StoreCountry");
            }
        }
        public String storeFax
        {
            get
            {
                return (String)QSSession.Get(config, "StoreFax");
            }
        }
        public String storeZip
        {
            get
            {
                return (String)QSSession.Get(config, "StoreZip");
            }
        }
        public String storePhone
        {
            get
            {
                return (String)QSSession.Get(config, "StorePhone");
            }
        }
        public int storeID
        {
            get
            {
                return (int)QSSession.Get(config, "StoreID");
            }
        }
        public String storeEmail
        {
            get
            {
                return (String)QSSession.Get(config, "StoreEmail");
            }
        }
        public Boolean TaxSystemIsVAT
        {
            get
            {
                // True only when the host's TaxSystem value equals 2; any other value gives false.
                // The cast to int requires the host to return an Int32.
                return ((int)QSSession.Get(config, "TaxSystem")) == 2;
            }
        }


        public QSConfiguration(QSSession qs)
        {
            thisQS = qs;
            config = QSSession.Get(qs.Session, "Configuration");
        }
    }

    /// <summary>
    /// Wraps the host's current transaction, fetched once at construction. The scalar properties
    /// read the host live, while TransEntries is a snapshot.
    /// </summary>
    public class QSTransaction
    {
        public Object transaction;
        public QSSession thisQS;
        /// <summary>
        /// Filled once in the constructor; entries added later do not appear here. Use Entries or
        /// RecentlyAddedEntries for the current contents.
        /// </summary>
        public List<QSTransactionEntry> TransEntries;
        /// <summary>
        /// Counter shared between RecentlyAddedEntries and the recursive GetTagBehinds; it is reset
        /// to 0 at the start of each read of RecentlyAddedEntries.
        /// </summary>
        private int TagAlongCount = 0;

        public QSTransaction(QSSession qs)
        {
            thisQS = qs;
            transaction = QSSession.Get(qs.Session, "Transaction");
            QSTransactionEntries TEs = new QSTransactionEntries(this);
            TransEntries = new List<QSTransactionEntry>();
            // Positions are requested from 1 to Count, so with 3 entries this reads entries 1, 2
            // and 3.
            for (int i = 0; i < TEs.Count; i++)
            {
                TransEntries.Add(TEs.GetEntry(i + 1));
            }
        }

        public int TransactionNumber
        {
            get
            {
                int iRet = 0;
                // The host value is read as a double and converted with rounding, e.g. 1042.0
                // gives 1042. If the read or cast fails (null, another type), the result is 0
                // instead of an exception.
                try { iRet = Convert.ToInt32((double)QSSession.Get(transaction, "TransactionNumber")); }
                catch { }

                return iRet;
            }
        }

        public decimal TotalPurchased { get { return (decimal)QSSession.Get(transaction, "TotalPurchased"); } }
        public Boolean ReturnMode { get { return (Boolean)QSSession.Get(transaction, "ReturnMode"); } }
        public RecallTypeEnum RecallType { get { return (RecallTypeEnum)QSSession.Get(transaction, "RecallType"); } }
        public QSTenders Tenders { get { return new QSTenders(this); } }
        public decimal SalesTax { get { return (decimal)QSSession.Get(transaction, "SalesTax"); } }
        public decimal SubTotal { get { return (decimal)QSSession.Get(transaction, "Subtotal"); } }
        public decimal SubTotalPurchased { get { return (decimal)QSSession.Get(transaction, "SubTotalPurchased"); } }
        public decimal Total { get { return (decimal)QSSession.Get(transaction, "Total"); } }
        public decimal TotalDue { get { return (decimal)QSSession.Get(transaction, "TotalDue"); } }
        public QSItemTaxes ItemTaxes { get { return new QSItemTaxes(this); } }
        public int RecallID { get { return (int)QSSession.Get(transaction, "RecallID"); } }
        public int OrderID { get { return (int)QSSession.Get(transaction, "OrderID"); } }

        public QSTransactionEntries Entries { get { return new QSTransactionEntries(this); } }
        /// <summary>
        /// The getter builds a new QSCustomer each time. The setter hands only the given customer's
        /// CustomerID to the host's SetCustomer method.
        /// </summary>
        public QSCustomer Customer
        {
            get
            {
                return new QSCustomer(this);
            }
            set
            {
                QSSession.Exec(transaction, "SetCustomer", new object[] { value.CustomerID });
            }
        }
        public TransactionTypeEnum TransactionType
        {
            get { return (TransactionTypeEnum)QSSession.Get(transaction, "TransactionType"); }
            // Writing goes through the SetTransactionType method with the enum's int value, not
            // through a property set.
            set { QSSession.Exec(transaction, "SetTransactionType", new object[] { (int)value }); }
        }
        public String Comment
        {
            get { return (String)QSSession.Get(transaction, "Comment"); }
            set { QSSession.Set(transaction, "Comment", new object[] { value }); }
        }
        public String ReferenceNumber
        {
            get { return (String)QSSession.Get(transaction, "ReferenceNumber"); }
            set { QSSession.Set(transaction, "ReferenceNumber", new object[] { value }); }
        }
        public int SetPayout(decimal dValue, String sComment, String sRecipient) { return (int)QSSession.Exec(transaction, "SetPayout", new object[] { dValue, sComment, sRecipient }); }


        public DateTime TransactionTime { 
            get { 
                Object dt = QSSession.Get(transaction, "TransactionTime");
                // When the host reports no time, the current local time is returned instead.
                if (dt != null)
                    return (DateTime)dt;
                else
                    return DateTime.Now;
            } 
        }

        /// <summary>
        /// Returns the first element of RecentlyAddedEntries, i.e. the earliest-positioned entry of
        /// the trailing chain, not necessarily the last line.
        /// </summary>
        public QSTransactionEntry JustAddedEntry { get { return RecentlyAddedEntries[0]; } }

        /// <summary>
        /// Starts at the last entry and walks backward while each entry reports a non-null
        /// TagBehindEntry. The list it returns is ordered from earliest to latest position.
        /// </summary>
        public List<QSTransactionEntry> RecentlyAddedEntries
        {
            get 
            {
                QSTransactionEntry qTE = Entries.GetEntry(Entries.Count);
                TagAlongCount = 0;
                return GetTagBehinds(qTE);
            }
        }

        /// <summary>
        /// Recurses to position Count minus TagAlongCount, not to the object TagBehindEntry
        /// returned, which is only tested for null. The entry is appended after the recursion
        /// returns, so earlier positions come first. With 5 entries, where entry 5 reports a
        /// tag-behind and entry 4 does not, the result is [4, 5].
        /// </summary>
        private List<QSTransactionEntry> GetTagBehinds(QSTransactionEntry entry)
        {
            List<QSTransactionEntry> qRet = new List<QSTransactionEntry>();

            QSTransactionEntry nextEntry = entry.TagBehindEntry;
            TagAlongCount++;

            // The Count > TagAlongCount test stops the walk before position 0. With 2 entries that
            // both report tag-behinds, the walk ends after entry 1 and returns [1, 2].
            if (nextEntry != null && Entries.Count > TagAlongCount)
            {
                qRet = GetTagBehinds(Entries.GetEntry(Entries.Count - TagAlongCount));
            }

            qRet.Add(entry);

            return qRet;
        }
    }

    /// <summary>
    /// Wraps the host transaction's entry collection, fetched once at construction. Every AddEntry
    /// overload places the quantity in one of two host argument slots, depending on the transaction
    /// type read at call time.
    /// </summary>
    public class QSTransactionEntries
    {
        public Object transactionEntries;
        public QSTransaction thisTrans;
        public QSSession thisQS;

        public QSTransactionEntries(QSTransaction qst)
        {
            thisTrans = qst;
            thisQS = qst.thisQS;
            transactionEntries = QSSession.Get(qst.transaction, "Entries");
        }

        public int Count { get { return (int)QSSession.Get(transactionEntries, "Count"); } }
        /// <summary>
        /// Callers here pass 1-based positions from 1 to Count; the host entry is fetched through
        /// the indexed Element property.
        /// </summary>
        public QSTransactionEntry GetEntry(int index) { return new QSTransactionEntry(this, index); }

        public QSTransactionEntry AddEntry(int iID, decimal dPrice, double dQty = 1.0)
        {
            Object qTE;

            // For WorkOrder, Layaway, Quote and BackOrder, the quantity goes in Add's fourth
            // argument with 0 in the third; for all other types it goes in the third. This matches
            // the Quantity setter, which uses SetQuantityOnOrder for the same four types and
            // SetQuantityPurchased otherwise.
            switch (thisTrans.TransactionType)
            {
                case TransactionTypeEnum.WorkOrder:
                case TransactionTypeEnum.Layaway:
                case TransactionTypeEnum.Quote:
                case TransactionTypeEnum.BackOrder:
                    qTE = QSSession.Exec(transactionEntries, "Add", new object[] { iID, "", 0, dQty, false, dPrice, "", "", false });
                    break;

                default:
                    qTE = QSSession.Exec(transactionEntries, "Add", new object[] { iID, "", dQty, 0, false, dPrice, "", "", false });
                    break;
            }

            // The price is applied again through SetPrice with the same flags the Price setter
            // uses, after Add has received it as an argument.
            QSSession.Exec(qTE, "SetPrice", new object[] { dPrice, false, true });
            
            return new QSTransactionEntry( this, qTE );
        }

        /// <summary>
        /// Lookup-code overload: 0 is passed in the ID slot and the code in the second slot.
        /// Otherwise it works like the ID-and-price overload.
        /// </summary>
        public QSTransactionEntry AddEntry(String sILC, decimal dPrice, double dQty = 1.0)
        {
            Object qTE;
            switch (thisTrans.TransactionType)
            {
                case TransactionTypeEnum.WorkOrder:
                case TransactionTypeEnum.Layaway:
                case TransactionTypeEnum.Quote:
                case TransactionTypeEnum.BackOrder:
                    qTE = QSSession.Exec(transactionEntries, "Add", new object[] { 0, sILC, 0, dQty, false, dPrice, "", "", false });
                    break;

                default:
                    qTE = QSSession.Exec(transactionEntries, "Add", new object[] { 0, sILC, dQty, 0, false, dPrice, "", "", false });
                    break;
            }


            QSSession.Exec(qTE, "SetPrice", new object[] { dPrice, false, true });
            
            return new QSTransactionEntry(this, qTE);
        }

        /// <summary>
        /// Overload without a price: it passes 0 in the price slot and skips SetPrice.
        /// </summary>
        public QSTransactionEntry AddEntry(int iID, double dQty = 1.0)
        {
            Object qTE;
            switch (thisTrans.TransactionType)
            {
                case TransactionTypeEnum.WorkOrder:
                case TransactionTypeEnum.Layaway:
                case TransactionTypeEnum.Quote:
                case TransactionTypeEnum.BackOrder:
                    qTE = QSSession.Exec(transactionEntries, "Add", new object[] { iID, "", 0, dQty, false, 0, "", "", false });
                    break;

                default:
                    qTE = QSSession.Exec(transactionEntries, "Add", new object[] { iID, "", dQty, 0, false, 0, "", "", false });
                    break;
            }

            return new QSTransactionEntry(this, qTE);
        }

        public QSTransactionEntry AddEntry(String sILC, double dQty = 1.0)
        {
            Object qTE;
            switch (thisTrans.TransactionType)
            {
                case TransactionTypeEnum.WorkOrder:
                case TransactionTypeEnum.Layaway:
                case TransactionTypeEnum.Quote:
                case TransactionTypeEnum.BackOrder:
                    qTE = QSSession.Exec(transactionEntries, "Add", new object[] { 0, sILC, 0, dQty, false, 0, "", "", false });
                    break;

                default:
                    qTE = QSSession.Exec(transactionEntries, "Add", new object[] { 0, sILC, dQty, 0, false, 0, "", "", false });
                    break;
            }


            return new QSTransactionEntry(this, qTE);
        }
    }

    /// <summary>
    /// Wraps one host transaction entry. Most members are live late-bound reads or writes on that
    /// entry, and the transaction type is read from the owning transaction when it matters.
    /// </summary>
    public class QSTransactionEntry
    {
        private QSTransactionEntries thisTEs;
        public QSSession thisQS;
        public Object transactionEntry;

        /// <summary>
        /// Starts empty for each wrapper. Because wrappers are rebuilt on many property reads,
        /// values added here do not carry over to another wrapper of the same host entry.
        /// </summary>
        public List<TransactionEntryCustom> CustomInfo = new List<TransactionEntryCustom>();

        public QSTransactionEntry(QSTransactionEntries qstes, Object transEntry)
        {
            thisTEs = qstes;
            thisQS = qstes.thisQS;
            transactionEntry = transEntry;
        }
        /// <summary>
        /// Fetches the host entry at the given position through the collection's indexed Element
        /// property.
        /// </summary>
        public QSTransactionEntry(QSTransactionEntries qstes, int i)
        {
            thisTEs = qstes;
            thisQS = qstes.thisQS;
            transactionEntry = QSSession.Get(qstes.transactionEntries, "Element", new object[] { i });
        }

        public decimal Price
        {
            get
            {
                return (decimal)QSSession.Get(transactionEntry, "Price");
            }
            set
            {
                // Same SetPrice call and flags that AddEntry uses after adding a priced line.
                QSSession.Exec(transactionEntry, "SetPrice", new object[] { value, false, true });
            }
        }
        public int PostID { get { return (int)QSSession.Get(transactionEntry, "PostID"); } }

        public double QuantityRTD { get { return (double)QSSession.Get(transactionEntry, "QuantityRTD"); } }
        public double QuantityOnOrder
        {
            get { return (double)QSSession.Get(transactionEntry, "QuantityOnOrder"); }
            set { QSSession.Exec(transactionEntry, "SetQuantityOnOrder", new object[] { value }); }
        }
        public double QuantityPurchased
        {
            get { return (double)QSSession.Get(transactionEntry, "QuantityPurchased"); } 
            set { QSSession.Exec(transactionEntry, "SetQuantityPurchased", new object[] { value }); }
        }
        public double Quantity { 
            get
            {
                return (double)QSSession.Get(transactionEntry, "Quantity");
            }
            set
            {
                // The transaction type is read live, so the same set can call a different host
                // method if the type has changed since the entry was added.
                switch(thisTEs.thisTrans.TransactionType)
                {
                    case TransactionTypeEnum.WorkOrder :
                    case TransactionTypeEnum.Layaway :
                    case TransactionTypeEnum.Quote: 
                    case TransactionTypeEnum.BackOrder :
                        QSSession.Exec(transactionEntry, "SetQuantityOnOrder", new object[] { value });
                        break;
                    default:
                        QSSession.Exec(transactionEntry, "SetQuantityPurchased", new object[] { value });
                        break;
                }
            }
        }
        public QSItem Item { get { return new QSItem(this); } }
        public String Comment
        {
            get { return (String)QSSession.Get(transactionEntry, "Comment"); }
            set { QSSession.Set(transactionEntry, "Comment", new object[] { value }); }
        }
        public void SetItemTax(QSItemTax qItemTax)
        {
            QSSession.Exec(transactionEntry, "SetItemTax", new object[] { qItemTax.ItemTax });
        }
        public void SetTaxChangeReasonCode(QSTaxChangeReasonCode qtCRC)
        {
            QSSession.Set(transactionEntry, "TaxChangeReasonCode", new object[] { qtCRC.oTCRC });
        }
        public void SetTaxChangeReasonCode(String sReasonCode)
        {
            // Builds a QSTaxChangeReasonCode from the session and the code string, then assigns
            // its underlying object to the entry.
            QSSession.Set(transactionEntry, "TaxChangeReasonCode", new object[] { new QSTaxChangeReasonCode(thisQS, sReasonCode).oTCRC });
        }
        public void SetDiscountReasonCode(String sReasonCode)
        {
            // Builds a QSDiscountReasonCode from the session and the code string, then assigns its
            // underlying object to the entry.
            QSSession.Set(transactionEntry, "DiscountReasonCode", new object[] { new QSDiscountReasonCode(thisQS, sReasonCode).oDRC });
        }
        public decimal Tax
        {
            get { return (decimal)QSSession.Get(transactionEntry, "Tax"); }
        }
        /// <summary>
        /// The getter reads the item's Taxes through a new QSItem. The setter writes on the entry
        /// itself through SetItemTax, the same call SetItemTax makes.
        /// </summary>
        public QSItemTax Taxes
        {
            get { return Item.Taxes; }
            set { QSSession.Exec(transactionEntry, "SetItemTax", new object[] { value.ItemTax }); }
        }
        public QSTransactionEntry TagBehindEntry
        {
            get
            {
                // A null from the host yields null; otherwise the result is wrapped with this
                // entry's collection wrapper, so its Quantity setter follows the same transaction.
                Object te = QSSession.Get(transactionEntry, "TagBehindEntry");
                if (te != null)
                    return new QSTransactionEntry(thisTEs, te);
                else
                    return null;
            }
        }
        public String Description { get { return (String)QSSession.Get(transactionEntry, "Description"); } set { QSSession.Set(transactionEntry, "Description", new object[] { value }); } }
    }

    /// <summary>
    /// Wraps the catalog item behind a transaction entry; the item object is fetched from the entry
    /// once, at construction. Each property is a fresh late-bound read, and nothing here writes
    /// back.
    /// </summary>
    public class QSItem
    {
        public Object item;
        private QSTransactionEntry thisTE;
        private QSSession thisQS;

        public QSItem(QSTransactionEntry qste)
        {
            thisTE = qste;
            thisQS = qste.thisQS;
            item = QSSession.Get(qste.transactionEntry, "Item");
        }

        public String SubDescription1 { get { return (String)QSSession.Get(item, "SubDescription1"); } }
        public String SubDescription2 { get { return (String)QSSession.Get(item, "SubDescription2"); } }
        public String SubDescription3 { get { return (String)QSSession.Get(item, "SubDescription3"); } }
        public String ExtendedDescription { get { return (String)QSSession.Get(item, "ExtendedDescription"); } }
        public String Description { get { return (String)QSSession.Get(item, "Description"); } }
        public decimal MSRP { get { return (decimal)QSSession.Get(item, "MSRP"); } }
        public decimal Price { get { return (decimal)QSSession.Get(item, "Price"); } }
        public int TaxID { get { return (int)QSSession.Get(item, "TaxId"); } }
        public String ItemLookupCode { get { return (String)QSSession.Get(item, "ItemLookupCode"); } }
        /// <summary>
        /// A new QSItemTax is built around the host Taxes object on every read.
        /// </summary>
        public QSItemTax Taxes { get { return new QSItemTax(QSSession.Get(item, "Taxes")); } }
        public Boolean FoodStampable { get { return (Boolean)QSSession.Get(item, "FoodStampable"); } }
        public Boolean NotDiscountable { get { return (Boolean)QSSession.Get(item, "NotDiscountable"); } }
        public double Weight { get { return (double)QSSession.Get(item, "Weight"); } }
        public int ItemID { get { return (int)QSSession.Get(item, "ID"); } }
        public ItemTypeEnum ItemType { get { return (ItemTypeEnum)QSSession.Get(item, "ItemType"); } }
        public String BinLocation { get { return (String)QSSession.Get(item, "BinLocation"); } }
        public String UnitOfMeasure { get { return (String)QSSession.Get(item, "UnitOfMeasure"); } }
    }

}
