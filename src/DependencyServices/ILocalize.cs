namespace MelviRia.DependencyServices
{
    /// <summary>
    /// Implemented by the platform: makes the language the current culture.
    /// </summary>
    public interface ILocalize
    {
        void SetLocale(string language);
    }
}
