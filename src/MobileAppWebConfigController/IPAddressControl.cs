/*
 * Edits an IPv4 address as four side-by-side text boxes with dot labels between them. Text joins
 * the boxes with dots or splits a string at its dots into them. Each box's TextChanged passes
 * through OnFieldTextChanged, which raises FieldChanged with that box's index when its text is a
 * whole number.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MobileAppWebConfigController
{
    /// <summary>
    /// Four number boxes for a dotted IPv4 address; Text reads and writes the whole address.
    /// </summary>
    public class IPAddressControl : UserControl
    {
        #region Fields

        private readonly TextBox[] fields = new TextBox[4];

        #endregion

        #region Constructor

        public IPAddressControl()
        {
            // Each box sits at x = i * 48 (0, 48, 96, 144). Each dot label sits 10 pixels before
            // its box (38, 86, 134), inside the 12-pixel gap.
            int fieldWidth = 36;
            for (int i = 0; i < fields.Length; i++)
            {
                // This per-iteration copy is needed because a lambda capturing i would see 4 after
                // the loop and index past the array.
                int field = i;
                fields[i] = new TextBox
                {
                    Location = new Point(i * (fieldWidth + 12), 0),
                    Size = new Size(fieldWidth, 20),
                    MaxLength = 3,
                    TextAlign = HorizontalAlignment.Center
                };
                fields[i].TextChanged += (sender, e) => OnFieldTextChanged(field);
                Controls.Add(fields[i]);

                if (i > 0)
                    Controls.Add(new Label { Text = ".", Location = new Point(i * (fieldWidth + 12) - 10, 4), AutoSize = true });
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the field's index (0 to 3) and its number when one of the four numbers changes.
        /// </summary>
        public event EventHandler<FieldChangedEventArgs> FieldChanged;

        private void OnFieldTextChanged(int field)
        {
            int value;
            // Nothing is raised when there is no subscriber or when the text is empty or not a
            // number. There is no 0 to 255 check, so 999 is reported as is.
            if (FieldChanged != null && int.TryParse(fields[field].Text, out value))
                FieldChanged(this, new FieldChangedEventArgs(field, value));
        }

        #endregion

        #region Properties

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return string.Join(".", Array.ConvertAll(fields, f => f.Text));
            }
            set
            {
                // "10.0.1" fills the boxes with 10, 0 and 1 and clears the fourth. Parts past the
                // fourth are dropped, and null clears all four boxes.
                string[] parts = (value ?? "").Split('.');
                for (int i = 0; i < fields.Length; i++)
                    fields[i].Text = i < parts.Length ? parts[i] : "";
            }
        }

        #endregion
    }
}
