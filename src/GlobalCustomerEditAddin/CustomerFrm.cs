/*
 * Dialog that edits one customer record and its shipping addresses. The caller sets the public
 * string fields and ShipTos, shows the form, and after an OK result reads the same fields back.
 * Load copies the fields into the text boxes and turns each ShipTos entry into a grid row whose
 * hidden ShipToID cell holds the key as a string. Selecting a row fills the Ship To boxes, and
 * each edit in a box is written straight into the matching cell of the selected row, so the grid
 * holds the pending ship-to edits. OK copies the customer boxes back into the fields and each
 * row's cells into the ShipTos entry with the same key; Cancel leaves fields and ShipTos
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GlobalCustomerEditAddin
{
    public partial class CustomerFrm : Form
    {
        /// <summary>
        /// Inputs and outputs of the dialog: Load copies them into the boxes, and btnOK_Click
        /// overwrites all of them except sAccountNumber, which is only shown in a read-only box.
        /// </summary>
        public string sAccountNumber = "";
        public string sCompany = "";
        public string sFirstName = "";
        public string sLastName = "";
        public string sAddress1 = "";
        public string sAddress2 = "";
        public string sCity = "";
        public string sState = "";
        public string sCountry = "";
        public string sPostal = "";
        public string sPhoneNumber = "";
        public string sFaxNumber = "";
        public string sEmailAddress = "";
        public string sCustomText1 = "";
        public string sCustomText2 = "";
        public string sCustomText3 = "";
        public string sCustomText4 = "";
        public string sCustomText5 = "";

        /// <summary>
        /// Keyed by ship-to ID. Load shows each entry as a grid row, and btnOK_Click updates
        /// existing entries by that key without ever adding or removing one.
        /// </summary>
        public Dictionary<int, ShipToAddress> ShipTos = new Dictionary<int, ShipToAddress>();

        public CustomerFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Key of the row last loaded into the Ship To boxes. It stays 0 until
        /// dgvShipTo_SelectionChanged first finds a selected row, and ShipToTextChanged ignores
        /// edits while it is 0.
        /// </summary>
        private int CurrentShipToID;

        private void CustomerFrm_Load(object sender, EventArgs e)
        {
            lblVersion.Text = this.GetType().Assembly.GetName().Version.ToString();

            tbAccountNumber.Text = this.sAccountNumber;
            tbCompany.Text = this.sCompany;
            tbFirstName.Text = this.sFirstName;
            tbLastName.Text = this.sLastName;
            tbAddress1.Text = this.sAddress1;
            tbAddress2.Text = this.sAddress2;
            tbCity.Text = this.sCity;
            tbState.Text = this.sState;
            tbCountry.Text = this.sCountry;
            tbPostal.Text = this.sPostal;
            tbPhoneNumber.Text = this.sPhoneNumber;
            tbFaxNumber.Text = this.sFaxNumber;
            tbEmailAddress.Text = this.sEmailAddress;
            tbCustomText1.Text = this.sCustomText1;
            tbCustomText2.Text = this.sCustomText2;
            tbCustomText3.Text = this.sCustomText3;
            tbCustomText4.Text = this.sCustomText4;
            tbCustomText5.Text = this.sCustomText5;

            foreach (var ShipTo in ShipTos)
            {
                // Cells are added in the grid's column order, with the key stored as a string (key
                // 42 becomes "42"), because the handlers below cast every cell to string and parse
                // ShipToID back with Convert.ToInt32.
                dgvShipTo.Rows.Add(new object[] { ShipTo.Key.ToString(), ShipTo.Value.sName, ShipTo.Value.sCompany, ShipTo.Value.sAddress1, ShipTo.Value.sAddress2, ShipTo.Value.sCity, ShipTo.Value.sState, ShipTo.Value.sCountry, ShipTo.Value.sPostal, ShipTo.Value.sPhoneNumber, ShipTo.Value.sFaxNumber, ShipTo.Value.sEmailAddress });
            }
            if (dgvShipTo.Rows.Count > 0)
            {
                dgvShipTo.Rows[0].Selected = true;
                // Under Mono the grid selects row 0 while it is filled, before its cells hold values,
                // so selecting it again raises no SelectionChanged: fill the Ship To boxes here.
                dgvShipTo_SelectionChanged(dgvShipTo, EventArgs.Empty);
            }
            else
            {
                // With no rows there is nothing to edit into, so the Ship To boxes stay disabled.
                gbShipTo.Enabled = false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The account number is not copied back because its box is read-only.
            this.sCompany = tbCompany.Text;
            this.sFirstName = tbFirstName.Text;
            this.sLastName = tbLastName.Text;
            this.sAddress1 = tbAddress1.Text;
            this.sAddress2 = tbAddress2.Text;
            this.sCity = tbCity.Text;
            this.sState = tbState.Text;
            this.sCountry = tbCountry.Text;
            this.sPostal = tbPostal.Text;
            this.sPhoneNumber = tbPhoneNumber.Text;
            this.sFaxNumber = tbFaxNumber.Text;
            this.sEmailAddress = tbEmailAddress.Text;
            this.sCustomText1 = tbCustomText1.Text;
            this.sCustomText2 = tbCustomText2.Text;
            this.sCustomText3 = tbCustomText3.Text;
            this.sCustomText4 = tbCustomText4.Text;
            this.sCustomText5 = tbCustomText5.Text;

            // Rows are matched to entries through the hidden ShipToID cell, and a row whose ID is
            // not a key is skipped. Assigning back under the same key stores the edited copy if
            // ShipToAddress is a value type; if it is a class, the same object is stored again.
            foreach (DataGridViewRow row in dgvShipTo.Rows)
            {
                int iShipToID = Convert.ToInt32((string)row.Cells["ShipToID"].Value);
                ShipToAddress oShipTo;
                if (ShipTos.TryGetValue(iShipToID, out oShipTo))
                {
                    oShipTo.sName = (string)row.Cells["ShipToName"].Value;
                    oShipTo.sCompany = (string)row.Cells["ShipToCompany"].Value;
                    oShipTo.sAddress1 = (string)row.Cells["ShipToAddress1"].Value;
                    oShipTo.sAddress2 = (string)row.Cells["ShipToAddress2"].Value;
                    oShipTo.sCity = (string)row.Cells["ShipToCity"].Value;
                    oShipTo.sState = (string)row.Cells["ShipToState"].Value;
                    oShipTo.sCountry = (string)row.Cells["ShipToCountry"].Value;
                    oShipTo.sPostal = (string)row.Cells["ShipToPostal"].Value;
                    oShipTo.sPhoneNumber = (string)row.Cells["ShipToPhone"].Value;
                    oShipTo.sFaxNumber = (string)row.Cells["ShipToFax"].Value;
                    oShipTo.sEmailAddress = (string)row.Cells["ShipToEmail"].Value;
                    ShipTos[iShipToID] = oShipTo;
                }
            }

            // Setting DialogResult before Close lets the code that showed the dialog see OK and
            // read the updated fields.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button's designer-set DialogResult is Cancel too; setting it here keeps the
            // result explicit before Close.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void dgvShipTo_SelectionChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected. When none is, the boxes are
            // disabled so no edit is left without a row to go to.
            if (dgvShipTo.SelectedRows.Count == 0)
            {
                gbShipTo.Enabled = false;
                return;
            }

            gbShipTo.Enabled = true;
            DataGridViewRow CurrentRow = dgvShipTo.SelectedRows[0];
            // CurrentShipToID is set before the boxes are filled. Each Text assignment that
            // changes a box raises ShipToTextChanged, which writes that value into the newly
            // selected row, so the echo only puts back the cell's own value.
            CurrentShipToID = Convert.ToInt32((string)CurrentRow.Cells["ShipToID"].Value);
            tbShToName.Text = (string)CurrentRow.Cells["ShipToName"].Value;
            tbShToCompany.Text = (string)CurrentRow.Cells["ShipToCompany"].Value;
            tbShToAddress1.Text = (string)CurrentRow.Cells["ShipToAddress1"].Value;
            tbShToAddress2.Text = (string)CurrentRow.Cells["ShipToAddress2"].Value;
            tbShToCity.Text = (string)CurrentRow.Cells["ShipToCity"].Value;
            tbShToState.Text = (string)CurrentRow.Cells["ShipToState"].Value;
            tbShToCountry.Text = (string)CurrentRow.Cells["ShipToCountry"].Value;
            tbShToPostal.Text = (string)CurrentRow.Cells["ShipToPostal"].Value;
            tbShToPhoneNumber.Text = (string)CurrentRow.Cells["ShipToPhone"].Value;
            tbShToFaxNumber.Text = (string)CurrentRow.Cells["ShipToFax"].Value;
            tbShToEmailAddress.Text = (string)CurrentRow.Cells["ShipToEmail"].Value;
        }

        /// <summary>
        /// Keeps the selected grid row in step with the Ship To boxes, one cell per box, chosen by
        /// the sender's control Name. The designer wires all eleven Ship To boxes to this handler,
        /// so a renamed box or column falls through the switch and its edits are lost.
        /// </summary>
        private void ShipToTextChanged(object sender, EventArgs e)
        {
            if (CurrentShipToID == 0) return;
            TextBox tb = (TextBox)sender;
            switch (tb.Name)
            {
                case "tbShToName":
                    dgvShipTo.SelectedRows[0].Cells["ShipToName"].Value = tb.Text;
                    break;
                case "tbShToCompany":
                    dgvShipTo.SelectedRows[0].Cells["ShipToCompany"].Value = tb.Text;
                    break;
                case "tbShToAddress1":
                    dgvShipTo.SelectedRows[0].Cells["ShipToAddress1"].Value = tb.Text;
                    break;
                case "tbShToAddress2":
                    dgvShipTo.SelectedRows[0].Cells["ShipToAddress2"].Value = tb.Text;
                    break;
                case "tbShToCity":
                    dgvShipTo.SelectedRows[0].Cells["ShipToCity"].Value = tb.Text;
                    break;
                case "tbShToState":
                    dgvShipTo.SelectedRows[0].Cells["ShipToState"].Value = tb.Text;
                    break;
                case "tbShToCountry":
                    dgvShipTo.SelectedRows[0].Cells["ShipToCountry"].Value = tb.Text;
                    break;
                case "tbShToPostal":
                    dgvShipTo.SelectedRows[0].Cells["ShipToPostal"].Value = tb.Text;
                    break;
                case "tbShToPhoneNumber":
                    dgvShipTo.SelectedRows[0].Cells["ShipToPhone"].Value = tb.Text;
                    break;
                case "tbShToFaxNumber":
                    dgvShipTo.SelectedRows[0].Cells["ShipToFax"].Value = tb.Text;
                    break;
                case "tbShToEmailAddress":
                    dgvShipTo.SelectedRows[0].Cells["ShipToEmail"].Value = tb.Text;
                    break;
            }
        }

    }
}
