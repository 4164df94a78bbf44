namespace MelviRia.OnlineServices
{
    /// <summary>
    /// Every answer of the online service.
    /// </summary>
    public class Metadata<T>
    {
        public bool IsError { get; set; }

        public T Result { get; set; }
    }
}
