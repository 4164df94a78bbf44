// Stand-in for Xamarin.Essentials' Connectivity (served, but it throws off a device): the device's
// network state, Internet until it is switched, raising ConnectivityChanged when it is.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None, Internet
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;

        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        /// <summary>The device gains or loses its network (the host's "network" command, or a test).</summary>
        public static void Switch(NetworkAccess access)
        {
            NetworkAccess = access;
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access));
        }
    }
}
