using ADODB;
using QSRulesInterface.QSExtensions;
using QuateTraConstants;
using QuateTraRMS;
using System;
using System.Collections.Generic;

namespace QSRulesInterface
{

	/// <summary>
	/// Access current tenders or get the list of avaialble tenders
	/// </summary>
	public class QSTenders
	{
		/// <summary>
		/// Current Tenders object
		/// </summary>
		public object tenders;
		private QSTransaction thisTrans;
		/// <summary>
		/// QuateTra session
		/// </summary>
		public QSSession thisQS;
		/// <summary>
		/// Number of tenders in the current tender object
		/// </summary>
		public int Count
		{
			get
			{
				return (int)QSSession.Get(tenders, "Count");
			}
		}
		/// <summary>
		/// Create a <see cref="QSTenders"/> object from an existing transaction
		/// </summary>
		/// <param name="qst"></param>
		public QSTenders(QSTransaction qst)
		{
			thisTrans = qst;
			thisQS = qst.thisQS;
			tenders = QSSession.Get(qst.transaction, "Tenders");
		}
		/// <summary>
		/// Retrieve a tender with ID (this is pointing to an active transaction, not a list of available tenders)
		/// </summary>
		/// <param name="index">Tender ID</param>
		/// <returns></returns>
		public QSTender GetEntry(int index)
		{
			return new QSTender(this, index);
		}
		/// <summary>
		/// Retrieve a <see cref="QSTender"/> by its code
		/// </summary>
		/// <param name="sCode">The tender code as defined in Retail Manager</param>
		/// <returns></returns>
		public QSTender GetTenderbyCode(string sCode)
		{
			QSTender qstOut = null;
			// Tender elements are indexed from 1 to Count inclusive. Matching ignores case, and
			// null is returned when nothing matches.
			for (int i = 1; i <= Count; i++)
			{
				QSTender qst = GetEntry(i);
				// Each Code read runs a SQL query by description, so this loop queries once per
				// tender.
				if (qst.Code.ToUpper() == sCode.ToUpper())
				{
					qstOut = qst;
					break;
				}
			}
			return qstOut;
		}
		/// <summary>
		/// Retrieves a <see cref="QSTender"/> by its description
		/// </summary>
		/// <param name="sDesc">The tender description as defined in Retail Manager</param>
		/// <returns></returns>
		public QSTender GetTenderbyDescription(string sDesc)
		{
			QSTender qstOut = null;
			for (int i = 1; i <= Count; i++)
			{
				QSTender qst = GetEntry(i);
				if (qst.Description.ToUpper() == sDesc.ToUpper())
				{
					qstOut = qst;
					break;
				}
			}
			return qstOut;
		}
		/// <summary>
		/// Adds a new tender of a particular code to the current transaction
		/// </summary>
		/// <param name="sCode"></param>
		/// <returns></returns>
		public QSTender AddNewTender(string sCode)
		{
			QSTender qstOut = null;
			// Finds an existing tender with this code and adds another tender with the same
			// descriptor. If no current tender has the code, nothing is added and null is
			// returned.
			for (int i = 1; i <= Count; i++)
			{
				QSTender qst = GetEntry(i);
				if (qst.Code.ToUpper() == sCode.ToUpper())
				{
					qstOut = new QSTender(this, QSSession.Exec(tenders, "Add", qst.descriptor));
					break;
				}
			}
			return qstOut;
		}
	}

