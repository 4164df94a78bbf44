/*
 * Keeps the app's language, the sign-in state, the merchant's mail, name and serialized record,
 * and the saved cards in the device's settings store through CrossSettings, so they survive
 * restarts. Each getter gives a default while nothing is stored yet, and each setter writes at
 * once. The key of each value is its property's name from nameof, so renaming a property would
 * leave values saved under the old name unread.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace MelviRia.Helpers
{
    /// <summary>
    /// Values kept on the device between starts.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Read from CrossSettings on every access rather than held in a field.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        public static string CurrentLanguage
        {
            // A first start gives "en". TranslateExtension and the view models build a CultureInfo
            // from this value.
            get => AppSettings.GetValueOrDefault(nameof(CurrentLanguage), "en");
            set => AppSettings.AddOrUpdateValue(nameof(CurrentLanguage), value);
        }

        public static bool IsLoggedIn
        {
            get => AppSettings.GetValueOrDefault(nameof(IsLoggedIn), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsLoggedIn), value);
        }

        public static string Mail
        {
            get => AppSettings.GetValueOrDefault(nameof(Mail), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(Mail), value);
        }

        public static string Name
        {
            get => AppSettings.GetValueOrDefault(nameof(Name), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(Name), value);
        }

        public static string SerializedMerchant
        {
            get => AppSettings.GetValueOrDefault(nameof(SerializedMerchant), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(SerializedMerchant), value);
        }

        /// <summary>
        /// The saved payment cards, as JSON.
        /// </summary>
        public static string SerializedPaymentMethods
        {
            // The default "[]" makes a first read deserialize to an empty list rather than null,
            // which AddNewCardPageViewModel relies on when it adds a card.
            get => AppSettings.GetValueOrDefault(nameof(SerializedPaymentMethods), "[]");
            set => AppSettings.AddOrUpdateValue(nameof(SerializedPaymentMethods), value);
        }
    }
}
