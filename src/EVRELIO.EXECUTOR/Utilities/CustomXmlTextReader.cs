using System.IO;
using System.Xml;

namespace EVRELIO.EXECUTOR.Utilities
{
    /// <summary>
    /// Reader of the executor XML files. Character checking stays off, so values received from
    /// the controller (barcodes with control characters) read back as they were written.
    /// </summary>
    public class CustomXmlTextReader : XmlTextReader
    {
        public CustomXmlTextReader(TextReader reader)
            : base(reader)
        {
            Normalization = false;
        }
    }
}