	/// <summary>
	/// This class provides an interface to a tender used on a transaction
	/// </summary>
	public class QSTender
	{
		private QSTenders tenders;
		/// <summary>
		/// The QuateTra session
		/// </summary>
		public QSSession thisQS;
		/// <summary>
		/// The QuateTra tender object
		/// </summary>
		public object otender;
		private object tdesc;
		/// <summary>
		/// A list of all the custom information on a tender
		/// </summary>
		public List<TenderEntryCustom> CustomInfo = new List<TenderEntryCustom>();
		/// <summary>
		/// GetS a <see cref="QSTender"/> object from a <see cref="QSTenders"/> object and a QuateTra tender object
		/// </summary>
		/// <param name="qst"></param>
		/// <param name="tendObj"></param>
		public QSTender(QSTenders qst, object tendObj)
		{
			tenders = qst;
			thisQS = qst.thisQS;
			otender = tendObj;

			tdesc = QSSession.Get(otender, "Descriptor");
		}
		/// <summary>
		/// GetS a <see cref="QSTender"/> object from a <see cref="QSTenders"/> object and an index to the existing tender objects.
		/// </summary>
		/// <param name="qst"></param>
		/// <param name="i">The tender index</param>
		public QSTender(QSTenders qst, int i)
		{
			tenders = qst;
			thisQS = qst.thisQS;
			otender = QSSession.Get(qst.tenders, "Element", i);

			tdesc = QSSession.Get(otender, "Descriptor");
			// Only the index constructor checks for a missing descriptor; the object constructor
			// accepts whatever is returned.
			if (tdesc == null)
			{
				throw (new Exception("Invalid Tender Descriptor"));
			}
		}
		/// <summary>
		/// The QuateTra tender description
		/// </summary>
		public object descriptor
		{
			get
			{
				return QSSession.Get(otender, "Descriptor");
			}
		}
		/// <summary>
		/// True is this tender has been set on the transaction
		/// </summary>
		public bool Used
		{
			get
			{
				return (bool)QSSession.Get(otender, "Entered");
			}
		}
		/// <summary>
		/// The database tender ID
		/// </summary>
		public int TenderID
		{
			get
			{
				int iID = 0;
				// The tender is found by matching its description, not an ID; 0 is returned when
				// no row matches.
				Recordset rt = QSSession.ExecSQLRead(thisQS.Session, "SELECT ID FROM Tender WHERE Description = '" + Description.Replace("'", "''") + "'");
				if (!rt.EOF)
				{
					iID = (int)rt.Fields[0].Value;
				}
				rt.Close();
				return iID;
			}
		}
		/// <summary>
		/// The tender type as a <see cref="TenderTypeEnum"/>
		/// </summary>
		public TenderTypeEnum TenderType
		{
			get
			{
				// The value is read as int, then mapped onto TenderTypeEnum.
				return (TenderTypeEnum)(int)QSSession.Get(tdesc, "TenderType");
			}
		}
		/// <summary>
		/// The tender code
		/// </summary>
		public string Code
		{
			get
			{
				string sCode = "";
				// Looked up by description like TenderID; an empty string is returned when no row
				// matches.
				Recordset rt = QSSession.ExecSQLRead(thisQS.Session, "SELECT Code FROM Tender WHERE Description = '" + Description.Replace("'", "''") + "'");
				if (!rt.EOF)
				{
					sCode = (string)rt.Fields[0].Value;
				}
				rt.Close();
				return sCode;

			}
		}
		/// <summary>
		/// The tender description
		/// </summary>
		public string Description
		{
			get
			{
				return (string)QSSession.Get(tdesc, "Description");
			}
		}
		/// <summary>
		/// Gets or sets the amount the customer is tendering
		/// </summary>
		public decimal AmountIn
		{
			get
			{
				return (decimal)QSSession.Get(otender, "AmountIn");
			}
			set
			{
				QSSession.Set(otender, "AmountIn", value);
			}
		}
		/// <summary>
		/// Gets or sets the amount of change
		/// </summary>
		public decimal AmountOut
		{
			get
			{
				return (decimal)QSSession.Get(otender, "AmountOut");
			}
			set
			{
				QSSession.Set(otender, "AmountOut", value);
			}
		}
		/// <summary>
		/// Gets or sets the account number (for tenders such as credit cards)
		/// </summary>
		public string AccountNumber
		{
			get
			{
				return (string)QSSession.Get(otender, "AccountNumber");
			}
			set
			{
				QSSession.Set(otender, "AccountNumber", value);
			}
		}
		/// <summary>
		/// The account expiration date
		/// </summary>
		public string AccountExpiration
		{
			get
			{
				return (string)QSSession.Get(otender, "AccountExpiration");
			}
			set
			{
				QSSession.Set(otender, "AccountExpiration", value);
			}
		}
		/// <summary>
		/// The account holder's name
		/// </summary>
		public string AccountHolder
		{
			get
			{
				return (string)QSSession.Get(otender, "AccountHolder");
			}
			set
			{
				QSSession.Set(otender, "AccountHolder", value);
			}
		}
	}
}
