// Stand-in for the POS host's customer and address objects, read from the store database's
// Customer and ShipTo rows.
using System;

namespace QuateTraRMS
{
    public class Customer
    {
        private readonly Row row;

        /// <summary>
        /// A customer read from its Customer row; with no row, the empty customer whose ID is 0.
        /// </summary>
        public Customer(Session session, Row customerRow)
        {
            Session = session;
            row = customerRow;
            if (row == null)
                return;
            HomeAddress = new Address(session, Name, row.S("Title"), row);
            ShipToAddress = new Address(session, null, row.S("Title"), session.ReadRow("SELECT * FROM ShipTo WHERE ID = @ID", "@ID", ShipToID));
        }

        public Session Session { get; private set; }
        public int ID { get { return row == null ? 0 : row.I("ID"); } }
        public string AccountNumber { get { return Text("AccountNumber"); } }
        public int AccountTypeID { get { return row == null ? 0 : row.I("AccountTypeID"); } }
        public bool GlobalCustomer { get { return row != null && row.B("GlobalCustomer"); } }
        public int ShipToID { get { return row == null ? 0 : row.I("PrimaryShipToID"); } }
        public Address HomeAddress { get; private set; }
        public Address ShipToAddress { get; private set; }
        public string Name { get { return (FirstName + " " + LastName).Trim(); } }
        public string FirstName { get { return Text("FirstName"); } }
        public string LastName { get { return Text("LastName"); } }
        public string EmailAddress { get { return Text("EmailAddress"); } }
        public string CustomText1 { get { return Text("CustomText1"); } }
        public string CustomText2 { get { return Text("CustomText2"); } }
        public string CustomText3 { get { return Text("CustomText3"); } }
        public string CustomText4 { get { return Text("CustomText4"); } }
        public string CustomText5 { get { return Text("CustomText5"); } }
        public double CustomNumber1 { get { return Number("CustomNumber1"); } }
        public double CustomNumber2 { get { return Number("CustomNumber2"); } }
        public double CustomNumber3 { get { return Number("CustomNumber3"); } }
        public double CustomNumber4 { get { return Number("CustomNumber4"); } }
        public double CustomNumber5 { get { return Number("CustomNumber5"); } }
        public DateTime CustomDate1 { get { return Date("CustomDate1"); } }
        public DateTime CustomDate2 { get { return Date("CustomDate2"); } }
        public DateTime CustomDate3 { get { return Date("CustomDate3"); } }
        public DateTime CustomDate4 { get { return Date("CustomDate4"); } }
        public DateTime CustomDate5 { get { return Date("CustomDate5"); } }

        private string Text(string sColumn) { return row == null ? "" : row.S(sColumn); }
        private double Number(string sColumn) { return row == null ? 0.0 : row.F(sColumn); }
        private DateTime Date(string sColumn) { return row == null || row[sColumn] is DBNull ? new DateTime(1899, 12, 30) : (DateTime)row[sColumn]; }
    }

    /// <summary>
    /// A home address (from the Customer row) or a ship-to address (from a ShipTo row).
    /// </summary>
    public class Address
    {
        private readonly Row row;

        public Address(Session session, string sName, string sTitle, Row addressRow)
        {
            Session = session;
            row = addressRow ?? new Row();
            Name = sName ?? Text("Name");
            Title = sTitle;
        }

        public Session Session { get; private set; }
        public string Name { get; private set; }
        public string Title { get; private set; }
        public string Company { get { return Text("Company"); } }
        public string StreetAddress { get { return Text("Address"); } }
        public string StreetAddress2 { get { return Text("Address2"); } }
        public string City { get { return Text("City"); } }
        public string State { get { return Text("State"); } }
        public string Zip { get { return Text("Zip"); } }
        public string Country { get { return Text("Country"); } }
        public string PhoneNumber { get { return Text("PhoneNumber"); } }
        public string FaxNumber { get { return Text("FaxNumber"); } }
        public string EmailAddress { get { return Text("EmailAddress"); } }

        private string Text(string sColumn) { return row.ContainsKey(sColumn) ? row.S(sColumn) : ""; }
    }
}
