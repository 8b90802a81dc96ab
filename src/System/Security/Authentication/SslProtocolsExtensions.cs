/*
 * Supplies SslProtocols constants for TLS 1.2 and 1.1 by casting raw integers to the enum.
 */
namespace System.Security.Authentication
{
    public static class SslProtocolsExtensions
    {
        public const SslProtocols Tls12 = (SslProtocols)0xc00;
        public const SslProtocols Tls11 = (SslProtocols)0x300;
    }
}
