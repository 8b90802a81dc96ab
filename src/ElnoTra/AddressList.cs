using System.Collections.Generic;

namespace ElnoTra
{
    /// <summary>
    /// The addresses of one header (From, To, Cc or Bcc), in header order.
    /// </summary>
    public class AddressList : List<MailboxAddress>
    {
    }
}
