using QSRulesInterface;
using QuateTraConstants;
using QuateTraRMS;
using Xunit;

namespace GlobalCustomerEdit.Tests
{
    public class RegisterTests
    {
        [Fact]
        public void PrinterOptionsGiveThePrintMode()
        {
            QSSession qs = TestStore.NewQS();
            QSRegister register = qs.Register;
            Assert.Equal(ReceiptPrintMode.AutoPrint, register.Printer1Mode);
            Assert.Equal(ReceiptPrintMode.AskCashier, register.Printer2Mode);
            ((Session)qs.Session).Database.Execute("UPDATE Register SET Printer1Options = 5, Printer2Options = 3");
            Assert.Equal(ReceiptPrintMode.DoNotPrint, register.Printer1Mode);
            Assert.Equal(ReceiptPrintMode.AskCashier, register.Printer2Mode);
        }

        [Fact]
        public void RegisterAndBatchNumbers()
        {
            QSRegister register = TestStore.NewQS().Register;
            Assert.Equal(3, register.Number);
            Assert.Equal(1, register.RegisterID);
            Assert.Equal(42, register.Batch.BatchNumber);
        }

        [Fact]
        public void CashierPrivilegesAndSecurityLevel()
        {
            QSSession qs = TestStore.NewQS();
            Assert.True(qs.LogIn("100", "pw"));
            QSCashier pat = qs.Cashier;
            Assert.Equal("Pat", pat.Name);
            Assert.Equal("100", pat.Number);
            Assert.True(pat.IsAdmin);
            Assert.Equal(5, pat.SecurityLevel);
            qs.LogOut();
            Assert.True(qs.LogIn("200", "pw2"));
            Assert.False(qs.Cashier.IsAdmin);
            Assert.Equal(2, qs.Cashier.CashierID);
        }

        [Fact]
        public void LogInRefusesAWrongPassword()
        {
            QSSession qs = TestStore.NewQS();
            Assert.False(qs.LogIn("100", "wrong"));
            Assert.False(qs.LogIn("999", "pw"));
        }

        [Fact]
        public void ConfigurationStoreFieldsAndVat()
        {
            QSSession qs = TestStore.NewQS();
            Assert.Equal("Main Street", qs.Configuration.storeName);
            Assert.Equal("Springfield", qs.Configuration.storeCity);
            Assert.Equal(7, qs.Configuration.storeID);
            Assert.True(qs.Configuration.TaxSystemIsVAT);
            ((Session)qs.Session).Database.Execute("UPDATE Configuration SET TaxSystem = 1");
            Assert.False(qs.Configuration.TaxSystemIsVAT);
        }

        [Fact]
        public void VariableReadsBackAndRecallSetsTheTransaction()
        {
            QSSession qs = TestStore.NewQS();
            qs.SetVariable(3, "kept");
            Assert.Equal("kept", qs.GetVariable(3));
            Assert.Null(qs.GetVariable(4));
            qs.RecallTransaction(RecallTypeEnum.Order, 55);
            Assert.Equal(RecallTypeEnum.Order, qs.Transaction.RecallType);
            Assert.Equal(55, qs.Transaction.RecallID);
            Assert.Equal(55, qs.Transaction.OrderID);
        }
    }
}
