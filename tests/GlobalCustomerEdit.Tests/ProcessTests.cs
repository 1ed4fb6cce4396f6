using System;
using System.IO;
using GlobalCustomerEditAddin;
using Microsoft.Win32;
using QuateTraRMS;
using Xunit;

namespace GlobalCustomerEdit.Tests
{
    public class ProcessTests
    {
        const string sRmsKey = @"SOFTWARE\Microsoft\Retail Management System";

        static ProcessTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "gce-registry-" + Guid.NewGuid().ToString("N")));
        }

        static Session SessionWithCustomer()
        {
            Session session = TestStore.NewSession();
            session.Transaction.SetCustomer(1);
            return session;
        }

        static bool Process(Session session, MessageBoxes boxes)
        {
            using (boxes)
                return new CustomButton().Process(session);
        }

        [Fact]
        public void NoCustomerDoesNothing()
        {
            MessageBoxes boxes = new MessageBoxes();
            Assert.True(Process(TestStore.NewSession(), boxes));
            Assert.Empty(boxes.Texts);
        }

        [Fact]
        public void NoAddinKeyAsksForConfiguration()
        {
            Registry.LocalMachine.CreateSubKey(sRmsKey).Close();
            Registry.LocalMachine.DeleteSubKeyTree(sRmsKey + @"\Add Ins", false);
            MessageBoxes boxes = new MessageBoxes();
            Assert.False(Process(SessionWithCustomer(), boxes));
            Assert.Equal(new[] { "HQ database connection not set up. Please run addin configuration" }, boxes.Texts);
        }

        [Fact]
        public void EveryValueSetStillNotLicensed()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(sRmsKey + @"\Add Ins\GlobalCustomerEditAddin"))
            {
                key.SetValue("RMS HQ DB Password", AddinTests.Encode("hqpass"));
                key.SetValue("RMS HQ DB Username", "sa");
                key.SetValue("RMS HQ DB Server", "127.0.0.1,1");
                key.SetValue("RMS HQ DB Name", "HQ");
                key.SetValue("RMS HQ DB Timeout", "5");
                key.SetValue("License Code", "ANY-CODE");
            }
            MessageBoxes boxes = new MessageBoxes();
            Assert.True(Process(SessionWithCustomer(), boxes));
            Assert.Equal(new[] { "Add-in is not licensed on this PC" }, boxes.Texts);
        }
    }
}
