/*
 * Tests the plug-in's answers to the host, its about box and its settings form. Each test gets its
 * own temporary options file through HOST_OPTIONS and writes option lines as needed: 970 (type
 * index), 971 (address or host name) and 972 (port). It then drives the modal form through
 * Host.Drive and reaches controls by name. Finally it checks the messages captured by Host.Output
 * and the file left behind.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DotNetPluginCommon;
using MobileAppWebConfigController;
using Xunit;

namespace MobileAppWebConfig.Tests
{
    public class PluginTests : IDisposable
    {
        private const string SAVED = "توجه: تنظیمات وب سرویس اندروید ذخیره شد.";
        private const string REFUSED = "کاربر جاری دسترسی به این فرم را ندارد.";

        /// <summary>
        /// xUnit builds a new instance per test, so each test starts with a fresh, empty file from
        /// GetTempFileName, where option reads find nothing.
        /// </summary>
        private readonly string optionsFile = Path.GetTempFileName();
        private readonly ITadbirPluginInterface plugin = new MobileAppWebConfig();

        public PluginTests()
        {
            Environment.SetEnvironmentVariable("HOST_OPTIONS", optionsFile);
        }

        public void Dispose()
        {
            // HOST_USER_ID must be cleared too. The Https test sets it to 2, and a later test left
            // with user 2 would be refused the save.
            Environment.SetEnvironmentVariable("HOST_OPTIONS", null);
            Environment.SetEnvironmentVariable("HOST_USER_ID", null);
            File.Delete(optionsFile);
        }

        [Fact]
        public void HostViewNamesThePluginItsCommandAndPermissions()
        {
            string text, description;
            TadbirSubsystem subsystem;
            TadbirForm form;
            TadbirRight right;

            Assert.Equal("پیکربندی وب سرویس اندروید", plugin.GetPluginName());
            Assert.Equal("تنظیمات لازم برای آی پی آدرس و شماره پورت وب سرویس اندروید", plugin.GetPluginDescription());
            Assert.Equal(new Guid("05AC7B16-1661-43BE-8064-D4ABFD583272"), plugin.GetPluginGuid());
            Assert.Equal("10.0.0.0", plugin.GetAPIVersion());
            Assert.True(plugin.QueryCommand(0, out text, out description));
            Assert.Equal("تنظیمات لازم برای آی پی آدرس و شماره پورت", text);
            // Only command 0 exists; any other index returns false and empty text.
            Assert.False(plugin.QueryCommand(1, out text, out description));
            Assert.Equal("", text);
            // The call returns false but still fills all three outputs, so their values are
            // checked after it.
            Assert.False(plugin.QueryRequiredPermissions(0, 0, out subsystem, out form, out right));
            Assert.Equal(TadbirSubsystem.TS_SubSys_Extra_Fundamental, subsystem);
            Assert.Equal(TadbirForm.TF_Ext_MobileAppWebConfig, form);
            Assert.Equal(TadbirRight.TR_Perm_Read, right);
        }

        [Fact]
        public void AboutBoxOpensOnlyForTheNoCommandIndex()
        {
            bool result = false;
            Assert.IsType<PluginAboutForm>(Host.Drive(() => result = plugin.ExecuteAbout(-1), f => f.Close()));
            Assert.True(result);

            // An index other than -1 opens no form, so Drive returns null and the call returns
            // false.
            Assert.Null(Host.Drive(() => result = plugin.ExecuteAbout(0), f => f.Close()));
            Assert.False(result);
        }

        [Fact]
        public void CommandZeroShowsTheStoredHttpSettingsAndTheAdminSavesThem()
        {
            File.WriteAllLines(optionsFile, new[] { "970=0", "971=127.0.0.1", "972=8080" });
            bool result = false;

            // Output wraps Drive so that messages printed while the form is open, including the
            // save message, are captured.
            string output = Host.Output(() => Host.Drive(() => result = plugin.ExecuteCommand(0, ""), form =>
            {
                Assert.Equal(0, Field<ComboBox>(form, "cmb_type").SelectedIndex);
                Assert.Equal("127.0.0.1", Field<IPAddressControl>(form, "ip_address_control").Text);
                Assert.True(Field<IPAddressControl>(form, "ip_address_control").Enabled);
                Assert.False(Field<TextBox>(form, "txt_host_name").Enabled);
                Assert.Equal("8080", Field<TextBox>(form, "txt_port_number").Text);

                Field<IPAddressControl>(form, "ip_address_control").Text = "127.0.0.2";
                Field<TextBox>(form, "txt_port_number").Text = "9090";
                // "ftp" is not one of the type list's entries. The assertions below expect Type to
                // stay Http and option 970 to stay 0.
                Field<ComboBox>(form, "cmb_type").Text = "ftp";
                Field<Button>(form, "btn_save").PerformClick();
                Assert.Equal("Http", ((MainForm)form).Type);
                form.Close();
            }));

            Assert.True(result);
            Assert.Contains(SAVED, output);
            Assert.Equal(new[] { "970=0", "971=127.0.0.2", "972=9090" }, File.ReadAllLines(optionsFile));
        }

        [Fact]
        public void ConfigShowsTheStoredHttpsHostNameAndOnlyTheAdminMaySave()
        {
            string[] stored = { "970=1", "971=localhost", "972=8443" };
            File.WriteAllLines(optionsFile, stored);
            // User 2 is refused the save, unlike the default user 1 in the test above.
            Environment.SetEnvironmentVariable("HOST_USER_ID", "2");
            bool result = false;

            string output = Host.Output(() => Host.Drive(() => result = plugin.ExecuteConfig(0), form =>
            {
                Assert.Equal(1, Field<ComboBox>(form, "cmb_type").SelectedIndex);
                Assert.False(Field<IPAddressControl>(form, "ip_address_control").Enabled);
                Assert.True(Field<TextBox>(form, "txt_host_name").Enabled);
                Assert.Equal("localhost", Field<TextBox>(form, "txt_host_name").Text);
                Assert.Equal("8443", Field<TextBox>(form, "txt_port_number").Text);

                Field<TextBox>(form, "txt_port_number").Text = "9090";
                Field<Button>(form, "btn_save").PerformClick();
                form.Close();
            }));

            Assert.True(result);
            Assert.Contains(REFUSED, output);
            Assert.DoesNotContain(SAVED, output);
            // The refusal leaves every line unchanged, including the port that was edited to 9090.
            Assert.Equal(stored, File.ReadAllLines(optionsFile));
        }

        [Fact]
        public void ChangingTheTypeSwitchesTheEnabledBoxAndEscCloses()
        {
            File.WriteAllLines(optionsFile, new[] { "970=0", "971=127.0.0.1", "972=8080" });

            Host.Drive(() => plugin.ExecuteCommand(0, ""), form =>
            {
                Field<ComboBox>(form, "cmb_type").SelectedIndex = 1;
                Assert.False(Field<IPAddressControl>(form, "ip_address_control").Enabled);
                Assert.True(Field<TextBox>(form, "txt_host_name").Enabled);

                Field<ComboBox>(form, "cmb_type").SelectedIndex = 0;
                Assert.True(Field<IPAddressControl>(form, "ip_address_control").Enabled);
                Assert.False(Field<TextBox>(form, "txt_host_name").Enabled);

                // OnKeyUp is protected, hence the reflection call. If Escape did not close the
                // form, Drive's timer would find it still open and fail the test.
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new KeyEventArgs(Keys.Escape) });
            });
        }

        /// <summary>
        /// Searches only the form's direct children by Name. A missing name gives null, which fails
        /// at its first use.
        /// </summary>
        private static T Field<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }
    }
}
