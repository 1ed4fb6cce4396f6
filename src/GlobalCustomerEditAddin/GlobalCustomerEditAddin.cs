/*
 * Decrypts a stored database password and lets a cashier edit a global customer and that
 * customer's ship-to addresses in a dialog, then writes the changes to the transaction's customer,
 * the store database and the headquarters database. The host calls CustomButton.Process with its
 * session object. Process reads connection settings from the registry and checks a license. It
 * then builds the headquarters connection string, and only after that asks headquarters which
 * account types may be edited. Addin.Decode turns the registry password into plain text, and
 * GetSetting reads single values from a settings table at headquarters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data;
using QSRulesInterface;
using ADODB;

namespace GlobalCustomerEditAddin
{
    /// <summary>
    /// Supplies the caption used by every message box in the add-in and the password decoding that
    /// Process uses.
    /// </summary>
    public class Addin
    {
        public static string Name = "Global Customer Edit Addin";

        /// <summary>
        /// Number of trailing bytes that Decode drops from the decrypted plaintext.
        /// </summary>
        public const int saltLength = 32;

        /// <summary>
        /// Base64-decodes the input, decrypts it with Triple DES, drops the last saltLength bytes
        /// and reads the rest as UTF-8. Invalid Base64 yields an empty string. A decryption failure
        /// is not caught here and reaches the caller; in Process that is the general catch.
        /// </summary>
        public static string Decode(string instr)
        {
            byte[] key;
            byte[] msg;
            try
            {
                msg = Convert.FromBase64String(instr);
            }
            catch
            {
                //No error dialogs allowed here - request execution permission would fail
                return "";
            }

            // A 16-byte key selects two-key Triple DES. ECB mode and PKCS7 padding must match how
            // the stored value was encrypted, or TransformFinalBlock throws on bad padding or
            // yields different text.
            key = new byte[] { 0x0B, 0xB0, 0x28, 0xED, 0x42, 0xAF, 0x10, 0x45, 0xF9, 0x29, 0xAD, 0x4D, 0x97, 0x2C, 0x20, 0xE4 };
            TripleDESCryptoServiceProvider tdesProvider = new TripleDESCryptoServiceProvider();
            tdesProvider.Key = key;
            tdesProvider.Mode = CipherMode.ECB;
            tdesProvider.Padding = PaddingMode.PKCS7;
            byte[] decryptedBytes = tdesProvider.CreateDecryptor().TransformFinalBlock(msg, 0, msg.Length);
            // Clear releases the provider's key material once the single decryption is done.
            tdesProvider.Clear();
            // The salt is the tail of the plaintext: for 40 decrypted bytes the first 8 are kept
            // and the last 32 dropped. Plaintext shorter than 32 bytes gives a negative array
            // length here, and the resulting exception goes to the caller.
            byte[] saltStripped = new byte[decryptedBytes.Length - saltLength];
            System.Buffer.BlockCopy(decryptedBytes, 0, saltStripped, 0, decryptedBytes.Length - saltLength);
            return System.Text.Encoding.UTF8.GetString(saltStripped);
        }
        
    }

    /// <summary>
    /// Exposed to COM with a ProgId so the host can create it by name and call Process;
    /// ClassInterfaceType.None exposes no generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("GlobalCustomerEditAddin.CustomButton")]
    public class CustomButton
    {
        public QSSession qs;
        /// <summary>
        /// Connection settings read from the registry by Process. They stay empty until Process has
        /// read them, and only UpdateConnectionString combines them.
        /// </summary>
        string HQConnectionString = "";
        string susername = "";
        string unencryptedpwd = "";
        string sserver = "";
        string sdb = "";
        string sdbTimeout = "";

        /// <summary>
        /// Builds a SQL Server login connection string from the five fields, so call it only after
        /// Process has filled them. Persist security info=False keeps the password out of the
        /// connection's ConnectionString once the connection is open.
        /// </summary>
        void UpdateConnectionString()
        {
            HQConnectionString = "integrated security=false;User ID=" + susername + ";server=" + sserver + ";Password=" + unencryptedpwd + ";persist security info=False;Database=" + sdb + ";Connect Timeout=" + sdbTimeout + ";";
        }

        /// <summary>
        /// Entry point from the host. It returns true when there is no customer, the add-in is
        /// unlicensed, the account type is refused, the dialog is cancelled or the edit completes.
        /// It returns false for missing registry settings or any exception. Only paths that reach
        /// the end of the method send the TAB keystroke; the early returns skip it.
        /// </summary>
        public bool Process(object session)
        {
            bool bSuccess = true;

            try
            {
                // Wraps the host's session object; every customer value below is read and written
                // through it.
                qs = new QSSession(session, "");

                // With customer ID 0 the add-in returns at once, without touching the registry or
                // any database.
                if (qs.Transaction.Customer.CustomerID == 0)
                {
                    return true;
                }

                // Settings live under HKLM\SOFTWARE\Microsoft\Retail Management System\Add
                // Ins\GlobalCustomerEditAddin, opened level by level so the message can differ by
                // which level is missing.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE");
                if (key == null)
                {
                    MessageBox.Show("There appears to be a serious problem in the registry. Cannot load registry settings.");
                    return false;
                }//end if
                key = key.OpenSubKey("Microsoft").OpenSubKey("Retail Management System");
                if (key == null)
                {
                    MessageBox.Show("There appears to be a problem in the registry. Cannot load registry settings.");
                    return false;
                }
                Microsoft.Win32.RegistryKey key2 = key.OpenSubKey("Add Ins");
                if (key2 == null)
                {
                    MessageBox.Show("HQ database connection not set up. Please run addin configuration", Addin.Name);
                    return false;
                }
                key2 = key2.OpenSubKey("GlobalCustomerEditAddin");
                if (key2 == null)
                {
                    MessageBox.Show("HQ database connection not set up. Please run addin configuration", Addin.Name);
                    return false;
                }

                // The four required values are each checked without returning early, so one
                // message covers any combination of missing entries. The stored password is
                // decoded before use.
                object value = key2.GetValue("RMS HQ DB Password");
                if (value != null)
                {
                    unencryptedpwd = Addin.Decode((string)value);
                }
                else
                {
                    bSuccess = false;                   
                }

                value = key2.GetValue("RMS HQ DB Username");
                if (value != null)
                {
                    susername = (string)value;
                }
                else
                {
                    bSuccess = false;                        
                }

                value = key2.GetValue("RMS HQ DB Server");
                if (value != null)
                {
                    sserver = (string)value;
                }
                else
                {
                    bSuccess = false;                      
                }

                value = key2.GetValue("RMS HQ DB Name");
                if (value != null)
                {
                    sdb = (string)value;
                }
                else
                {
                    bSuccess = false;
                }

                value = key2.GetValue("RMS HQ DB Timeout");
                // The timeout defaults to 30 seconds when the entry is absent; it is optional and
                // does not affect bSuccess.
                sdbTimeout = "30";
                if (value != null)
                {
                    sdbTimeout = (string)value;
                }


                if (!bSuccess)
                {
                    MessageBox.Show("HQ database connection not set up. Please run addin configuration", Addin.Name);
                    return false;
                }

                // A missing license entry is checked as an empty string. An unlicensed PC gets a
                // message but a true result, like the cancel path, rather than the false used for
                // setup errors.
                value = key2.GetValue("License Code");
                string sLicense = "";
                if (value != null)
                {
                    sLicense = (string)value;
                }

                if (!DRALEVOLicenseLib.License.VerifyLicense(sLicense, DRALEVOLicenseLib.License.GenerateLicenseID("GCEDT")))
                {
                    MessageBox.Show("Add-in is not licensed on this PC", Addin.Name);
                    return true;
                }

                // Must run after all registry values are read, because GetSetting below uses the
                // resulting string.
                UpdateConnectionString();

                // Editing is allowed only for global customers whose account type ID is 0 or
                // appears in the headquarters AccountTypes setting. The setting is split on commas
                // and spaces, so "1, 3,5" yields 1, 3 and 5, and type 3 matches. GetSetting runs
                // even for type 0. If it fails, it shows its own message and returns an empty
                // string, which leaves only type 0 allowed.
                if (qs.Transaction.Customer.GlobalCustomer && (GetSetting(HQConnectionString, "AccountTypes").Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Contains(qs.Transaction.Customer.AccountTypeID.ToString()) || qs.Transaction.Customer.AccountTypeID == 0))
                {
                    Dictionary<int, ShipToAddress> ShipTos = new Dictionary<int, ShipToAddress>();
                    // Loads the customer's ship-to rows from the store database through the
                    // session. ISNULL turns NULL columns into empty strings so the string casts
                    // below never meet DBNull, and the column order fixes the field indexes used
                    // next.
                    qs.SQLCommand = "SELECT ID, ISNULL(Name, ''), ISNULL(Company,''), ISNULL([Address], ''), ISNULL(Address2, ''), ISNULL(City, ''), ISNULL([State], ''), \r\n                        ISNULL(Country, ''), ISNULL(Zip, ''), ISNULL(PhoneNumber, ''), ISNULL(FaxNumber, ''), ISNULL(EmailAddress, '') FROM ShipTo WHERE CustomerID = " + qs.Transaction.Customer.CustomerID.ToString();
                    Recordset rs = qs.ExecSQLRead();
                    while (!rs.EOF)
                    {
                        // Each row starts from a fresh default value and is stored under its store
                        // ShipTo ID, which the update loop uses again.
                        ShipToAddress sTA = default(ShipToAddress);
                      
                        sTA.sName = (string)rs.Fields[1].Value;
                        sTA.sCompany = (string)rs.Fields[2].Value;
                        sTA.sAddress1 = (string)rs.Fields[3].Value;
                        sTA.sAddress2 = (string)rs.Fields[4].Value;
                        sTA.sCity = (string)rs.Fields[5].Value;
                        sTA.sState = (string)rs.Fields[6].Value;
                        sTA.sCountry = (string)rs.Fields[7].Value;
                        sTA.sPostal = (string)rs.Fields[8].Value;
                        sTA.sPhoneNumber = (string)rs.Fields[9].Value;
                        sTA.sFaxNumber = (string)rs.Fields[10].Value;
                        sTA.sEmailAddress = (string)rs.Fields[11].Value;
                        ShipTos.Add((int)rs.Fields[0].Value, sTA);
                        rs.MoveNext();
                    }
                    rs.Close();

                    // The dialog receives copies of the current customer values and the ship-to
                    // dictionary; its fields are read back only if it closes with a result other
                    // than Cancel.
                    CustomerFrm cf = new CustomerFrm();
                    cf.sAccountNumber = qs.Transaction.Customer.AccountNumber;
                    cf.sCompany = qs.Transaction.Customer.HomeAddress.Company;
                    cf.sFirstName = qs.Transaction.Customer.FirstName;
                    cf.sLastName = qs.Transaction.Customer.LastName;
                    cf.sAddress1 = qs.Transaction.Customer.HomeAddress.Address1;
                    cf.sAddress2 = qs.Transaction.Customer.HomeAddress.Address2;
                    cf.sCity = qs.Transaction.Customer.HomeAddress.City;
                    cf.sState = qs.Transaction.Customer.HomeAddress.ProvState;
                    cf.sCountry = qs.Transaction.Customer.HomeAddress.Country;
                    cf.sPostal = qs.Transaction.Customer.HomeAddress.PostalZip;
                    cf.sPhoneNumber = qs.Transaction.Customer.HomeAddress.Phone;
                    cf.sFaxNumber = qs.Transaction.Customer.HomeAddress.Fax;
                    cf.sEmailAddress = qs.Transaction.Customer.EmailAddress;
                    cf.sCustomText1 = qs.Transaction.Customer.CustomText1;
                    cf.sCustomText2 = qs.Transaction.Customer.CustomText2;
                    cf.sCustomText3 = qs.Transaction.Customer.CustomText3;
                    cf.sCustomText4 = qs.Transaction.Customer.CustomText4;
                    cf.sCustomText5 = qs.Transaction.Customer.CustomText5;
                    cf.ShipTos = ShipTos;

                    // Cancel leaves the customer and both databases untouched.
                    if (cf.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {                           
                        return true;
                    }

                    // The edited values go onto the transaction's customer first, and the SQL
                    // below reads them back from there. The account number is not copied back from
                    // the dialog, so it remains the key of the headquarters update.
                    qs.Transaction.Customer.HomeAddress.Company = cf.sCompany;
                    qs.Transaction.Customer.FirstName = cf.sFirstName;
                    qs.Transaction.Customer.LastName = cf.sLastName;
                    qs.Transaction.Customer.HomeAddress.Address1 = cf.sAddress1;
                    qs.Transaction.Customer.HomeAddress.Address2 = cf.sAddress2;
                    qs.Transaction.Customer.HomeAddress.City = cf.sCity;
                    qs.Transaction.Customer.HomeAddress.ProvState = cf.sState;
                    qs.Transaction.Customer.HomeAddress.Country = cf.sCountry;
                    qs.Transaction.Customer.HomeAddress.PostalZip = cf.sPostal;
                    qs.Transaction.Customer.HomeAddress.Phone = cf.sPhoneNumber;
                    qs.Transaction.Customer.HomeAddress.Fax = cf.sFaxNumber;
                    qs.Transaction.Customer.EmailAddress = cf.sEmailAddress;
                    qs.Transaction.Customer.CustomText1 = cf.sCustomText1;
                    qs.Transaction.Customer.CustomText2 = cf.sCustomText2;
                    qs.Transaction.Customer.CustomText3 = cf.sCustomText3;
                    qs.Transaction.Customer.CustomText4 = cf.sCustomText4;
                    qs.Transaction.Customer.CustomText5 = cf.sCustomText5;

                    // The enclosing branch already required a global customer.
                    if (qs.Transaction.Customer.GlobalCustomer)
                    {
                        // Updates the headquarters customer row matched by account number and
                        // stamps LastUpdated with the server time. Single quotes in each value are
                        // doubled so they stay inside the SQL string literals.
                        QSSession.ExecSQLQueryHQ(HQConnectionString, "UPDATE Customer SET Company = '" + qs.Transaction.Customer.HomeAddress.Company.Replace("'", "''") + "', FirstName = '" + qs.Transaction.Customer.FirstName.Replace("'", "''") + "', LastName = '" + qs.Transaction.Customer.LastName.Replace("'", "''") + "', [Address] = '" + qs.Transaction.Customer.HomeAddress.Address1.Replace("'", "''") + "', Address2 = '" + qs.Transaction.Customer.HomeAddress.Address2.Replace("'", "''") + "', City = '" + qs.Transaction.Customer.HomeAddress.City.Replace("'", "''") + "', [State] = '" + qs.Transaction.Customer.HomeAddress.ProvState.Replace("'", "''") + "', Country = '" + qs.Transaction.Customer.HomeAddress.Country.Replace("'", "''") + "', Zip = '" + qs.Transaction.Customer.HomeAddress.PostalZip.Replace("'", "''") + "', PhoneNumber = '" + qs.Transaction.Customer.HomeAddress.Phone.Replace("'", "''") + "', FaxNumber = '" + qs.Transaction.Customer.HomeAddress.Fax.Replace("'", "''") + "', EmailAddress = '" + qs.Transaction.Customer.EmailAddress.Replace("'", "''") + "', CustomText1 = '" + qs.Transaction.Customer.CustomText1.Replace("'", "''") + "', CustomText2 = '" + qs.Transaction.Customer.CustomText2.Replace("'", "''") + "', CustomText3 = '" + qs.Transaction.Customer.CustomText3.Replace("'", "''") + "', CustomText4 = '" + qs.Transaction.Customer.CustomText4.Replace("'", "''") + "', CustomText5 = '" + qs.Transaction.Customer.CustomText5.Replace("'", "''") + "', LastUpdated = GETDATE() WHERE AccountNumber = '" + qs.Transaction.Customer.AccountNumber.Replace("'", "''") + "'");
                        // Uses whatever dictionary the dialog holds after editing; its keys are
                        // taken as store ShipTo IDs.
                        ShipTos = cf.ShipTos;
                        foreach (KeyValuePair<int,ShipToAddress> kvp in ShipTos)
                        {
                            ShipToAddress sTA = kvp.Value;
                            // Each address is written twice: first to the store ShipTo row by its
                            // ID, then to the headquarters row that the store row names in its
                            // HQID column.
                            qs.SQLCommand = "UPDATE ShipTo SET Name = '" + sTA.sName.Replace("'", "''") + "', Company = '" + sTA.sCompany.Replace("'", "''") +
                                "', [Address] = '" + sTA.sAddress1.Replace("'", "''") + "', Address2 = '" + sTA.sAddress2.Replace("'", "''") +
                                "', City = '" + sTA.sCity.Replace("'", "''") + "', [State] = '" + sTA.sState.Replace("'", "''") +
                                "', Country = '" + sTA.sCountry.Replace("'", "''") + "', Zip = '" + sTA.sPostal.Replace("'", "''") +
                                "', PhoneNumber = '" + sTA.sPhoneNumber.Replace("'", "''") + "', FaxNumber = '" + sTA.sFaxNumber.Replace("'", "''") +
                                "', EmailAddress = '" + sTA.sEmailAddress.Replace("'", "''") + "', LastUpdated = GETDATE() WHERE ID = " + kvp.Key.ToString();
                            qs.ExecSQLQuery();
                            qs.SQLCommand = "SELECT HQID FROM ShipTo WHERE ID = " + kvp.Key.ToString();
                            rs = qs.ExecSQLRead();
                            // If the store row is not found, iHQID stays 0 and the headquarters
                            // update filters on HQID = 0.
                            int iHQID = 0;
                            if(!rs.EOF)
                                iHQID = (int)rs.Fields[0].Value;
                            rs.Close();
                            QSSession.ExecSQLQueryHQ(HQConnectionString, "UPDATE ShipTo SET Name = '" + sTA.sName.Replace("'", "''") + "', Company = '" + sTA.sCompany.Replace("'", "''") +
                                "', [Address] = '" + sTA.sAddress1.Replace("'", "''") + "', Address2 = '" + sTA.sAddress2.Replace("'", "''") +
                                "', City = '" + sTA.sCity.Replace("'", "''") + "', [State] = '" + sTA.sState.Replace("'", "''") +
                                "', Country = '" + sTA.sCountry.Replace("'", "''") + "', Zip = '" + sTA.sPostal.Replace("'", "''") +
                                "', PhoneNumber = '" + sTA.sPhoneNumber.Replace("'", "''") + "', FaxNumber = '" + sTA.sFaxNumber.Replace("'", "''") +
                                "', EmailAddress = '" + sTA.sEmailAddress.Replace("'", "''") + "', LastUpdated = GETDATE() WHERE HQID = " + iHQID.ToString());
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Cannot edit customers with this account type", Addin.Name);
                }
            }
            catch (Exception e)
            {
                // Any failure, including a decryption or database error, is shown with its message
                // and makes the result false. Execution then continues to the TAB keystroke.
                MessageBox.Show("There was an error (CustomButton): " + e.Message, Addin.Name);
                bSuccess = false;
            }
            
            SendKeys.Send("{TAB}");
            return bSuccess;
        }

        /// <summary>
        /// Returns the Setting column of the first GlobalCustomerEditSettings row whose Field
        /// equals sField. It returns an empty string when there is no such row or when the query
        /// fails, in which case it also shows a message. The field name is passed as a parameter,
        /// and the connection is closed in finally on every path.
        /// </summary>
        public static string GetSetting(string sConnectionString, string sField)
        {
            string sReturn = "";
            SqlConnection cn = new SqlConnection(sConnectionString);
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandText = "SELECT Setting FROM GlobalCustomerEditSettings WHERE Field = @FLD ";
                cmd.Parameters.Add("@FLD", SqlDbType.NVarChar).Value = sField;
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    sReturn = rdr[0].ToString();
                }
                rdr.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("Database connection failed", Addin.Name);
            }
            finally
            {
                cn.Close();
            }
            return sReturn;
        }    
    }
}
