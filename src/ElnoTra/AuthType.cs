/*
 * Enumerates authentication mechanism names, each pinned to a fixed integer value.
 */
namespace ElnoTra
{
    public enum AuthType
    {
        Plain = 0,
        APOP = 1,
        LOGIN = 2,
        CRAM_MD5 = 3,
        DIGEST_MD5 = 4
    }
}
