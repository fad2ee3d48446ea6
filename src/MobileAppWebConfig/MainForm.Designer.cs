using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MobileAppWebConfig
{
    partial class MainForm
    {
        #region Fields

        private TextBox txt_port_number;
        private Label lbl_port_number;
        private Button btn_save;
        private ComboBox cmb_type;
        private Label lbl_type;
        private MobileAppWebConfigController.IPAddressControl ip_address_control;
        private Label lbl_ip_address;
        private TextBox txt_host_name;
        private Label lbl_host_name;

        #endregion

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txt_port_number = new System.Windows.Forms.TextBox();
            this.lbl_port_number = new System.Windows.Forms.Label();
            this.btn_save = new System.Windows.Forms.Button();
            this.cmb_type = new System.Windows.Forms.ComboBox();
            this.lbl_type = new System.Windows.Forms.Label();
            this.lbl_ip_address = new System.Windows.Forms.Label();
            this.txt_host_name = new System.Windows.Forms.TextBox();
            this.lbl_host_name = new System.Windows.Forms.Label();
            this.ip_address_control = new MobileAppWebConfigController.IPAddressControl();
            this.SuspendLayout();
            // 
            // txt_port_number
            // 
            this.txt_port_number.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txt_port_number.Location = new System.Drawing.Point(281, 52);
            this.txt_port_number.Name = "txt_port_number";
            this.txt_port_number.Size = new System.Drawing.Size(53, 20);
            this.txt_port_number.TabIndex = 1;
            this.txt_port_number.Text = "8080";
            this.txt_port_number.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lbl_port_number
            // 
            this.lbl_port_number.AutoSize = true;
            this.lbl_port_number.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_port_number.Location = new System.Drawing.Point(280, 32);
            this.lbl_port_number.Name = "lbl_port_number";
            this.lbl_port_number.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_port_number.Size = new System.Drawing.Size(34, 13);
            this.lbl_port_number.TabIndex = 3;
            this.lbl_port_number.Text = "Port :";
            // 
            // btn_save
            // 
            this.btn_save.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_save.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_save.Location = new System.Drawing.Point(259, 136);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.TabIndex = 6;
            this.btn_save.Text = "ذخیره";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // cmb_type
            // 
            this.cmb_type.FormattingEnabled = true;
            this.cmb_type.Location = new System.Drawing.Point(10, 51);
            this.cmb_type.Margin = new System.Windows.Forms.Padding(2);
            this.cmb_type.Name = "cmb_type";
            this.cmb_type.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmb_type.Size = new System.Drawing.Size(68, 24);
            this.cmb_type.TabIndex = 7;
            this.cmb_type.SelectedIndexChanged += new System.EventHandler(this.cmb_type_SelectedIndexChanged);
            // 
            // lbl_type
            // 
            this.lbl_type.AutoSize = true;
            this.lbl_type.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_type.Location = new System.Drawing.Point(10, 32);
            this.lbl_type.Name = "lbl_type";
            this.lbl_type.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_type.Size = new System.Drawing.Size(38, 13);
            this.lbl_type.TabIndex = 8;
            this.lbl_type.Text = "Type :";
            // 
            // lbl_ip_address
            // 
            this.lbl_ip_address.AutoSize = true;
            this.lbl_ip_address.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_ip_address.Location = new System.Drawing.Point(81, 32);
            this.lbl_ip_address.Name = "lbl_ip_address";
            this.lbl_ip_address.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_ip_address.Size = new System.Drawing.Size(66, 13);
            this.lbl_ip_address.TabIndex = 10;
            this.lbl_ip_address.Text = "IP Address :";
            // 
            // txt_host_name
            // 
            this.txt_host_name.Location = new System.Drawing.Point(10, 109);
            this.txt_host_name.Name = "txt_host_name";
            this.txt_host_name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_host_name.Size = new System.Drawing.Size(322, 21);
            this.txt_host_name.TabIndex = 11;
            // 
            // lbl_host_name
            // 
            this.lbl_host_name.AutoSize = true;
            this.lbl_host_name.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_host_name.Location = new System.Drawing.Point(10, 91);
            this.lbl_host_name.Name = "lbl_host_name";
            this.lbl_host_name.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_host_name.Size = new System.Drawing.Size(66, 13);
            this.lbl_host_name.TabIndex = 12;
            this.lbl_host_name.Text = "Host Name :";
            // 
            // ip_address_control
            // 
            this.ip_address_control.Location = new System.Drawing.Point(83, 51);
            this.ip_address_control.Name = "ip_address_control";
            this.ip_address_control.Size = new System.Drawing.Size(192, 21);
            this.ip_address_control.TabIndex = 9;
            this.ip_address_control.Text = "0.0.0.0";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 171);
            this.Controls.Add(this.lbl_host_name);
            this.Controls.Add(this.txt_host_name);
            this.Controls.Add(this.lbl_ip_address);
            this.Controls.Add(this.ip_address_control);
            this.Controls.Add(this.lbl_type);
            this.Controls.Add(this.cmb_type);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.lbl_port_number);
            this.Controls.Add(this.txt_port_number);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MainForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "پیکربندی وب سرویس اندروید";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
