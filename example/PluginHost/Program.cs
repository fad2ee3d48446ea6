using System;
using DotNetPluginCommon;

namespace PluginHost
{
    /// <summary>
    /// Loads the plug-in as the host would and prints what it tells the host; "about", "config", or
    /// a command number with its parameter string then runs that call and prints what it returned.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            ITadbirPluginInterface plugin = new MobileAppWebConfig.MobileAppWebConfig();
            string commandText, commandDesc;
            plugin.QueryCommand(0, out commandText, out commandDesc);

            Console.WriteLine("Name: " + plugin.GetPluginName());
            Console.WriteLine("Description: " + plugin.GetPluginDescription());
            Console.WriteLine("GUID: " + plugin.GetPluginGuid());
            Console.WriteLine("API version: " + plugin.GetAPIVersion());
            Console.WriteLine("Command 0: " + commandText);

            if (args.Length == 0)
                return;

            bool result;
            if (args[0] == "about")
                result = plugin.ExecuteAbout(-1);
            else if (args[0] == "config")
                result = plugin.ExecuteConfig(0);
            else
                result = plugin.ExecuteCommand(int.Parse(args[0]), args.Length > 1 ? args[1] : "");
            Console.WriteLine("Returned: " + result);
        }
    }
}
