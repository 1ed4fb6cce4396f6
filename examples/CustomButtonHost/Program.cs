// Does the POS host's part for the custom button, and no more: opens the store database, puts the
// customer with the given account number on the transaction, creates the button and calls Process
// with the session, then prints what Process returned.
using System;
using GlobalCustomerEditAddin;
using QuateTraRMS;

namespace CustomButtonHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CustomButtonHost.exe STORE_DATABASE [ACCOUNT_NUMBER]");
                return 2;
            }
            Session session = new Session(args[0]);
            if (args.Length > 1)
            {
                Row customer = session.ReadRow("SELECT ID FROM Customer WHERE AccountNumber = @A", "@A", args[1]);
                if (customer == null)
                {
                    Console.Error.WriteLine("No customer has the account number " + args[1]);
                    return 1;
                }
                session.Transaction.SetCustomer(customer.I("ID"));
            }
            Console.WriteLine(new CustomButton().Process(session));
            return 0;
        }
    }
}
