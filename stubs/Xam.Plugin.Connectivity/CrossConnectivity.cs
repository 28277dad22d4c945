// Stand-in for the Xam.Plugin.Connectivity package, which is not served: connected while one of
// the machine's network interfaces other than loopback is up.
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new NetworkConnectivity();
    }

    class NetworkConnectivity : IConnectivity
    {
        public bool IsConnected => NetworkInterface.GetAllNetworkInterfaces().Any(n =>
            n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
    }
}
