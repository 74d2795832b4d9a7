/*
 * Records a variable as used by a given screen in the project's screen configuration, and supplies
 * fixed answers for global string size and time-span unit. GalneraHelper.AddUsedVariable finds the
 * screen through the shared ProjectManager.Instance, clears the variable's unit, then chooses a
 * per-class-type used-variable collection on that screen and adds the variable keyed by its index.
 * The returned string is empty unless no screen is found for the id. Common only provides a lazily
 * created shared instance of itself.
 */
using System.Linq;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common.Interfaces;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;

namespace EVRELIO.PLVisualIcons.GalneraUtility.Common
{
    public class Common
    {
        /// <summary>
        /// Holds the shared instance; stays null until Instance is first called.
        /// </summary>
        private static Common _instance;

        /// <summary>
        /// Public, so callers can still create separate instances besides the shared one.
        /// </summary>
        public Common()
        {
        }


        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static Common Instance()
        {
            if (_instance == null)
            {
                _instance = new Common();
            }
            return _instance;

        }
    }

    public class GalneraHelper : IGalneraHelper
    {
        public GalneraHelper()
        {
        }

        /// <summary>
        /// Returns an empty string when the screen exists, including when the class type matches no
        /// case and nothing is recorded; returns "Screen not Found" when screenID is not a key of
        /// the screen collection.
        /// </summary>
        public string AddUsedVariable(long screenID,
            SerializableWELDATECVariable serializableWELDATECVariable)
        {
            string result = string.Empty;
            Screen screen = null;
            // The key check guards the search below, which assumes an entry stored under screenID
            // also has ScreenId equal to screenID; if several values share that ScreenId, the
            // first in enumeration order is used.
            if (ProjectManager.Instance.ScreenConfiguration.ScreenCollection.ContainsKey(screenID))
            {
                screen = ProjectManager.Instance.ScreenConfiguration.ScreenCollection.Values
                    .Cast<Screen>().Where(x => x.ScreenId == screenID).ToList()[0];
            }
            // Cleared before the screen check, so the caller's variable loses its unit even when
            // the screen is not found, and the stored mapping never carries a unit.
            serializableWELDATECVariable.Unit = null;
            if (null != screen)
            {
                // Each ClassType selects the UsedVariables collection of the same name, and
                // WELDATECVariableIndex is the key; for example a TP_INT variable with index 5 is
                // added to UsedTP_INT under 5. Class types not listed fall through with no mapping
                // added.
                switch (serializableWELDATECVariable.WELDATECVariableClassType)
                {
                    case ClassType.TP_IN:
                        screen.UsedVariables.UsedTP_IN.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.TP_INT:
                        screen.UsedVariables.UsedTP_INT.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.TP_DECIMAL:
                        screen.UsedVariables.UsedTP_DECIMAL.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.TP_BARCODE:
                        screen.UsedVariables.UsedTP_BARCODE.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.TP_TIME_DATE:
                        screen.UsedVariables.UsedTP_TIME_DATE.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    // The Sio_ cases follow the same pattern as the TP_ cases above, one
                    // collection per class type.
                    case ClassType.Sio_INPUT:
                        screen.UsedVariables.UsedSio_INPUT.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_OUTPUT:
                        screen.UsedVariables.UsedSio_OUTPUT.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_ETHER:
                        screen.UsedVariables.UsedSio_ETHER.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_FLAG:
                        screen.UsedVariables.UsedSio_FLAG.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_TIMER:
                        screen.UsedVariables.UsedSio_TIMER.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_COUNTER:
                        screen.UsedVariables.UsedSio_COUNTER.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_SERIAL:
                        screen.UsedVariables.UsedSio_SERIAL.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_BARCODE:
                        screen.UsedVariables.UsedSio_BARCODE.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_BARCODE_MASTER:
                        screen.UsedVariables.UsedSio_BARCODE_MASTER.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_BARCODELOG:
                        screen.UsedVariables.UsedSio_BARCODELOG.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_TIME_DATE:
                        screen.UsedVariables.UsedSio_TIME_DATE.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                    case ClassType.Sio_MATCH_NO:
                        screen.UsedVariables.UsedSio_MATCH_NO.AddVariableMapping(
                            serializableWELDATECVariable.WELDATECVariableIndex, serializableWELDATECVariable);
                        break;
                }
            }
            else
            {
                // Reported through the return value rather than an exception, so callers must
                // check for a non-empty string.
                result = "Screen not Found";
            }
            return result;
        }

        /// <summary>
        /// Returns 0 regardless of project configuration.
        /// </summary>
        public int GetGlobalStringSize()
        {
            return 0;
        }

        /// <summary>
        /// Ignores index and returns SECOND for every value, including negative or out-of-range
        /// indexes.
        /// </summary>
        public TimespanUnit GetGlobalTimeSpanUnitValue(int index)
        {
            return TimespanUnit.SECOND;
        }
    }
}
