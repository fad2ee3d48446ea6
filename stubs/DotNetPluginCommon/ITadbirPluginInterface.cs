// Stand-in for the accounting host's plug-in SDK (not the host's own code): the plug-in contract
// and the permission enums, with only the members this plug-in uses.
using System;

namespace DotNetPluginCommon
{
    public interface ITadbirPluginInterface
    {
        string GetPluginDescription();
        string GetPluginName();
        Guid GetPluginGuid();
        bool DisplaysAbout(int nCommandIndex);
        bool DisplaysConfig(int nCommandIndex);
        bool ExecuteAbout(int nCommandIndex);
        bool QueryCommand(int nCommandIndex, out string strCommandText, out string strCommandDesc);
        bool ExecuteCommand(int nCommandIndex, string strParamater);
        bool ExecuteConfig(int nCommandIndex);
        string GetAPIVersion();
        bool GetDebugMode();
        bool QueryRequiredPermissions(int nCommandIndex, int nQueryIndex, out TadbirSubsystem nSys, out TadbirForm nForm, out TadbirRight nPermissions);
    }

    public enum TadbirSubsystem { TS_SubSys_Extra_Fundamental }

    public enum TadbirForm { TF_Ext_MobileAppWebConfig }

    public enum TadbirRight { TR_Perm_Read }
}
