// Stand-in for the vendor's licence server, which can't be had here: it refuses every
// activation.
namespace LicenseServer
{
    public static class ActivationServer
    {
        /// <summary>
        /// Asks the server to activate the serial number for the product; false, with the
        /// server's reason, when it refuses.
        /// </summary>
        public static bool Activate(string product, string serialNumber, out string reason)
        {
            reason = "The licence server refused the activation of this serial number.";
            return false;
        }
    }
}
