using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;

namespace EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common.Interfaces
{
    /// <summary>
    /// Visual icon helper interface.
    /// </summary>
    public interface IGalneraHelper
    {
        /// <summary>
        /// Returns the current global string size.
        /// </summary>
        /// <returns>Returns the initial global string size.</returns>
        int GetGlobalStringSize();

        /// <summary>
        /// Returns a time unit enum value for the given index.
        /// </summary>
        /// <param name="index">Index for which value is requested</param>        
        TimespanUnit GetGlobalTimeSpanUnitValue(int index);

        /// <summary>
        /// Adds the used variable (e.g. Flag or UDN) to the Json generation.
        /// </summary>
        /// <param name="screenID">Screen id.</param>
        /// <param name="serializableWELDATECVariable">Serializable WELDATEC variable entry</param>
        string AddUsedVariable(long screenID, SerializableWELDATECVariable serializableWELDATECVariable);
    }
}
