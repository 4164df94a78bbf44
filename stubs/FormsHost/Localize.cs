// Stand-in for the phone's ILocalize: the chosen language becomes the current culture.
using System.Globalization;
using MelviRia.DependencyServices;

namespace FormsHost
{
    public class Localize : ILocalize
    {
        public void SetLocale(string language)
        {
            var culture = new CultureInfo(language);
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }
}
