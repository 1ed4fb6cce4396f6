namespace GlobalCustomerEditAddin
{
    /// <summary>
    /// One ship-to address of a customer, as read from and written to the ShipTo table.
    /// </summary>
    public struct ShipToAddress
    {
        public string sName;
        public string sCompany;
        public string sAddress1;
        public string sAddress2;
        public string sCity;
        public string sState;
        public string sCountry;
        public string sPostal;
        public string sPhoneNumber;
        public string sFaxNumber;
        public string sEmailAddress;
    }
}
