/*
 * Runs commands 1000 and 2000 end to end. The static fields start the SQL Server program over
 * workspace.sql and the web service program once for the class, and each test points
 * HOST_WORKSPACE at that SQL port before building the plug-in. Console.SetOut is process-wide, so
 * Host.Output captures both the plug-in's messages and the web service's printout of each POST it
 * received. One string therefore shows what was sent and what the user was told.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DotNetPluginCommon;
using Xunit;

namespace MobileAppWebConfig.Tests
{
    /// <summary>
    /// Commands 1000 and 2000 against the SQL Server and web service stand-ins, started in this
    /// process on free loopback ports.
    /// </summary>
    public class NotificationTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a port, which is then read back from LocalEndpoint.
        /// workspace.sql must be in the test output directory.
        /// </summary>
        private static readonly int sqlPort = ((IPEndPoint)SqlServer.Program.Start(
            0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "workspace.sql")).LocalEndpoint).Port;
        private static readonly int webPort = StartWebService();

        private readonly ITadbirPluginInterface plugin;

        public NotificationTests()
        {
            // TadbirAPI reads HOST_WORKSPACE on every call, so the plug-in's queries reach this
            // port. Dispose clears it so that later test classes fall back to the default
            // connection string.
            Environment.SetEnvironmentVariable("HOST_WORKSPACE",
                "Provider=SQLOLEDB;Data Source=127.0.0.1," + sqlPort + ";Initial Catalog=Workspace;User ID=host;Password=host");
            plugin = new MobileAppWebConfig();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOST_WORKSPACE", null);
        }

        [Fact]
        public void CustomerCommandPostsTheApprovedCustomer()
        {
            bool result = false;
            string output = Host.Output(() => result = plugin.ExecuteCommand(1000,
                "[Type=0][IPAddress=127.0.0.1][PortNumber=" + webPort + "][Token=t1$t2][CustomerId=5]"));

            Assert.True(result);
            Assert.Contains("POST /api/notification/approvedCustomer", output);
            // Removing carriage returns makes the check independent of the JSON writer's line
            // endings. The expected text requires the $ in the Token parameter to split it into
            // two array entries.
            Assert.Contains("\"Tokens\": [\n    \"t1\",\n    \"t2\"\n  ]", output.Replace("\r", ""));
            Assert.Contains("\"CustomerId\": 5,", output);
            Assert.Contains("\"CustomerName\": \"فروشگاه رضایی\"", output);
            Assert.Contains("نتیجه: پیغام تایید خریدار به کاربر ایجاد کننده ارسال شد", output);
        }

        [Fact]
        public void TourCommandPostsTheCreatedTour()
        {
            bool result = false;
            string output = Host.Output(() => result = plugin.ExecuteCommand(2000,
                "[Type=0][IPAddress=127.0.0.1][PortNumber=" + webPort + "][Token=t1][TourId=3]"));

            Assert.True(result);
            Assert.Contains("POST /api/notification/createdTour", output);
            Assert.Contains("\"TourId\": 3,", output);
            Assert.Contains("\"TourName\": \"تور شمال تهران\"", output);
            Assert.Contains("نتیجه: پیغام اختصاص بازار به واسطه فروش مورد نظر ارسال شد", output);
        }

        /// <summary>
        /// Record 7 of the customers and 4 of the tours belong to FPId 2; {0} is the web service's
        /// port and {1} one that nothing listens on.
        /// </summary>
        [Theory]
        [InlineData(1000, "[Type=0][PortNumber={0}][Token=][CustomerId=5]", "خطا: اطلاعات کاربر ایجاد کننده برای ارسال پیام تایید، یافت نشد")]
        [InlineData(2000, "[Type=0][PortNumber={0}][Token=][TourId=3]", "خطا: اطلاعات کاربر ایجاد کننده برای ارسال پیام، یافت نشد")]
        [InlineData(1000, "[Type=0][PortNumber={0}][Token=t1][CustomerId=7]", null)]
        [InlineData(2000, "[Type=0][PortNumber={0}][Token=t1][TourId=4]", null)]
        [InlineData(1000, "[Type=0][PortNumber={1}][Token=t1][CustomerId=5]", "خطا: عدم برقراری ارتباط با سرور، پیغام تایید خریدار به کاربر ایجاد کننده ارسال نشد")]
        [InlineData(2000, "[Type=0][PortNumber={1}][Token=t1][TourId=3]", "خطا: عدم برقراری ارتباط با سرور، پیغام اختصاص بازار به واسطه فروش مورد نظر ارسال نشد")]
        [InlineData(1000, "[Type=1][PortNumber={0}][Token=t1][CustomerId=5]", "خطا: عدم برقراری ارتباط با سرور، پیغام تایید خریدار به کاربر ایجاد کننده ارسال نشد")]
        [InlineData(2000, "[Type=1][PortNumber={0}][Token=t1][TourId=3]", "خطا: عدم برقراری ارتباط با سرور، پیغام اختصاص بازار به واسطه فروش مورد نظر ارسال نشد")]
        public void NothingIsPostedWithoutARecipientARecordOrAReachableService(int command, string parameter, string message)
        {
            bool result = false;

            // {0} becomes the running web service's port, and {1} becomes a port that nothing in
            // this process listens on.
            string output = Host.Output(() => result = plugin.ExecuteCommand(command,
                "[IPAddress=127.0.0.1]" + string.Format(parameter, webPort, FreePort())));

            Assert.True(result);
            // Because this is an exact match, each failing case must print only its one message.
            // The FPId 2 cases must print nothing at all, not even a POST line from the web
            // service. The default HOST_FPID of 1 is what puts records 7 and 4 out of reach.
            Assert.Equal(message == null ? "" : message + Environment.NewLine, output);
        }

        /// <summary>
        /// Binding to port 0 and stopping at once returns a port that was free at that moment.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static int StartWebService()
        {
            int port = FreePort();
            MobileWebService.Program.Start(port);
            return port;
        }
    }
}
