using System.Collections.Generic;
using QSRulesInterface;
using QuateTraConstants;
using QuateTraRMS;
using Xunit;

namespace GlobalCustomerEdit.Tests
{
    public class TransactionTests
    {
        [Fact]
        public void TypeCommentAndReferenceReadBack()
        {
            QSTransaction t = TestStore.NewQS().Transaction;
            t.TransactionType = TransactionTypeEnum.Quote;
            t.Comment = "Call first";
            t.ReferenceNumber = "PO-9";
            QSTransaction again = t.thisQS.Transaction;
            Assert.Equal(TransactionTypeEnum.Quote, again.TransactionType);
            Assert.Equal("Call first", again.Comment);
            Assert.Equal("PO-9", again.ReferenceNumber);
            Assert.Equal(0, again.TransactionNumber);
        }

        [Fact]
        public void PayoutIsTaken()
        {
            QSTransaction t = TestStore.NewQS().Transaction;
            Assert.Equal(1, t.SetPayout(15m, "Window cleaner", "Bob"));
            Assert.Equal(-15m, t.Total);
        }

        [Fact]
        public void TotalsAfterTwoEntriesAndATender()
        {
            QSTransaction t = TestStore.NewQS().Transaction;
            t.Entries.AddEntry("WIDGET", 2.0);
            t.Entries.AddEntry(3, 1.0);
            t.Tenders.GetTenderbyCode("CASH").AmountIn = 5m;
            Assert.Equal(20.5m, t.SubTotal);
            Assert.Equal(20.5m, t.SubTotalPurchased);
            Assert.Equal(2m, t.SalesTax);
            Assert.Equal(22.5m, t.Total);
            Assert.Equal(22.5m, t.TotalPurchased);
            Assert.Equal(17.5m, t.TotalDue);
            Assert.Equal(2, t.thisQS.Transaction.TransEntries.Count);
        }

        [Fact]
        public void AddEntryByIdWithPriceKeepsIt_ByLookupCodeTakesItemPrice()
        {
            QSTransactionEntries entries = TestStore.NewQS().Transaction.Entries;
            Assert.Equal(7.25m, entries.AddEntry(1, 7.25m, 2.0).Price);
            QSTransactionEntry byCode = entries.AddEntry("WIDGET");
            Assert.Equal(10m, byCode.Price);
            Assert.Equal(1.0, byCode.QuantityPurchased);
            Assert.Equal(2, entries.Count);
        }

        [Fact]
        public void OrderTypesPutQuantityOnOrder_SalesOnPurchased()
        {
            QSTransaction t = TestStore.NewQS().Transaction;
            QSTransactionEntry sale = t.Entries.AddEntry("WIDGET", 10m, 2.0);
            t.TransactionType = TransactionTypeEnum.Layaway;
            QSTransactionEntry layaway = t.Entries.AddEntry(1, 3.0);
            Assert.Equal(2.0, sale.QuantityPurchased);
            Assert.Equal(0.0, sale.QuantityOnOrder);
            Assert.Equal(0.0, layaway.QuantityPurchased);
            Assert.Equal(3.0, layaway.QuantityOnOrder);

            layaway.Quantity = 4.0;
            Assert.Equal(4.0, layaway.QuantityOnOrder);
            Assert.Equal(4.0, layaway.Quantity);
            t.TransactionType = TransactionTypeEnum.Sales;
            sale.Quantity = 5.0;
            Assert.Equal(5.0, sale.QuantityPurchased);
            Assert.Equal(0.0, sale.QuantityOnOrder);
        }

        [Fact]
        public void TagAlongComesBackWithItsItemOldestFirst()
        {
            QSTransaction t = TestStore.NewQS().Transaction;
            t.Entries.AddEntry("WIDGET");
            t.Entries.AddEntry(2);
            List<QSTransactionEntry> recent = t.RecentlyAddedEntries;
            Assert.Equal(new[] { "Gadget", "Deposit" }, recent.ConvertAll(e => e.Description));
            Assert.Equal("Gadget", t.JustAddedEntry.Description);
            Assert.Equal("Gadget", recent[1].TagBehindEntry.Description);
            Assert.Null(recent[0].TagBehindEntry);
        }

