// Stand-in for the monitored systems' own interfaces, which can't be had here: WS-Management, the
// remote shell, the remote command channel, the legacy system query and the logon to a server's
// shares. It is none of them: only pages past a hidden string reach these classes, and no host
// here serves them, so each call says that it is not available.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace cyvatro.net
{
    /// <summary>
    /// A WS-Management session with one system, under the given account.
    /// </summary>
    public class WsManSession : IDisposable
    {
        private readonly string system;

        public WsManSession(string system, string user, string password)
        {
            this.system = system;
        }

        /// <summary>Asks the system who it is; false when it does not answer.</summary>
        public bool TryIdentify(out string identity)
        {
            identity = string.Empty;
            return false;
        }

        public void EnumerateStrings(int maxElements, out List<string> results, string query, string resourceNamespace, string target)
        {
            throw new NotSupportedException("WS-Management is not available for " + system + ".");
        }

        /// <summary>Runs a method of a class on the system; false when it does not answer.</summary>
        public bool TryInvoke(out string result, string method, string query, string lookFor)
        {
            result = string.Empty;
            return false;
        }

        /// <summary>The value of one property in an enumerated item.</summary>
        public static string ExtractValue(string item, string property)
        {
            throw new NotSupportedException("WS-Management is not available.");
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Runs a command on a system through its remote shell.
    /// </summary>
    public static class RemoteShell
    {
        public static StringBuilder Execute(string system, string user, string password, string command, int timeout)
        {
            throw new NotSupportedException("The remote shell of " + system + " is not available.");
        }
    }

    /// <summary>
    /// Runs a command on a system through its remote command channel.
    /// </summary>
    public static class RemoteCommandRunner
    {
        public static StringBuilder RunCommand(string system, string user, string password, string command, int timeout)
        {
            throw new NotSupportedException("The remote command channel of " + system + " is not available.");
        }
    }

    /// <summary>
    /// Reads a system's description from a system that has no WS-Management.
    /// </summary>
    public class LegacyServerInfoQuery
    {
        public void GetSystemInfo(string system, string user, string password, out string description, out string contact,
            out string location, out string manufacturer, out string totalMemory, out string operatingSystem,
            out ArrayList logicalVolumes, out string cpuUsage, out string memoryUsage, out DateTime lastRestarted, out int networkSpeed)
        {
            throw new NotSupportedException("The system query of " + system + " is not available.");
        }

        public void GetServerInfo(string system, string user, string password, out string operatingSystem, out string manufacturer,
            out string model, out string processorBrand, out string memorySize, out string cpuCount, out ArrayList invalidServices,
            out string hardwareKey, out string osName, out DateTime scanDate, out int status)
        {
            throw new NotSupportedException("The system query of " + system + " is not available.");
        }
    }

    /// <summary>
    /// Logs on to a server's shares.
    /// </summary>
    public static class ServerLogon
    {
        public static void Logon(string system, bool persistent)
        {
            throw new NotSupportedException("The logon to " + system + " is not available.");
        }
    }
}
