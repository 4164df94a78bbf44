// Stand-in for Syncfusion.Licensing (not served by this registry). No key is valid here: a key is
// refused and nothing is unlocked.
using System;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
            Console.Error.WriteLine("Syncfusion licence: the key was not accepted; nothing is unlocked.");
        }
    }
}
