using ADODB;
using QuateTraConstants;
using QuateTraRMS;
using System;
using System.Globalization;

namespace QSRulesInterface
{

	/// <summary>
	/// This class handles interactions with the customer. It can use an existing customer or load or create a new customer.
	/// </summary>
	public class QSCustomer
	{
		/// <summary>
		/// Database record for this customer
		/// </summary>
		public object customer;
		/// <summary>
		/// The transaction relating to this Customer object
		/// </summary>
		public QSTransaction thisTrans;
		/// <summary>
		/// This <see cref="QSCustomer"/>'s QuateTra session
		/// </summary>
		public QSSession thisQS; 
		/// <summary>
		/// Set once per constructor from the loaded record's ID; true means ID 0, so getters return
		/// empty defaults and setters throw instead of touching the database.
		/// </summary>
		private bool bNoCustomer;
        /// <summary>
        /// Returned by the CustomDate getters when no customer is loaded, so callers get a fixed
        /// date rather than an exception.
        /// </summary>
        DateTime defaultDate = new DateTime(1899, 12, 30);
		/// <summary>
		/// Get make a <see cref="QSCustomer"/> object from an existing <see cref="QSTransaction"/>.
		/// </summary>
		/// <param name="qst"></param>
		public QSCustomer(QSTransaction qst)
		{
			thisTrans = qst;
			thisQS = qst.thisQS;
			// Reads the customer already attached to the transaction; an ID of 0 marks the
			// no-customer state.
			customer = QSSession.Get(qst.transaction, "Customer");

			bNoCustomer = (CustomerID == 0);
		}
		/// <summary>
		/// Get make a <see cref="QSCustomer"/> object from an existing <see cref="QSSession"/> using a customer ID.
		/// </summary>
		/// <param name="qs">A <see cref="QSSession"/></param>
		/// <param name="iCustID">An existing customer's ID</param>
		public QSCustomer(QSSession qs, int iCustID)
		{
			// A fresh transaction on the caller's session is used only to attach or clear the
			// customer before the session is re-read below.
			thisTrans = new QSTransaction(qs);
			thisQS = qs;
			// Negative IDs are rejected; zero means clear the customer, so the object ends up in
			// the no-customer state.
			if (iCustID < 0)
			{
				throw (new Exception("Invalid customer ID"));
			}
			else if (iCustID == 0)
			{
				QSSession.Exec(thisTrans.transaction, "ClearCustomer");
			}
			else
			{
				QSSession.Exec(thisTrans.transaction, "SetCustomer", iCustID);
			}
			// After SetCustomer or ClearCustomer the session and transaction are rebuilt from the
			// transaction's Session, and the customer is read from the new transaction rather than
			// the old one.
			thisQS = new QSSession(QSSession.Get(thisTrans.transaction, "Session"), qs.sSettingsTableName);
			thisTrans = new QSTransaction(thisQS);
			customer = QSSession.Get(thisTrans.transaction, "Customer");

			bNoCustomer = (CustomerID == 0);
		}
		/// <summary>
		/// Get make a <see cref="QSCustomer"/> object from an existing <see cref="QSSession"/> using an account number.
		/// </summary>
		/// <param name="qs">A <see cref="QSSession"/></param>
		/// <param name="sAccountNumber">The existing customer's account number</param>
		public QSCustomer(QSSession qs, string sAccountNumber)
		{
			thisTrans = new QSTransaction(qs);
			thisQS = qs;
			// An empty account number clears the customer instead of searching; a null value is
			// not handled here and would fail on Replace.
			if (sAccountNumber == "")
			{
				QSSession.Exec(thisTrans.transaction, "ClearCustomer");
			}
			else
			{
				int iCustID = 0;
				// Single quotes are doubled so an account number such as O'Neil stays inside the
				// SQL string literal.
				Recordset rCust = QSSession.ExecSQLRead(qs.Session, "SELECT ID FROM Customer WHERE AccountNumber = '" + sAccountNumber.Replace("'", "''") + "'");
				if (!rCust.EOF)
				{
					iCustID = (int)rCust.Fields[0].Value;
				}
				rCust.Close();
				// A missing row leaves the ID at 0, which is reported as not found rather than
				// silently clearing the customer.
				if (iCustID == 0)
				{
					throw new Exception("Customer account number not found");
				}
				else
				{
					QSSession.Exec(thisTrans.transaction, "SetCustomer", iCustID);
				}
			}
			// Same rebuild as the ID constructor: session, transaction and customer are all
			// re-read after the customer changes.
			thisQS = new QSSession(QSSession.Get(thisTrans.transaction, "Session"), qs.sSettingsTableName);
			thisTrans = new QSTransaction(thisQS);
			customer = QSSession.Get(thisTrans.transaction, "Customer");

			bNoCustomer = (CustomerID == 0);
		}
		/// <summary>
		/// True if customer is global
		/// </summary>
		public bool GlobalCustomer
		{
			get
			{
				if (bNoCustomer)
				{
					return false;
				}
				return (bool)QSSession.Get(customer, "GlobalCustomer");
			}
		}
		/// <summary>
		/// This customer's account type ID
		/// </summary>
		public int AccountTypeID
		{
			get
			{
				if (bNoCustomer)
				{
					return 0;
				}
				return (int)QSSession.Get(customer, "AccountTypeID");
			}
		}
		/// <summary>
		/// This customer's account number. Keep in mind only the 'save' button actually causes a new number to be generated
		/// </summary>
		public string AccountNumber
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "AccountNumber");
			}
		}
		/// <summary>
		/// This customer's ID
		/// </summary>
		public int CustomerID
		{
			// Unlike the other getters this does not check bNoCustomer, so it returns 0 when no
			// customer is loaded.
			get
			{
				return (int)QSSession.Get(customer, "ID");
			}
		}
		/// <summary>
		/// This customer's home address, or null if no customer is loaded
		/// </summary>
		public QSAddress HomeAddress
		{
			get
			{
				if (bNoCustomer)
				{
					return null;
				}
				// A new QSAddress is built on each read, so it reflects the customer record as of
				// this call.
				return new QSAddress(this, false);
			}
		}
		/// <summary>
		/// This customer's shipping address, or null if no customer is loaded
		/// </summary>
		public QSAddress ShipToAddress
		{
			get
			{
				if (bNoCustomer)
				{
					return null;
				}
				return new QSAddress(this, true);
			}
		}
		/// <summary>
		/// This custome's email address.
		/// </summary>
		public string EmailAddress
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "EmailAddress");
			}
			set
			{
				if (!bNoCustomer)
				{
					// 255 is the longest value accepted; longer input throws before any update is
					// run.
					SetField("EmailAddress", value, 255);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// This customer's first and last names
		/// </summary>
		public string Name
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "Name");
			}
		}
		/// <summary>
		/// This customer's first name
		/// </summary>
		public string FirstName
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "FirstName");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetField("FirstName", value, 30);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// This customer's last name
		/// </summary>
		public string LastName
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "LastName");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetField("LastName", value, 50);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom date
		/// </summary>
		public DateTime CustomDate1
		{
			get
			{
				if (bNoCustomer)
				{
					// With no customer, reads return the fixed default date instead of querying
					// the record.
					return defaultDate;
				}
				return (DateTime)QSSession.Get(customer, "CustomDate1");
			}
			set
			{
				if (!bNoCustomer)
				{
					// The index picks the column, giving CustomDate1 for this property.
					SetCustomDate(1, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom date
		/// </summary>
		public DateTime CustomDate2
		{
			get
			{
				if (bNoCustomer)
				{
					return defaultDate;
				}
				return (DateTime)QSSession.Get(customer, "CustomDate2");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetCustomDate(2, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom date
		/// </summary>
		public DateTime CustomDate3
		{
			get
			{
				if (bNoCustomer)
				{
					return defaultDate;
				}
				return (DateTime)QSSession.Get(customer, "CustomDate3");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetCustomDate(3, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom date
		/// </summary>
		public DateTime CustomDate4
		{
			get
			{
				if (bNoCustomer)
				{
					return defaultDate;
				}
				return (DateTime)QSSession.Get(customer, "CustomDate4");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetCustomDate(4, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom date
		/// </summary>
		public DateTime CustomDate5
		{
			get
			{
				if (bNoCustomer)
				{
					return defaultDate;
				}
				return (DateTime)QSSession.Get(customer, "CustomDate5");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetCustomDate(5, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom number
		/// </summary>
		public double CustomNumber1
		{
			get
			{
				if (bNoCustomer)
				{
					// With no customer, custom numbers read as 0.0.
					return 0.0;
				}
				return (double)QSSession.Get(customer, "CustomNumber1");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetCustomNumber(1, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom number
		/// </summary>
		public double CustomNumber2
		{
			get
			{
				if (bNoCustomer)
				{
					return 0.0;
				}
				return (double)QSSession.Get(customer, "CustomNumber2");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetCustomNumber(2, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom number
		/// </summary>
		public double CustomNumber3
		{
			get
			{
				if (bNoCustomer)
				{
					return 0.0;
				}
				return (double)QSSession.Get(customer, "CustomNumber3");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetCustomNumber(3, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom number
		/// </summary>
		public double CustomNumber4
		{
			get
			{
				if (bNoCustomer)
				{
					return 0.0;
				}
				return (double)QSSession.Get(customer, "CustomNumber4");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetCustomNumber(4, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom number
		/// </summary>
		public double CustomNumber5
		{
			get
			{
				if (bNoCustomer)
				{
					return 0.0;
				}
				return (double)QSSession.Get(customer, "CustomNumber5");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetCustomNumber(5, value);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom text
		/// </summary>
		public string CustomText1
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "CustomText1");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetField("CustomText1", value, 30);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom text
		/// </summary>
		public string CustomText2
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "CustomText2");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetField("CustomText2", value, 30);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom text
		/// </summary>
		public string CustomText3
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "CustomText3");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetField("CustomText3", value, 30);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom text
		/// </summary>
		public string CustomText4
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "CustomText4");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetField("CustomText4", value, 30);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Customer custom text
		/// </summary>
		public string CustomText5
		{
			get
			{
				if (bNoCustomer)
				{
					return "";
				}
				return (string)QSSession.Get(customer, "CustomText5");
			}
			set
			{
				if (!bNoCustomer)
				{
					SetField("CustomText5", value, 30);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Writes one text column straight to the Customer table and reloads the customer record.
		/// Null is stored as an empty string. A length above iMaxLength throws, unless iMaxLength
		/// is 0 or less, which skips the check. sField is placed in the SQL unquoted, so only
		/// internal column names are passed.
		/// </summary>
		private void SetField(string sField, string sTextIn, int iMaxLength = 0)
		{
			string sText = "";
			if (sTextIn != null)
			{
				if (sTextIn.Length > iMaxLength && iMaxLength > 0)
				{
					throw (new Exception(sField + " exceeds maximum length of " + iMaxLength + " characters."));
				}
				sText = sTextIn;
			}
			// Quotes in the value are doubled for the SQL literal. The write goes to the database
			// directly, so the cached customer object is stale until RefreshCustomer runs.
			QSSession.ExecSQLQuery(thisTrans.thisQS.Session, "UPDATE Customer SET " + sField + " = '" + sText.Replace("'", "''") + "' WHERE ID = " + CustomerID);

			RefreshCustomer();
		}
		private void SetCustomNumber(int iCustom, double dNumber)
		{
			// Only columns CustomNumber1 to CustomNumber5 exist; any other index throws before SQL
			// is built.
			if (iCustom < 1 || iCustom > 5)
			{
				throw (new Exception("Custom Number must be 1, 2, 3, 4, or 5"));
			}
			// The number is written with a point as the decimal separator, whatever the culture.
			QSSession.ExecSQLQuery(thisTrans.thisQS.Session, "UPDATE Customer SET CustomNumber" + iCustom + " = " + dNumber.ToString(CultureInfo.InvariantCulture) + " WHERE ID = " + CustomerID);

			RefreshCustomer();
		}
		private void SetCustomDate(int iCustom, DateTime dtDateTime)
		{
			if (iCustom < 1 || iCustom > 5)
			{
				throw (new Exception("Custom Date must be 1, 2, 3, 4, or 5"));
			}
			// The date is written as text in the form yyyy/MM/dd HH:mm:ss.fff; for example 5 March
			// 2024 14:07 becomes '2024/03/05 14:07:00.000'.
			QSSession.ExecSQLQuery(QSSession.Get(customer, "Session"), "UPDATE Customer SET CustomDate" + iCustom + " = '" + dtDateTime.ToString("yyyy'/'MM'/'dd' 'HH':'mm':'ss'.'fff", CultureInfo.InvariantCulture) + "' WHERE ID = " + CustomerID);

			RefreshCustomer();
		}
		/// <summary>
		/// Same as the indexed overload, but the column name is taken as given and not
		/// range-checked.
		/// </summary>
		private void SetCustomDate(string sCustom, DateTime dtDateTime)
		{
			QSSession.ExecSQLQuery(QSSession.Get(customer, "Session"), "UPDATE Customer SET " + sCustom + " = '" + dtDateTime.ToString("yyyy'/'MM'/'dd' 'HH':'mm':'ss'.'fff", CultureInfo.InvariantCulture) + "' WHERE ID = " + CustomerID);

			RefreshCustomer();
		}
		/// <summary>
		/// Forces a refresh of the customer object
		/// </summary>
		public void RefreshCustomer()
		{
			// Re-attaching the same ID makes the transaction reload the record, which picks up
			// direct SQL writes. The session, transaction and customer handles are then all
			// replaced, so references held to the old ones go stale.
			QSSession.Exec(thisTrans.transaction, "SetCustomer", this.CustomerID);
			thisQS = new QSSession(QSSession.Get(thisTrans.transaction, "Session"), thisQS.sSettingsTableName);
			thisTrans = new QSTransaction(thisQS);
			customer = QSSession.Get(thisTrans.transaction, "Customer");
		}
	}
}
