using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GlobalCustomerEditAddin;
using QSRulesInterface;
using SqlServer;
using Xunit;

namespace GlobalCustomerEdit.Tests
{
    /// <summary>An HQ database behind the TDS stand-in on a free loopback port.</summary>
    public sealed class HqServer : IDisposable
    {
        public readonly string sFolder = Path.Combine(Path.GetTempPath(), "gce-hq-" + Guid.NewGuid().ToString("N"));
        private readonly TdsServer server;

        public HqServer()
        {
            Directory.CreateDirectory(sFolder);
            using (TSqlDatabase hq = new TSqlDatabase(Path.Combine(sFolder, "HQ.db")))
            {
                hq.RunScript(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "store.sql")));
                hq.Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GlobalCustomerEditSettings.sql")));
                hq.Execute("INSERT INTO GlobalCustomerEditSettings (Field, Setting) VALUES (N'AccountTypes', N'0,2')");
                hq.Execute("INSERT INTO Customer (AccountNumber, FirstName) VALUES ('C100', 'Ann')");
            }
            server = new TdsServer(0, sFolder);
            server.Start();
        }

        public string ConnectionString { get { return ConnectionTo(server.Port); } }

        public static string ConnectionTo(int iPort)
        {
            return "integrated security=false;User ID=sa;server=127.0.0.1," + iPort + ";Password=pw;persist security info=False;Database=HQ;Connect Timeout=5;";
        }

        public string Read(string sSql)
        {
            using (TSqlDatabase hq = new TSqlDatabase(Path.Combine(sFolder, "HQ.db")))
                return Convert.ToString(hq.Execute(sSql).Rows[0][0]);
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    public class HqTests : IClassFixture<HqServer>
    {
        private readonly HqServer hq;

        public HqTests(HqServer server) { hq = server; }

        [Fact]
        public void GetSettingReadsTheHqSettingsTable()
        {
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Assert.Equal("0,2", CustomButton.GetSetting(hq.ConnectionString, "AccountTypes"));
                Assert.Equal("", CustomButton.GetSetting(hq.ConnectionString, "NoSuchField"));
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void GetSettingWithNothingListeningSaysSoAndIsEmpty()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int iPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Assert.Equal("", CustomButton.GetSetting(HqServer.ConnectionTo(iPort), "AccountTypes"));
                Assert.Equal(new[] { "Database connection failed" }, boxes.Texts);
            }
        }

        [Fact]
        public void ExecSqlQueryHqUpdatesTheHqDatabase()
        {
            using (MessageBoxes boxes = new MessageBoxes())
            {
                QSSession.ExecSQLQueryHQ(hq.ConnectionString, "UPDATE Customer SET FirstName = 'Bo', LastUpdated = GETDATE() WHERE AccountNumber = 'C100'");
                QSSession.ExecSQLQueryHQ(hq.ConnectionString, "");
                Assert.Empty(boxes.Texts);
            }
            Assert.Equal("Bo", hq.Read("SELECT FirstName FROM Customer WHERE AccountNumber = 'C100'"));
            Assert.NotEqual("", hq.Read("SELECT LastUpdated FROM Customer WHERE AccountNumber = 'C100'"));
        }

        [Fact]
        public void ExecSqlQueryHqRefusedStatementSaysSo()
        {
            using (MessageBoxes boxes = new MessageBoxes())
            {
                QSSession.ExecSQLQueryHQ(hq.ConnectionString, "UPDATE NoSuchTable SET A = 1");
                Assert.Equal(new[] { "Failed to update HQ DB" }, boxes.Texts);
            }
        }
    }
}
