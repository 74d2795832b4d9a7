using System;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
namespace EVRELIO.PLVisualIcons.DateTime.FendeTec
{
    /// <summary>
    /// Class to get the GalneRa object.
    /// Is used for creation of GalneRa.
    /// </summary>
    public class DateTimeGalnera
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DateTimeGalnera()
        {
        }

        #endregion

        #region IGalnera

        /// <summary>
        /// Creates an instance of galnera object based on edit mode.        
        /// </summary>
        /// <param name="isEditMode">To tell whether edit or run mode</param>
        /// <returns>Galnera usercontrol which will be embedded in the ifFACe Galnera</returns>
        public static IGalnera CreateInstance(bool isEditMode)
        {
            if (isEditMode)
            {
                return new EVRELIO.PLVisualIcons.DateTime.FendeTec.EditMode.DateTimeEditGalnera();
            }
            else
            {
                return new EVRELIO.PLVisualIcons.DateTime.FendeTec.RunMode.DateTimeRunGalnera();
            }
        }

        #endregion
    }
}
