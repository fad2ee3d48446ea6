// Stand-in for the accounting host's plug-in SDK (not the host's own code): instead of a dialog,
// each message goes to standard output as "caption: text", and the answer is OK.
using System;
using System.Windows.Forms;

namespace DotNetPluginCommon
{
    public static class TadbirMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(null, text, "", MessageBoxButtons.OK, null);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, object options)
        {
            Console.WriteLine("{0}: {1}", caption, text);
            return DialogResult.OK;
        }
    }
}
