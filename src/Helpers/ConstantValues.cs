namespace MelviRia.Helpers
{
    public static class ConstantValues
    {
        /// <summary>
        /// The online service: the stand-in in stubs/CouponService on this machine.
        /// </summary>
        public const string TeltenoServiceUrl = "http://localhost:5080";
    }
}
