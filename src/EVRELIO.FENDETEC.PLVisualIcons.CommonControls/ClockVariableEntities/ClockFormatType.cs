/*
 * Two printf-style clock patterns, each two zero-padded two-digit numbers joined by a colon or a
 * dot.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ClockVariableEntities
{
    public class ClockFormatType
    {
        public ClockFormatType() { }
        #region Public Static Members
        public static readonly string Clock_FORMAT_1 = "%02d:%02d";
        public static readonly string Clock_FORMAT_2 = "%02d.%02d";        
        #endregion
    }    
}
