using EVRELIO.PLVisualIcons.SwitchControl.FendeTec.EditMode;
using EVRELIO.PLVisualIcons.SwitchControl.FendeTec.RunMode;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;

namespace EVRELIO.PLVisualIcons.SwitchControl.FendeTec
{
    /// <summary>
    /// SwitchGalnera
    /// </summary>
    public class SwitchGalnera
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SwitchGalnera()
        {
        }

        /// <summary>
        /// Create the instance
        /// </summary>
        /// <param name="isEditMode">Specifies Edit Mode</param>
        /// <returns>Object of IGalnera</returns>
        public static IGalnera CreateInstance(bool isEditMode)
        {
            if (isEditMode == true)
            {
                return new SwitchEditGalnera();
            }
            return new SwitchRunGalnera();
        }
    }
}