        [Fact]
        public void ItemFieldsReadBack()
        {
            QSItem item = TestStore.NewQS().Transaction.Entries.AddEntry("WIDGET").Item;
            Assert.Equal(1, item.ItemID);
            Assert.Equal("WIDGET", item.ItemLookupCode);
            Assert.Equal("Blue", item.SubDescription1);
            Assert.Equal(12m, item.MSRP);
            Assert.Equal(1, item.TaxID);
            Assert.Equal(1.5, item.Weight);
            Assert.Equal(ItemTypeEnum.NonInventory, item.ItemType);
            Assert.Equal("EA", item.UnitOfMeasure);
            Assert.False(item.FoodStampable);
            Assert.Equal(1, ((ItemTax)item.Taxes.ItemTax).ID);
        }

        [Fact]
        public void ItemTaxesFromTheTableAndSetOnAnEntry()
        {
            QSTransaction t = TestStore.NewQS().Transaction;
            QSItemTaxes taxes = t.ItemTaxes;
            Assert.Equal(new Dictionary<int, string> { { 1, "State tax" }, { 2, "Exempt" } }, taxes.ItemTaxDescriptions);
            Assert.Equal(new Dictionary<int, string> { { 1, "ST" }, { 2, "EX" } }, taxes.ItemTaxCodes);
            QSTransactionEntry entry = t.Entries.AddEntry("WIDGET");
            Assert.Equal(1m, entry.Tax);
            entry.SetItemTax(taxes.GetEntry(2));
            Assert.Equal(0m, entry.Tax);
            entry.Taxes = taxes.GetEntry(1);
            Assert.Equal(1m, entry.Tax);
        }

        [Fact]
        public void ReasonCodesGoOnTheEntry()
        {
            QSSession qs = TestStore.NewQS();
            QSTransactionEntry entry = qs.Transaction.Entries.AddEntry("WIDGET");
            entry.SetTaxChangeReasonCode("TX1");
            entry.SetDiscountReasonCode("DS1");
            Entry host = (Entry)entry.transactionEntry;
            Assert.Equal("TX1", host.TaxChangeReasonCode.Code);
            Assert.Equal("DS1", host.DiscountReasonCode.Code);
            QSTransactionEntry other = qs.Transaction.Entries.AddEntry("WIDGET");
            other.SetTaxChangeReasonCode(new QSTaxChangeReasonCode(qs, "TX1"));
            Assert.Equal("TX1", ((Entry)other.transactionEntry).TaxChangeReasonCode.Code);
            Assert.Equal("Damaged", new QSDiscountReasonCode(qs, "DS1").Description);
            Assert.Null(new QSTaxChangeReasonCode(qs, "NOPE").oTCRC);
        }

        [Fact]
        public void TendersByCodeAndDescription()
        {
            QSTenders tenders = TestStore.NewQS().Transaction.Tenders;
            QSTender cash = tenders.GetTenderbyCode("cash");
            Assert.Equal("Cash", cash.Description);
            Assert.Equal(TenderTypeEnum.Cash, cash.TenderType);
            QSTender check = tenders.GetTenderbyDescription("CHECK");
            Assert.Equal("CHK", check.Code);
            Assert.Equal(2, check.TenderID);
            Assert.Null(tenders.GetTenderbyCode("NOPE"));

            cash.AmountIn = 12.5m;
            Assert.Equal(12.5m, tenders.GetEntry(1).AmountIn);
            Assert.True(cash.Used);
            Assert.False(check.Used);
        }

        [Fact]
        public void AddNewTenderAddsOneMoreOfThatCode()
        {
            QSTenders tenders = TestStore.NewQS().Transaction.Tenders;
            QSTender added = tenders.AddNewTender("chk");
            Assert.Equal("Check", added.Description);
            Assert.Equal(3, tenders.Count);
            Assert.Null(tenders.AddNewTender("NOPE"));
            Assert.Equal(3, tenders.Count);
        }
    }
}
