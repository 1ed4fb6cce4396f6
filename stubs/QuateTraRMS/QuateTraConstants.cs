// Stand-in for the POS host's constants assembly: the constants the project uses.
namespace QuateTraConstants
{
    public enum ReceiptPrintMode
    {
        DoNotPrint = 0,
        AutoPrint = 2,
        AskCashier = 3
    }

    public enum TenderTypeEnum
    {
        Cash = 1,
        Check = 2,
        CreditCard = 3,
        Account = 4
    }
}
