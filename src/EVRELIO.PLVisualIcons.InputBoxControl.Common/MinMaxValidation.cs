/*
 * Declares no members, so Json.NET writes an instance as an empty object.
 */
using Newtonsoft.Json;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class MinMaxValidation
    {
        #region Properties


        #endregion

    }
}
