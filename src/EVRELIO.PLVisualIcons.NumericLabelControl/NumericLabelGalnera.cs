using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;

namespace EVRELIO.PLVisualIcons.NumericLabelControl.FendeTec
{
    /// <summary>
    /// Class representing the NumericLabel Galnera.
    /// </summary>
    public class NumericLabelGalnera
    {
        /// <summary>
        /// Static method to create an instance of the Galnera
        /// </summary>
        /// <param name="isEditMode">Mode in which the galnera runs</param>
        public static IGalnera CreateInstance(bool isEditMode)
        {
            if (isEditMode)
            {
                return new EditMode.NumericLabelEditGalnera();
            }
            return new RunMode.NumericLabelRunGalnera();
        }
    }
}
