/*
 * Drives CustomerFrm as a real modal dialog. Each test fills the form's public fields and ShipTos,
 * shows it with ShowDialog, and from the Shown event reads and edits controls found by name, then
 * clicks OK or Cancel to close it. The assertions made after the dialog returns check the
 * DialogResult and what the form wrote back to its fields and ShipTos. The assembly attribute
 * turns off test parallelization for the whole test assembly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GlobalCustomerEditAddin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GlobalCustomerEdit.Tests
{
    public class CustomerFrmTests
    {
        static ShipToAddress ShipTo(string sName)
        {
            return new ShipToAddress { sName = sName, sCompany = sName + " Co", sAddress1 = "1 Road", sAddress2 = "", sCity = "Town", sState = "ST", sCountry = "US", sPostal = "12345", sPhoneNumber = "555", sFaxNumber = "556", sEmailAddress = sName + "@example.com" };
        }

        static CustomerFrm MakeForm(int iShipTos)
        {
            CustomerFrm cf = new CustomerFrm();
            cf.sAccountNumber = "A100";
            cf.sCompany = "Acme";
            cf.sFirstName = "Ann";
            cf.sLastName = "Lee";
            cf.sCity = "Springfield";
            cf.sCustomText5 = "five";
            for (int i = 1; i <= iShipTos; i++)
                cf.ShipTos.Add(10 * i, ShipTo("Ship" + i));
            return cf;
        }

        static T Find<T>(Form f, string sName) where T : Control
        {
            // The search also covers nested containers, and Single throws unless exactly one
            // control has the name, so a renamed or duplicated control fails the test here.
            return (T)f.Controls.Find(sName, true).Single();
        }

        /// <summary>Shows the dialog for real and runs the given steps once it is on screen.</summary>
        static DialogResult ShowAndRun(CustomerFrm cf, System.Action<CustomerFrm> steps)
        {
            // Shown fires once the dialog is on screen, so the steps run inside ShowDialog's
            // message loop; they must close the form, here by clicking a button, or ShowDialog
            // never returns.
            cf.Shown += (s, e) => steps(cf);
            return cf.ShowDialog();
        }

        [Fact]
        public void ShowsCallersValuesAndShipTos_OkCopiesEditsBack()
        {
            CustomerFrm cf = MakeForm(2);
            string sAccountShown = null, sCityShown = null, sShipNameShown = null;
            int iRows = 0;
            bool bIconLoaded = false;
            DialogResult dr = ShowAndRun(cf, f =>
            {
                bIconLoaded = f.Icon != null;
                sAccountShown = Find<TextBox>(f, "tbAccountNumber").Text;
                sCityShown = Find<TextBox>(f, "tbCity").Text;
                DataGridView dgv = Find<DataGridView>(f, "dgvShipTo");
                iRows = dgv.Rows.Count;
                // Ship1 is expected in the ship-to boxes, so the first grid row must be the one
                // selected when the dialog opens.
                sShipNameShown = Find<TextBox>(f, "tbShToName").Text;
                Find<TextBox>(f, "tbCity").Text = "Shelbyville";
                Find<TextBox>(f, "tbShToCity").Text = "Capital City";
                // The edit to the ship-to text box must already show in the selected grid row
                // before OK is clicked, so the boxes and the grid stay linked while the dialog is
                // open.
                Assert.Equal("Capital City", (string)dgv.SelectedRows[0].Cells["ShipToCity"].Value);
                Find<Button>(f, "btnOK").PerformClick();
            });

            Assert.True(bIconLoaded);
            Assert.Equal(DialogResult.OK, dr);
            Assert.Equal("A100", sAccountShown);
            Assert.Equal("Springfield", sCityShown);
            Assert.Equal(2, iRows);
            Assert.Equal("Ship1", sShipNameShown);
            Assert.Equal("Shelbyville", cf.sCity);
            Assert.Equal("Acme", cf.sCompany);
            Assert.Equal("five", cf.sCustomText5);
            // Only the edited field of the selected ship-to changes: Ship1 keeps its company and
            // Ship2 keeps its city.
            Assert.Equal("Capital City", cf.ShipTos[10].sCity);
            Assert.Equal("Ship1 Co", cf.ShipTos[10].sCompany);
            Assert.Equal("Town", cf.ShipTos[20].sCity);
        }

        [Fact]
        public void CancelKeepsCallersValues()
        {
            CustomerFrm cf = MakeForm(1);
            DialogResult dr = ShowAndRun(cf, f =>
            {
                Find<TextBox>(f, "tbCity").Text = "Elsewhere";
                Find<TextBox>(f, "tbShToName").Text = "Changed";
                Find<Button>(f, "btnCancel").PerformClick();
            });

            Assert.Equal(DialogResult.Cancel, dr);
            // After Cancel, neither the customer field nor the ship-to name typed into the form
            // reaches cf.
            Assert.Equal("Springfield", cf.sCity);
            Assert.Equal("Ship1", cf.ShipTos[10].sName);
        }

        [Fact]
        public void NoShipTosDisablesShipToGroup()
        {
            CustomerFrm cf = MakeForm(0);
            bool bEnabled = true;
            ShowAndRun(cf, f =>
            {
                bEnabled = Find<GroupBox>(f, "gbShipTo").Enabled;
                Find<Button>(f, "btnCancel").PerformClick();
            });

            Assert.False(bEnabled);
        }
    }
}
