/*
 * Lets a user view and change three stored options that say how the notification web service is
 * reached: a scheme index, an address or host name, and a port. On load, InitValues reads each
 * option for the DB_ADMIN user through GetUserOption and fills the controls. The save handler
 * writes the options back through TadbirAPI and copies them into the Type, IPAddress and
 * PortNumber properties, which the plugin class reads after the dialog closes.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DotNetPluginCommon;

namespace MobileAppWebConfig
{
    public partial class MainForm : Form
    {
        #region Constants

        /// <summary>
        /// Used both as the user whose options are read and as the only user id allowed to save.
        /// </summary>
        private const int DB_ADMIN = 1;
        private const int OPT_MOBILEAPP_WEBCONFIG_TYPE = 970;
        private const int OPT_MOBILEAPP_WEBCONFIG_IPADDRESS = 971;
        private const int OPT_MOBILEAPP_WEBCONFIG_PORTNUMBER = 972;

        #endregion

        #region Constructor

        public MainForm()
        {
            InitializeComponent();

            // DropDownList limits the selection to the listed items, so index 0 means Http and 1
            // means Https; InitValues, the save handler and the change handler all rely on this
            // order.
            this.cmb_type.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_type.Items.Add("Http");
            this.cmb_type.Items.Add("Https");
        }

        #endregion

        #region Events

        private void MainForm_Load(object sender, EventArgs e)
        {
            // InitValues sets the enabled states itself, so the handler stays detached while the
            // stored index is applied.
            cmb_type.SelectedIndexChanged -= cmb_type_SelectedIndexChanged;
            InitValues();
            cmb_type.SelectedIndexChanged += cmb_type_SelectedIndexChanged;
        }

        private void InitValues()
        {
            // The stored text must parse as a valid index; an empty value makes int.Parse throw,
            // and a number above 1 or below -1 makes the SelectedIndex setter throw.
            cmb_type.SelectedIndex = int.Parse(GetUserOption(OPT_MOBILEAPP_WEBCONFIG_TYPE));
            cmb_type.Focus();
            cmb_type.Select();

            string tIPAddressValue = GetUserOption(OPT_MOBILEAPP_WEBCONFIG_IPADDRESS);
            ip_address_control.Enabled = cmb_type.SelectedIndex == 0;
            ip_address_control.Text = cmb_type.SelectedIndex == 0 ? tIPAddressValue : "0.0.0.0";

            txt_host_name.Enabled = cmb_type.SelectedIndex == 1;
            txt_host_name.Text = cmb_type.SelectedIndex == 1 ? tIPAddressValue : null;

            txt_port_number.Text = GetUserOption(OPT_MOBILEAPP_WEBCONFIG_PORTNUMBER);
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            // Any other user gets a message, and nothing is written.
            if (TadbirAPI.GetLoggedOnUserId() != DB_ADMIN)
            {
                TadbirMessageBox.Show("کاربر جاری دسترسی به این فرم را ندارد.");
                return;
            }
            TadbirAPI.SetTadbirOption(OPT_MOBILEAPP_WEBCONFIG_TYPE, cmb_type.SelectedIndex.ToString());
            Type = cmb_type.Text;

            // Only the input that matches the selected scheme is saved; text in the other input is
            // dropped.
            string tIPAddressValue = cmb_type.SelectedIndex == 0 ? ip_address_control.Text : txt_host_name.Text;
            TadbirAPI.SetTadbirOption(OPT_MOBILEAPP_WEBCONFIG_IPADDRESS, tIPAddressValue);
            IPAddress = tIPAddressValue;

            TadbirAPI.SetTadbirOption(OPT_MOBILEAPP_WEBCONFIG_PORTNUMBER, txt_port_number.Text);
            PortNumber = txt_port_number.Text;

            TadbirMessageBox.Show(null, "تنظیمات وب سرویس اندروید ذخیره شد.", "توجه", MessageBoxButtons.OK, null);
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Reaches the form because KeyPreview is set in the designer code.
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        #endregion

        #region Private Methods

        private string GetUserOption(int optionId)
        {
            StringBuilder builder = new StringBuilder(255);
            TadbirAPI.GetTadbirUserOption(optionId, DB_ADMIN, builder);
            return builder.ToString();
        }

        #endregion

        #region Properties

        public string Type { get; set; }

        public string IPAddress { get; set; }

        public string PortNumber { get; set; }

        #endregion

        private void cmb_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            ip_address_control.Enabled = cmb_type.SelectedIndex == 0;
            txt_host_name.Enabled = cmb_type.SelectedIndex == 1;
        }
    }
}
