namespace QSRulesInterface
{
	/// <summary>
	/// The kind of transaction; the order types put entry quantities on order instead of purchased
	/// </summary>
	public enum TransactionTypeEnum
	{
		Sales = 1,
		WorkOrder = 2,
		Layaway = 3,
		Quote = 4,
		BackOrder = 5
	}

	/// <summary>
	/// What a transaction was recalled from
	/// </summary>
	public enum RecallTypeEnum
	{
		None = 0,
		Transaction = 1,
		Order = 2
	}

	/// <summary>
	/// The kind of item on an entry
	/// </summary>
	public enum ItemTypeEnum
	{
		Standard = 0,
		NonInventory = 1
	}

	/// <summary>
	/// A cashier privilege, as a bit of the cashier's privileges
	/// </summary>
	public enum CashierPrivilegeEnum
	{
		AdministratorRights = 1
	}

	/// <summary>
	/// The OPOS printer station
	/// </summary>
	public enum PrinterStation
	{
		Receipt = 2
	}
}
