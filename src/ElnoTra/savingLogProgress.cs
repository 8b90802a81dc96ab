namespace ElnoTra
{
    /// <summary>
    /// One row of an export log: the list columns show these fields by name.
    /// </summary>
    public class savingLogProgress
    {
        public string mailbox_name;
        public string folder_path;
        public int loaded_message_count;
        public int saved_message_count;
    }
}
