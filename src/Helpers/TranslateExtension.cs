using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Helpers
{
    /// <summary>
    /// {i18n:Translate Key}: the string of AppResources in the saved language; a missing key shows
    /// the key. The service provider is not used, so code may pass null.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("MelviRia.Resources.AppResources", typeof(TranslateExtension).GetTypeInfo().Assembly);

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return ResourceManager.GetString(Text, new CultureInfo(Settings.CurrentLanguage)) ?? Text;
        }
    }
}
