// Stand-in for the accounting host's plug-in SDK (not the host's own code). The host's values come
// from environment settings, read on every call: HOST_WORKSPACE (OLE DB connection string),
// HOST_FPID, HOST_USER_ID, and HOST_OPTIONS (a text file of "id=value" lines; by default
// options.txt beside this assembly).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DotNetPluginCommon
{
    public static class TadbirAPI
    {
        private static string Setting(string name, string defaultValue)
        {
            return Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }

        private static string OptionsFile
        {
            get { return Setting("HOST_OPTIONS", Path.Combine(Path.GetDirectoryName(typeof(TadbirAPI).Assembly.Location), "options.txt")); }
        }

        public static void GetWorkspaceConnectionStr(StringBuilder builder)
        {
            builder.Append(Setting("HOST_WORKSPACE", "Provider=SQLOLEDB;Data Source=127.0.0.1,1433;Initial Catalog=Workspace;User ID=host;Password=host"));
        }

        public static int GetCurrentFPId()
        {
            return int.Parse(Setting("HOST_FPID", "1"));
        }

        public static int GetLoggedOnUserId()
        {
            return int.Parse(Setting("HOST_USER_ID", "1"));
        }

        public static void GetTadbirUserOption(int optionId, int userId, StringBuilder builder)
        {
            foreach (string line in File.ReadAllLines(OptionsFile))
                if (line.StartsWith(optionId + "="))
                    builder.Append(line.Substring(line.IndexOf('=') + 1));
        }

        public static void SetTadbirOption(int optionId, string value)
        {
            var lines = new List<string>(File.ReadAllLines(OptionsFile));
            lines.RemoveAll(line => line.StartsWith(optionId + "="));
            lines.Add(optionId + "=" + value);
            File.WriteAllLines(OptionsFile, lines);
        }
    }
}
