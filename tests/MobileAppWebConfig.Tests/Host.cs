using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

// The forms' modal loops and the captured standard output are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileAppWebConfig.Tests
{
    /// <summary>
    /// Does what the host and its user would: runs a call that may open a modal form, and reads the
    /// messages that the host's message box writes to standard output.
    /// </summary>
    internal static class Host
    {
        /// <summary>
        /// Runs call; when a form opens, act is given it and must close it. Returns the form, or
        /// null when none opened; a form that act leaves open fails.
        /// </summary>
        public static Form Drive(Action call, Action<Form> act)
        {
            Form shown = null;
            ExceptionDispatchInfo failure = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                    if (open == null)
                        return;
                    if (shown != null)
                    {
                        failure = failure ?? ExceptionDispatchInfo.Capture(new InvalidOperationException("the form stayed open"));
                        open.Close();
                        return;
                    }
                    shown = open;
                    try
                    {
                        act(open);
                    }
                    catch (Exception ex)
                    {
                        failure = ExceptionDispatchInfo.Capture(ex);
                        open.Close();
                    }
                };
                timer.Start();
                call();
            }
            if (failure != null)
                failure.Throw();
            return shown;
        }

        public static string Output(Action call)
        {
            TextWriter original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                call();
            }
            finally
            {
                Console.SetOut(original);
            }
            return output.ToString();
        }
    }
}
