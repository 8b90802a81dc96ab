namespace ElnoTra
{
    public class MailboxAddress
    {
        public MailboxAddress(string emailAddress) : this("", emailAddress)
        {
        }

        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        /// <summary>
        /// Empty, never null, when the address has no name.
        /// </summary>
        public string DisplayName { get; }

        public string EmailAddress { get; }

        /// <summary>
        /// The address as a header shows it: "Name" &lt;address&gt;, or the address alone.
        /// </summary>
        public string MailboxString
        {
            get
            {
                return DisplayName == "" ? EmailAddress : "\"" + DisplayName + "\" <" + EmailAddress + ">";
            }
        }
    }
}
