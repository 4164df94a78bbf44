// Stand-in for Microsoft.AppCenter.Crashes (not served by this registry): a tracked error is
// written to standard error instead of being sent to App Center.
using System;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception)
        {
            Console.Error.WriteLine($"TrackError: {exception.GetType().Name}: {exception.Message}");
        }
    }
}
