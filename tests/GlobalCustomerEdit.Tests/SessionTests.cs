using System.Collections.Generic;
using ADODB;
using QSRulesInterface;
using QuateTraRMS;
using Xunit;

namespace GlobalCustomerEdit.Tests
{
    public class SessionTests
    {
        static bool TableExists(QSSession qs, string sTable)
        {
            return ((Session)qs.Session).ReadRow("SELECT name FROM sqlite_master WHERE name = @N", "@N", sTable) != null;
        }

        [Fact]
        public void InitSettingsCreatesTableOnceOnly()
        {
            QSSession qs = TestStore.NewQS("AddinSettings");
            qs.SetSetting("Kept", "yes");
            qs.InitSettings("AddinSettings");
            Assert.True(TableExists(qs, "AddinSettings"));
            Assert.Equal("yes", qs.GetSetting("Kept"));
        }

        [Fact]
        public void SetSettingInsertsThenUpdatesOneRow()
        {
            QSSession qs = TestStore.NewQS("AddinSettings");
            qs.SetSetting("Owner", "O'Neil");
            Assert.Equal("O'Neil", qs.GetSetting("Owner"));
            qs.SetSetting("Owner", "Lee");
            Assert.Equal(new List<string> { "Lee" }, qs.GetSettings("Owner"));
            Assert.Equal(7, ((Session)qs.Session).ReadRow("SELECT StoreID FROM AddinSettings").I("StoreID"));
            Assert.Equal("", qs.GetSetting("Missing"));
        }

        [Fact]
        public void AddSettingKeepsSeveralRowsAndDeletesRemove()
        {
            QSSession qs = TestStore.NewQS("AddinSettings");
            qs.AddSetting("Tag", "a");
            qs.AddSetting("Tag", "b");
            qs.AddSetting("Tag", "c");
            Assert.Equal(new List<string> { "a", "b", "c" }, qs.GetSettings("Tag"));
            qs.DeleteSetting("Tag", "b");
            Assert.Equal(new List<string> { "a", "c" }, qs.GetSettings("Tag"));
            qs.DeleteSettings("Tag");
            Assert.Empty(qs.GetSettings("Tag"));
        }

        [Fact]
        public void RegisterSettingsCarryTheRegisterPrefix()
        {
            QSSession qs = TestStore.NewQS("AddinSettings");
            qs.SetRSetting("Margin", "3");
            Assert.Equal("3", qs.GetSetting("R001_Margin"));
            Assert.Equal("3", qs.GetRSetting("Margin"));
        }

        [Fact]
        public void NoTableNameMakesEverySettingCallDoNothing()
        {
            QSSession qs = TestStore.NewQS();
            qs.SetSetting("A", "1");
            qs.AddSetting("A", "2");
            qs.DeleteSettings("A");
            Assert.Equal("", qs.GetSetting("A"));
            Assert.Empty(qs.GetSettings("A"));
        }

        [Fact]
        public void SqlCommandRunsOnceThroughTheSession()
        {
            QSSession qs = TestStore.NewQS();
            qs.SQLCommand = "SELECT ID, ISNULL(Name, '') FROM ShipTo WHERE CustomerID = 1 ORDER BY ID";
            Recordset rs = qs.ExecSQLRead();
            Assert.Equal("", qs.SQLCommand);
            Assert.Equal(11, (int)rs.Fields[0].Value);
            Assert.Equal("Warehouse", (string)rs.Fields[1].Value);
            rs.MoveNext();
            Assert.Equal("Office", (string)rs.Fields[1].Value);
            rs.MoveNext();
            Assert.True(rs.EOF);
            Assert.Null(qs.ExecSQLRead());
        }
    }
}
