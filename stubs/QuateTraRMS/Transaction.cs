// Stand-in for the POS host's transaction, its entries, items, item taxes and tenders. The
// transaction is kept in memory; items, taxes and tenders are read from the store database.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QuateTraRMS
{
    public class Transaction
    {
        private decimal dPayout;
        private Tenders tenders;

        public Transaction(Session session)
        {
            Session = session;
            Customer = new Customer(session, null);
            Entries = new Entries(this);
            ItemTaxes = new ItemTaxes(session);
            TransactionType = 1;
            Comment = "";
            ReferenceNumber = "";
        }

        public Session Session { get; private set; }
        public Customer Customer { get; private set; }
        public Entries Entries { get; private set; }
        public Tenders Tenders { get { return tenders ?? (tenders = new Tenders(Session)); } }
        public ItemTaxes ItemTaxes { get; private set; }
        public int TransactionType { get; private set; }
        public string Comment { get; set; }
        public string ReferenceNumber { get; set; }
        public bool ReturnMode { get; private set; }
        public int RecallType { get; set; }
        public int RecallID { get; set; }
        public int OrderID { get { return RecallType == 2 ? RecallID : 0; } }

        /// <summary>
        /// Null until the transaction is saved and numbered, which this stand-in never does.
        /// </summary>
        public object TransactionNumber { get { return null; } }
        public object TransactionTime { get { return null; } }

        public decimal Subtotal { get { return Sum(e => e.Extended(e.Quantity)); } }
        public decimal SubTotalPurchased { get { return Sum(e => e.Extended(e.QuantityPurchased)); } }
        public decimal SalesTax { get { return Sum(e => e.TaxOn(e.Quantity)); } }
        public decimal Total { get { return Subtotal + SalesTax - dPayout; } }
        public decimal TotalPurchased { get { return Sum(e => e.Extended(e.QuantityPurchased) + e.TaxOn(e.QuantityPurchased)) - dPayout; } }
        public decimal TotalDue { get { return Total - Tenders.Tendered; } }

        public void SetCustomer(int iCustomerID)
        {
            Customer = new Customer(Session, Session.ReadRow("SELECT * FROM Customer WHERE ID = @ID", "@ID", iCustomerID));
        }

        public void ClearCustomer()
        {
            Customer = new Customer(Session, null);
        }

        public void SetTransactionType(int iType)
        {
            TransactionType = iType;
        }

        /// <summary>
        /// Makes this a payout of the amount; returns 1 when it is taken, 0 for an amount that is
        /// not above zero.
        /// </summary>
        public int SetPayout(decimal dAmount, string sComment, string sRecipient)
        {
            if (dAmount <= 0)
                return 0;
            dPayout = dAmount;
            Comment = sComment;
            return 1;
        }

        private decimal Sum(Func<Entry, decimal> value)
        {
            decimal dSum = 0;
            for (int i = 1; i <= Entries.Count; i++)
                dSum += value(Entries[i]);
            return dSum;
        }
    }

    public class Entries
    {
        private readonly Transaction transaction;
        private readonly List<Entry> entries = new List<Entry>();

        public Entries(Transaction owner) { transaction = owner; }

        public int Count { get { return entries.Count; } }

        [IndexerName("Element")]
        public Entry this[int iIndex] { get { return entries[iIndex - 1]; } }

        /// <summary>
        /// Adds the item with the ID, or else with the lookup code; a price of 0 takes the item's
        /// price. An item that names a tag-along item brings it in as a second entry, tagged behind
        /// the first. Returns the first entry. The fifth and the last three arguments are taken and
        /// not used.
        /// </summary>
        public Entry Add(int iItemID, string sLookupCode, object quantityPurchased, object quantityOnOrder, bool bFlag1, object price, string sText1, string sText2, bool bFlag2)
        {
            Row itemRow = iItemID != 0
                ? transaction.Session.ReadRow("SELECT * FROM Item WHERE ID = @ID", "@ID", iItemID)
                : transaction.Session.ReadRow("SELECT * FROM Item WHERE ItemLookupCode = @C", "@C", sLookupCode);
            if (itemRow == null)
                throw new ArgumentException("Item not found");
            double dPurchased = Convert.ToDouble(quantityPurchased);
            double dOnOrder = Convert.ToDouble(quantityOnOrder);
            Item item = new Item(transaction.Session, itemRow);
            decimal dPrice = Convert.ToDecimal(price);
            Entry entry = new Entry(transaction.Session, item, dPrice != 0 ? dPrice : item.Price, dPurchased, dOnOrder, null);
            entries.Add(entry);
            if (itemRow.I("TagAlongItem") != 0)
            {
                Item tagAlong = new Item(transaction.Session, transaction.Session.ReadRow("SELECT * FROM Item WHERE ID = @ID", "@ID", itemRow.I("TagAlongItem")));
                entries.Add(new Entry(transaction.Session, tagAlong, tagAlong.Price, dPurchased, dOnOrder, entry));
            }
            return entry;
        }
    }

    public class Entry
    {
        private static int iLastPostID;
        private ItemTax itemTax;

        public Entry(Session session, Item entryItem, decimal dPrice, double dPurchased, double dOnOrder, Entry tagBehind)
        {
            Session = session;
            Item = entryItem;
            Price = dPrice;
            QuantityPurchased = dPurchased;
            QuantityOnOrder = dOnOrder;
            TagBehindEntry = tagBehind;
            Description = entryItem.Description;
            Comment = "";
            itemTax = entryItem.Taxes;
            PostID = ++iLastPostID;
        }

        public Session Session { get; private set; }
        public Item Item { get; private set; }
        public Entry TagBehindEntry { get; private set; }
        public int PostID { get; private set; }
        public decimal Price { get; private set; }
        public double QuantityPurchased { get; private set; }
        public double QuantityOnOrder { get; private set; }
        public double Quantity { get { return QuantityPurchased + QuantityOnOrder; } }
        public double QuantityRTD { get { return 0.0; } }
        public string Comment { get; set; }
        public string Description { get; set; }
        public ReasonCode TaxChangeReasonCode { get; set; }
        public ReasonCode DiscountReasonCode { get; set; }
        public decimal Tax { get { return TaxOn(Quantity); } }

        /// <summary>
        /// Sets the price; the two flags are taken and not used.
        /// </summary>
        public void SetPrice(decimal dPrice, bool bFlag1, bool bFlag2) { Price = dPrice; }
        public void SetQuantityPurchased(double dQuantity) { QuantityPurchased = dQuantity; }
        public void SetQuantityOnOrder(double dQuantity) { QuantityOnOrder = dQuantity; }
        public void SetItemTax(ItemTax tax) { itemTax = tax; }

        public decimal Extended(double dQuantity) { return Math.Round(Price * (decimal)dQuantity, 2); }
        public decimal TaxOn(double dQuantity) { return itemTax == null ? 0m : Math.Round(Extended(dQuantity) * (decimal)itemTax.Percentage / 100m, 2); }
    }

    public class Item
    {
        private readonly Session session;
        private readonly Row row;

        public Item(Session itemSession, Row itemRow) { session = itemSession; row = itemRow; }

        public int ID { get { return row.I("ID"); } }
        public string ItemLookupCode { get { return row.S("ItemLookupCode"); } }
        public string Description { get { return row.S("Description"); } }
        public string ExtendedDescription { get { return row.S("ExtendedDescription"); } }
        public string SubDescription1 { get { return row.S("SubDescription1"); } }
        public string SubDescription2 { get { return row.S("SubDescription2"); } }
        public string SubDescription3 { get { return row.S("SubDescription3"); } }
        public decimal Price { get { return row.M("Price"); } }
        public decimal MSRP { get { return row.M("MSRP"); } }
        public int TaxId { get { return row.I("TaxID"); } }
        public ItemTax Taxes { get { return new ItemTaxes(session).Find(TaxId); } }
        public bool FoodStampable { get { return row.B("FoodStampable"); } }
        public bool NotDiscountable { get { return row.B("NotDiscountable"); } }
        public double Weight { get { return row.F("Weight"); } }
        public int ItemType { get { return row.I("ItemType"); } }
        public string BinLocation { get { return row.S("BinLocation"); } }
        public string UnitOfMeasure { get { return row.S("UnitOfMeasure"); } }
    }

    public class ItemTaxes
    {
        private readonly Session session;

        public ItemTaxes(Session taxSession) { session = taxSession; }

        /// <summary>
        /// The item tax with the ID, or null.
        /// </summary>
        public ItemTax Find(int iID)
        {
            Row row = session.ReadRow("SELECT * FROM ItemTax WHERE ID = @ID", "@ID", iID);
            return row == null ? null : new ItemTax(row);
        }
    }

    public class ItemTax
    {
        private readonly Row row;

        public ItemTax(Row taxRow) { row = taxRow; }

        public int ID { get { return row.I("ID"); } }
        public string Code { get { return row.S("Code"); } }
        public string Description { get { return row.S("Description"); } }
        public double Percentage { get { return row.F("Percentage"); } }
    }

    /// <summary>
    /// The tenders of a transaction: one for each row of the store's Tender table, and any added.
    /// </summary>
    public class Tenders
    {
        private readonly List<Tender> tenders = new List<Tender>();

        public Tenders(Session session)
        {
            foreach (Row row in session.ReadRows("SELECT * FROM Tender ORDER BY ID"))
                tenders.Add(new Tender(new TenderDescriptor(row)));
        }

        public int Count { get { return tenders.Count; } }

        [IndexerName("Element")]
        public Tender this[int iIndex] { get { return tenders[iIndex - 1]; } }

        public decimal Tendered
        {
            get
            {
                decimal dSum = 0;
                foreach (Tender tender in tenders)
                    dSum += tender.AmountIn - tender.AmountOut;
                return dSum;
            }
        }

        public Tender Add(TenderDescriptor descriptor)
        {
            Tender tender = new Tender(descriptor);
            tenders.Add(tender);
            return tender;
        }
    }

    public class TenderDescriptor
    {
        private readonly Row row;

        public TenderDescriptor(Row tenderRow) { row = tenderRow; }

        public int TenderType { get { return row.I("TenderType"); } }
        public string Description { get { return row.S("Description"); } }
    }

    public class Tender
    {
        public Tender(TenderDescriptor descriptor)
        {
            Descriptor = descriptor;
            AccountNumber = "";
            AccountExpiration = "";
            AccountHolder = "";
        }

        public TenderDescriptor Descriptor { get; private set; }
        public bool Entered { get { return AmountIn != 0m || AmountOut != 0m; } }
        public decimal AmountIn { get; set; }
        public decimal AmountOut { get; set; }
        public string AccountNumber { get; set; }
        public string AccountExpiration { get; set; }
        public string AccountHolder { get; set; }
    }
}
