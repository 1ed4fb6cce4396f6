namespace QSRulesInterface.QSExtensions
{
	/// <summary>
	/// Custom information kept on a transaction entry
	/// </summary>
	public class TransactionEntryCustom
	{
	}

	/// <summary>
	/// Custom information kept on a tender
	/// </summary>
	public class TenderEntryCustom
	{
	}
}
