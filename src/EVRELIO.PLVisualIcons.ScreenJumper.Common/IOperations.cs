using EVRELIO.PLVisualIcons.ScreenJumper.Common.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities;

namespace EVRELIO.PLVisualIcons.ScreenJumper.Common
{
    /// <summary>
    /// Screenjumper operations interface
    /// </summary>
    public interface IOperations
    {
        /// <summary>
        /// Update screen list in screeenjumper definition mapping
        /// </summary>
        /// <param name="screenJumperParameter"></param>
        void UpdateScreenLists(ScreenJumperParameter screenJumperParameter);

        /// <summary>
        /// Collect error 
        /// </summary>
        /// <param name="screenJumperParameter"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        string CollectError(ScreenJumperParameter screenJumperParameter, string propertyName);
    }
}
