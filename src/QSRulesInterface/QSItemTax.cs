using ADODB;
using QuateTraRMS;
using System.Collections.Generic;

namespace QSRulesInterface
{
	/// <summary>
	/// This class handles interactions with a set of item taxes
	/// </summary>
	public class QSItemTaxes
	{
		/// <summary>
		/// The transaction's ItemTaxes collection, used by GetEntry to look up a tax by ID.
		/// </summary>
		private object itemTaxes;
		private QSTransaction thisTrans;
		private QSSession thisQS;
		/// <summary>
		/// Gets a <see cref="QSItemTaxes"/> object from an existing <see cref="QSTransaction"/>
		/// </summary>
		/// <param name="qst"></param>
		public QSItemTaxes(QSTransaction qst)
		{
			thisTrans = qst;
			thisQS = thisTrans.thisQS;
			itemTaxes = QSSession.Get(qst.transaction, "ItemTaxes");
		}
		/// <summary>
		/// Retrieves all the item tax descriptions from the database
		/// </summary>
		public Dictionary<int, string> ItemTaxDescriptions
		{
			get
			{
				// Reads the table directly, not through the transaction. Each call runs a new
				// query and returns a new dictionary.
				Recordset rtax = QSSession.ExecSQLRead(thisQS.Session, "SELECT ID, [Description] FROM ItemTax");
				Dictionary<int, string> dictTaxInfo = new Dictionary<int, string>();
				while (!rtax.EOF)
				{

					// Casts assume a non-null Description; the ID is the key and is unique per
					// row.
					dictTaxInfo.Add((int)rtax.Fields[0].Value, (string)rtax.Fields[1].Value);
					rtax.MoveNext();
				}
				rtax.Close();
				return dictTaxInfo;
			}
		}
		/// <summary>
		/// Retrieves all the item tax codes from the database
		/// </summary>
		public Dictionary<int, string> ItemTaxCodes
		{
			get
			{
				Recordset rtax = QSSession.ExecSQLRead(thisQS.Session, "SELECT ID, Code FROM ItemTax");
				Dictionary<int, string> dictTaxInfo = new Dictionary<int, string>();
				while (!rtax.EOF)
				{

					dictTaxInfo.Add((int)rtax.Fields[0].Value, (string)rtax.Fields[1].Value);
					rtax.MoveNext();
				}
				rtax.Close();
				return dictTaxInfo;
			}
		}

		/// <summary>
		/// Retrieves a <see cref="QSItemTax"/> object which corresponds to the given ID.
		/// </summary>
		/// <param name="iItemTaxID"></param>
		/// <returns></returns>
		public QSItemTax GetEntry(int iItemTaxID)
		{
			// The lookup is done through the collection's Find method.
			return new QSItemTax(itemTaxes, iItemTaxID);
		}
	}

	/// <summary>
	/// This class handles interactions with a single item tax
	/// </summary>
	public class QSItemTax
	{
		private object _itemTax;
		/// <summary>
		/// A QuateTra ItemTax Object
		/// </summary>
		public object ItemTax
		{
			get
			{
				return _itemTax;
			}
		}

		/// <summary>
		/// GetS a <see cref="QSItemTax"/> from an existing ItemTax object.
		/// </summary>
		/// <param name="Tax"></param>
		public QSItemTax(object Tax)
		{
			_itemTax = Tax;
		}
		/// <summary>
		/// Gets a <see cref="QSItemTax"/> from an ItemTax ID.
		/// </summary>
		/// <param name="itemTaxes"></param>
		/// <param name="iID"></param>
		public QSItemTax(object itemTaxes, int iID)
		{
			_itemTax = QSSession.Exec(itemTaxes, "Find", iID);
		}
	}
}
