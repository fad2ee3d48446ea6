// Stand-in for the accounting host's plug-in SDK (not the host's own code): a plain about box
// with the plug-in's name and description.
using System.Windows.Forms;

namespace DotNetPluginCommon
{
    public class PluginAboutForm : Form
    {
        public PluginAboutForm(ITadbirPluginInterface plugin)
        {
            Text = plugin.GetPluginName();
            Controls.Add(new Label { Text = plugin.GetPluginDescription(), Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        }
    }
}
