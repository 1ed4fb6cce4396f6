/*
 * Exercises QSCustomer against the data from TestStore.NewQS(), and each test opens its own
 * session. Values are set through the customer and its address objects. They are then checked both
 * through the same properties and by reading the Customer or ShipTo row with SQL through the
 * session, so both the stored row and the read-back are covered.
 */
using System;
using System.Globalization;
using QSRulesInterface;
using QuateTraRMS;
using Xunit;

namespace GlobalCustomerEdit.Tests
{
    public class CustomerTests
    {
        static Row CustomerRow(QSCustomer c)
        {
            // The customer ID is fixed in the query; every test that calls this loads customer 1.
            return ((Session)c.thisQS.Session).ReadRow("SELECT * FROM Customer WHERE ID = 1");
        }

        static Row ShipToRow(QSCustomer c, int iID)
        {
            return ((Session)c.thisQS.Session).ReadRow("SELECT * FROM ShipTo WHERE ID = @ID", "@ID", iID);
        }

        [Fact]
        public void FoundByAccountNumberAndById()
        {
            QSSession qs = TestStore.NewQS();
            // The apostrophe checks that the lookup copes with a quote inside the account number.
            QSCustomer byAccount = new QSCustomer(qs, "O'NEIL-1");
            Assert.Equal(1, byAccount.CustomerID);
            Assert.Equal("Ann Lee", byAccount.Name);
            Assert.True(byAccount.GlobalCustomer);
            Assert.Equal(2, byAccount.AccountTypeID);
            // Loading a customer also makes it the customer of the session's transaction.
            Assert.Equal(1, qs.Transaction.Customer.CustomerID);

            QSCustomer byID = new QSCustomer(qs, 1);
            Assert.Equal("O'NEIL-1", byID.AccountNumber);
            Assert.Equal("Acme", byID.HomeAddress.Company);
            // ShipToAddress reads from the ShipTo table, and later tests show that customer 1's
            // ship-to is row 11.
            Assert.Equal("Shelbyville", byID.ShipToAddress.City);
        }

        [Fact]
        public void UnknownAccountOrNegativeIdThrows()
        {
            QSSession qs = TestStore.NewQS();
            Assert.Equal("Customer account number not found", Assert.Throws<Exception>(() => new QSCustomer(qs, "NOBODY")).Message);
            Assert.Equal("Invalid customer ID", Assert.Throws<Exception>(() => new QSCustomer(qs, -1)).Message);
        }

        [Fact]
        public void NoCustomerGivesEmptyValuesAndRefusesSetters()
        {
            QSCustomer c = new QSCustomer(TestStore.NewQS(), 0);
            Assert.Equal(0, c.CustomerID);
            Assert.Equal("", c.FirstName);
            Assert.Equal(0.0, c.CustomNumber1);
            // An empty customer's date fields read as 1899-12-30, which is OLE Automation date
            // zero.
            Assert.Equal(new DateTime(1899, 12, 30), c.CustomDate1);
            Assert.False(c.GlobalCustomer);
            Assert.Null(c.HomeAddress);
            // With no customer loaded, setters throw this message instead of writing.
            Assert.Equal("No customer loaded. Cannot set variable", Assert.Throws<Exception>(() => c.LastName = "X").Message);
        }

        [Fact]
        public void TextFieldReachesRowAndReadsBack()
        {
            QSCustomer c = new QSCustomer(TestStore.NewQS(), 1);
            c.FirstName = "Annie O'Hara";
            Assert.Equal("Annie O'Hara", CustomerRow(c).S("FirstName"));
            Assert.Equal("Annie O'Hara", c.FirstName);
        }

        [Fact]
        public void OverlongValueThrowsAndWritesNothing()
        {
            QSCustomer c = new QSCustomer(TestStore.NewQS(), 1);
            c.CustomText1 = "kept";
            Exception e = Assert.Throws<Exception>(() => c.CustomText1 = new string('x', 31));
            Assert.Equal("CustomText1 exceeds maximum length of 30 characters.", e.Message);
            // The rejected 31-character value never reached the row, so the length check runs
            // before the write.
            Assert.Equal("kept", CustomerRow(c).S("CustomText1"));
        }

        [Fact]
        public void CustomNumberAndDateReadBack()
        {
            QSCustomer c = new QSCustomer(TestStore.NewQS(), 1);
            c.CustomNumber3 = 4.75;
            c.CustomDate2 = new DateTime(2024, 3, 5, 14, 7, 9);
            Assert.Equal(4.75, c.CustomNumber3);
            // CustomNumber2 is not set in this test; 2.5 is the value the test store starts with.
            Assert.Equal(2.5, c.CustomNumber2);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), c.CustomDate2);

            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // de-DE writes 1.25 with a decimal comma and th-TH uses the Thai Buddhist
                // calendar, so reading the values back under the original culture passes only if
                // they are stored independently of culture.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                c.CustomNumber1 = 1.25;
                CultureInfo.CurrentCulture = new CultureInfo("th-TH");
                c.CustomDate1 = new DateTime(2024, 3, 5);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(1.25, c.CustomNumber1);
            Assert.Equal(new DateTime(2024, 3, 5), c.CustomDate1);
        }

        [Fact]
        public void HomeFieldGoesToCustomerAndShipToFieldToShipTo()
        {
            QSCustomer c = new QSCustomer(TestStore.NewQS(), 1);
            QSAddress home = c.HomeAddress;
            home.City = "Capital City";
            QSAddress shipTo = c.ShipToAddress;
            shipTo.City = "Ogdenville";
            shipTo.Title = "Dr";

            Assert.Equal("Capital City", CustomerRow(c).S("City"));
            Assert.Equal("Ogdenville", ShipToRow(c, 11).S("City"));
            // Only ship-to row 11 changes; row 12 keeps Springfield.
            Assert.Equal("Springfield", ShipToRow(c, 12).S("City"));
            // A Title set through the ship-to address ends up in the Customer row, not in ShipTo.
            Assert.Equal("Dr", CustomerRow(c).S("Title"));
            Assert.Equal("Ogdenville", shipTo.City);
            Assert.Equal("Capital City", home.City);
        }

        [Fact]
        public void SetNameTakesOneNameForShipToAndFirstAndLastForHome()
        {
            QSCustomer c = new QSCustomer(TestStore.NewQS(), 1);
            // The ship-to address takes one name and the home address a first and last name; the
            // other overload throws for each of them.
            c.ShipToAddress.SetName("Loading Dock");
            c.HomeAddress.SetName("Jo", "Park");
            Assert.Throws<Exception>(() => c.ShipToAddress.SetName("Jo", "Park"));
            Assert.Throws<Exception>(() => c.HomeAddress.SetName("Jo Park"));

            // The rejected calls leave the names that the accepted calls wrote.
            Assert.Equal("Loading Dock", ShipToRow(c, 11).S("Name"));
            Assert.Equal("Jo", CustomerRow(c).S("FirstName"));
            Assert.Equal("Park", CustomerRow(c).S("LastName"));
        }
    }
}
