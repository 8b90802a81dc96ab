namespace ElnoTra
{
    /// <summary>
    /// One row of the message list; no is the message's index in its folder.
    /// </summary>
    public class clsMessageHeader
    {
        public int no;
        public string szFrom;
        public string szSubject;
        public string szDate;
        public string szTO;
        public string szCC;
        public string szBCC;
        public string szATTSTAT;
    }

    public class ExMailHeaderClass
    {
    }
}
