using QuateTraRMS;

namespace QSRulesInterface
{
	/// <summary>
	/// Accesses tax change reason code informaton
	/// </summary>
	public class QSTaxChangeReasonCode
	{
		private object _oTCRC;
		private QSSession thisQS;
		/// <summary>
		/// A QuateTra ReasonCode object
		/// </summary>
		public object oTCRC
		{
			get
			{
				return _oTCRC;
			}
		}
		/// <summary>
		/// Retrieves a <see cref="QSTaxChangeReasonCode"/> from a reason code object
		/// </summary>
		/// <param name="o"></param>
		public QSTaxChangeReasonCode(object o)
		{
			// Built with an empty settings table name, since only the reason code's session is
			// available.
			thisQS = new QSSession(QSSession.Get(o, "Session"), "");
			_oTCRC = o;
		}
		/// <summary>
		/// Retrieves a <see cref="QSTaxChangeReasonCode"/> from a reason code string
		/// </summary>
		/// <param name="qs"></param>
		/// <param name="sReasonCode"></param>
		public QSTaxChangeReasonCode(QSSession qs, string sReasonCode)
		{
			thisQS = qs;
			object reasonCodes = QSSession.Get(thisQS.Session, "ReasonCodes");
			int iCount = (int)QSSession.Get(reasonCodes, "Count");
			// Element is 1-based, hence i + 1. The match is case-sensitive, and if nothing
			// matches, _oTCRC stays null and Code and Description will fail.
			for (int i = 0; i < iCount; i++)
			{
				object oItem = QSSession.Get(reasonCodes, "Element", i + 1);
				if ((string)QSSession.Get(oItem, "Code") == sReasonCode)
				{
					_oTCRC = oItem;
					break;
				}
			}
		}
		/// <summary>
		/// Gets the reason code
		/// </summary>
		public string Code
		{
			get
			{
				return (string)QSSession.Get(_oTCRC, "Code");
			}
		}
		/// <summary>
		/// Gets the reason code description
		/// </summary>
		public string Description
		{
			get
			{
				return (string)QSSession.Get(_oTCRC, "Description");
			}
		}
	}


}
