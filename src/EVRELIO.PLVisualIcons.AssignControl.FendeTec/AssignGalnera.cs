/*
 * Chooses which IGalnera implementation to build: the edit-mode assign galnera when isEditMode is
 * true, otherwise the run-mode one.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
namespace EVRELIO.PLVisualIcons.AssignControl.FendeTec
{
    public class AssignGalnera
    {
        public static IGalnera CreateInstance(bool isEditMode)
        {
            if (isEditMode)
            {
                return new EditMode.AssignEditGalnera();
            }
            else
            {
                return new RunMode.AssignRunGalnera();
            }
        }
    }
}
