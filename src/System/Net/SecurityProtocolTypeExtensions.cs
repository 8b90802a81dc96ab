/*
 * Supplies SecurityProtocolType constants for TLS 1.2, TLS 1.1 and the system default by casting
 * raw integers to the enum.
 */
using System.Security.Authentication;
using System.Net;


namespace System.Net
{
    public static class SecurityProtocolTypeExtensions
    {
        public const SecurityProtocolType Tls12 = (SecurityProtocolType)0xc00;
        public const SecurityProtocolType Tls11 = (SecurityProtocolType)0x300;

        /// <summary>
        /// Zero sets no protocol flag, so combining it with another value by bitwise OR leaves that
        /// value unchanged.
        /// </summary>
        public const SecurityProtocolType SystemDefault = (SecurityProtocolType)0;
    }
}
