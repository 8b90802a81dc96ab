/*
 * Lists content disposition kinds; the last two skip ahead to the values 30 and 40.
 */
namespace ElnoTra
{
    public enum ContentDisposition_enum
    {
        Attachment = 0,
        Inline = 1,
        NotSpecified = 30,
        Unknown = 40
    }
}
