/*
 * Selects the transfer encoding that MimeEntity.ToPart gives a single part.
 */
namespace ElnoTra
{
    public enum ContentTransferEncoding_enum
    {
        QuotedPrintable,
        Base64
    }
}
