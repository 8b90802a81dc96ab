// Stand-in for Aspose.Email's licence, which needs a paid licence and is not used here: it
// accepts no licence.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("No licence is accepted here.");
        }
    }

    /// <summary>
    /// The formats that MapiMessage.Save writes besides its own (.msg).
    /// </summary>
    public class SaveOptions
    {
        public static readonly SaveOptions DefaultEml = new SaveOptions();
        public static readonly SaveOptions DefaultHtml = new SaveOptions();
    }
}
