namespace MelviRia.DependencyServices
{
    /// <summary>
    /// Implemented by the iOS platform: lays the whole app out in one direction.
    /// </summary>
    public interface IIOSFlowDirection
    {
        void SetLayoutRTL();

        void SetLayoutLTR();
    }
}
