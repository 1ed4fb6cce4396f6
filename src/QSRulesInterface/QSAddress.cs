using QuateTraConstants;
using System;

namespace QSRulesInterface
{
	/// <summary>
	/// Accesses customer address information
	/// </summary>
	public class QSAddress
	{
		/// <summary>
		/// The address object record
		/// </summary>
		public object address;
		/// <summary>
		/// A QuateTra session
		/// </summary>
		public QSSession thisQS;
		/// <summary>
		/// The customer which the address belongs to
		/// </summary>
		private QSCustomer thisCust;
		private bool bShipTo;
		/// <summary>
		/// Row ID in the ShipTo table, read only for shipping addresses and used as the target of
		/// their updates.
		/// </summary>
		private int iShipToID;
		/// <summary>
		/// Taken from the customer at construction; 0 means no customer, so getters return "" and
		/// setters throw.
		/// </summary>
		private int iCustID;
		/// <summary>
		/// Retrieves a <see cref="QSAddress"/> from a <see cref="QSCustomer"/>.
		/// </summary>
		/// <param name="qsc">A <see cref="QSCustomer"/></param>
		/// <param name="bShipping">True if we want the shipping address, false if we want the home address</param>
		public QSAddress(QSCustomer qsc, bool bShipping = false)
		{
			thisCust = qsc;
			thisQS = qsc.thisQS;
			iCustID = (int)QSSession.Get(qsc.customer, "ID");
			// With no customer the address object stays null and bShipTo stays false.
			if (iCustID == 0)
			{
				return;
			}
			else
			{
				bShipTo = bShipping;
				if (bShipTo)
				{
					address = QSSession.Get(qsc.customer, "ShipToAddress");
					iShipToID = (int)QSSession.Get(qsc.customer, "ShipToID");
				}
				else
				{
					address = QSSession.Get(qsc.customer, "HomeAddress");
				}
			}
		}
		/// <summary>
		/// Gets or sets the home or shipping city
		/// </summary>
		public string City
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "City");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("City", value, 50);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets or sets the home or shipping company
		/// </summary>
		public string Company
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "Company");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("Company", value, 50);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets or sets the home or shipping country
		/// </summary>
		public string Country
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "Country");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("Country", value, 20);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets or sets the shipping or home email address
		/// </summary>
		public string EmailAddress
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "EmailAddress");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("EmailAddress", value, 255);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets or sets the shipping or home fax number
		/// </summary>
		public string Fax
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "FaxNumber");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("FaxNumber", value, 30);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets the home customer or shipping name. To set the name the second Set routine must be used so first and last names can be used individually.
		/// </summary>
		public string Name
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "Name");
			}
		}
		/// <summary>
		/// Gets or sets the home or shipping phone number
		/// </summary>
		public string Phone
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "PhoneNumber");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("PhoneNumber", value, 30);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets or sets the home or shipping province / state
		/// </summary>
		public string ProvState
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "State");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("State", value, 20);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets or sets the home or shipping first address line
		/// </summary>
		public string Address1
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "StreetAddress");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("Address", value, 50);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets or sets the home or shipping second address line
		/// </summary>
		public string Address2
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "StreetAddress2");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("Address2", value, 50);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets or sets the home or shipping cutomer title
		/// </summary>
		public string Title
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "Title");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("Title", value, 20);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Gets or sets the home or shipping postal/zip code
		/// </summary>
		public string PostalZip
		{
			get
			{
				if (iCustID == 0)
				{
					return "";
				}
				return (string)QSSession.Get(address, "Zip");
			}
			set
			{
				if (iCustID != 0)
				{
					SetField("Zip", value, 15);
				}
				else
				{
					throw (new Exception("No customer loaded. Cannot set variable"));
				}
			}
		}
		/// <summary>
		/// Validates length like QSCustomer.SetField, then writes the column in the ShipTo table or
		/// the Customer table. Afterwards it reloads the customer and swaps in the new address
		/// object.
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
			object session = thisQS.Session;
			// Title is always written to the Customer row, even for a shipping address.
			if (bShipTo && sField != "Title")
			{
				// The column name is bracketed but not escaped, so only internal field names are
				// passed.
				QSSession.ExecSQLQuery(session, "UPDATE ShipTo SET [" + sField + "] = '" + sText.Replace("'", "''") + "' WHERE ID = " + iShipToID);
			}
			else
			{
				QSSession.ExecSQLQuery(session, "UPDATE Customer SET [" + sField + "] = '" + sText.Replace("'", "''") + "' WHERE ID = " + iCustID);
			}
			// Reattaching the customer reloads the record after the direct SQL write. The new
			// transaction is stored back on the owning QSCustomer, but that customer's own
			// customer field is not replaced here.
			QSSession.Exec(thisCust.thisTrans.transaction, "SetCustomer", iCustID);
			session = QSSession.Get(thisCust.thisTrans.transaction, "Session");
			thisQS = new QSSession(session, thisQS.sSettingsTableName);
			thisCust.thisTrans = new QSTransaction(thisQS);
			object customerObj = QSSession.Get(thisCust.thisTrans.transaction, "Customer");
			if (bShipTo)
			{
				address = QSSession.Get(customerObj, "ShipToAddress");
			}
			else
			{
				address = QSSession.Get(customerObj, "HomeAddress");
			}
		}
		/// <summary>
		/// Sets the name for a shipping address. First and last names must be passed separately when setting home address.
		/// </summary>
		/// <param name="sText">Customer name</param>
		public void SetName(string sText)
		{
			if (iCustID == 0)
			{
				throw (new Exception("No customer loaded. Cannot set variable"));
			}
			// A shipping address keeps a single Name column; the home address is split into first
			// and last names, so this overload only works for shipping addresses.
			if (bShipTo)
			{
				SetField("Name", sText, 50);
			}
			else
			{
				throw (new Exception("Cannot set name for customer. First and last names must be set separately"));
			}
		}
		/// <summary>
		/// Sets the first and last names
		/// </summary>
		/// <param name="sFirst">First (given) name</param>
		/// <param name="sLast">Last (sur) name</param>
		public void SetName(string sFirst, string sLast)
		{
			if (iCustID == 0)
			{
				throw (new Exception("No customer loaded. Cannot set variable"));
			}
			if (bShipTo)
			{
				throw (new Exception("Cannot set first and last name separately for a shipping address. Name must be specified as single variable"));
			}
			// Two separate updates, so the last name is checked before the first name is saved.
			if (sLast != null && sLast.Length > 50)
			{
				throw (new Exception("LastName exceeds maximum length of 50 characters."));
			}
			SetField("FirstName", sFirst, 30);
			SetField("LastName", sLast, 50);
		}
	}
}
