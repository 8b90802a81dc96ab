namespace ElnoTra
{
    /// <summary>
    /// The underscore stands for the '/' of the MIME type and the rest for '-': Application_octet_stream
    /// is "application/octet-stream".
    /// </summary>
    public enum MediaType_enum
    {
        Text_plain,
        Text_html,
        Application_octet_stream,
        Multipart_mixed
    }
}
