/*
 * Declares two delegate shapes keyed on a class type: one checks a text input and returns a
 * validation status, the other announces a class selection.
 */
#region References

using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.WELDATEC.Common;

#endregion

namespace EVRELIO.PLVisualIcons.GalneraUtility.Common
{
    public delegate CommonGalneraValidationStatus ValidateVariableIndexEventHandler(ClassType classType, string genericInput);
    /// <summary>
    /// Class selected event handler delegate.
    /// </summary>
    /// <param name="classType"></param>
    public delegate void ClassSelectedEventHandler(ClassType classType);
}
