/*
 * Builds a new IGalnera on each call to CreateInstance: the edit-mode implementation when
 * isEditMode is true, otherwise the run-mode one.
 */
namespace EVRELIO.PLVisualIcons.InputBoxControl.FendeTec
{
    public class InputBoxGalnera
    {
        public InputBoxGalnera() { }

        public static EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IGalnera CreateInstance(bool isEditMode)
        {
            // Any false value, the default included, selects run mode; no instance is cached
            // between calls.
            if (isEditMode)
                return new EditMode.InputBoxEditGalnera();
            else
                return new RunMode.InputBoxRunGalnera();
        }
    }
}
