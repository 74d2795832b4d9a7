using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using System.ComponentModel;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen
{
    /// <summary>
    /// The outcome of importing or exporting one screen.
    /// </summary>
    public class ImportExportScreenStatus
    {
        public string Entity { get; set; }

        public string ScreenName
        {
            get { return Entity; }
        }

        public ImportExport Status { get; set; }
    }

    /// <summary>
    /// The outcome of importing or exporting one project.
    /// </summary>
    public class ImportExportProjectStatus
    {
        public string Entity { get; set; }

        public ImportExport Status { get; set; }

        /// <summary>
        /// The status as the enum's localized text.
        /// </summary>
        public string StatusText
        {
            get { return TypeDescriptor.GetConverter(typeof(ImportExport)).ConvertToString(Status); }
        }
    }
}
