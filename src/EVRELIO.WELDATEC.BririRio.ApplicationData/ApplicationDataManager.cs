/*
 * Builds, for one variable class, a map from each variable's index to its user defined name,
 * reading the class collections of the WELDATECVariableManager singleton. GetUserDefNameDictionary
 * picks the collection by class, the Names overloads project it to index and name pairs, and the
 * pairs are copied into a new dictionary. The manager itself is a lazily created singleton reached
 * through Instance.
 */
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.WELDATEC.Common;
using System.Collections.Generic;
using System.Linq;

namespace EVRELIO.WELDATEC.BririRio.ApplicationData
{
    /// <summary>
    /// Application data of the open project: the user defined names of its variables.
    /// </summary>
    public class ApplicationDataManager
    {
        /// <summary>
        /// Created on the first read of Instance and reused after that; the private constructor
        /// leaves Instance as the only way to get one.
        /// </summary>
        private static ApplicationDataManager _instance;

        private ApplicationDataManager()
        {
        }

        public static ApplicationDataManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ApplicationDataManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// True when the application's service is disconnected; the designer then closes without asking.
        /// </summary>
        public bool IsServiceDisconnected { get; set; }

        /// <summary>
        /// The user defined names of the variables of a class, keyed by variable index.
        /// </summary>
        public Dictionary<int, string> GetUserDefNameDictionary(ClassType classType)
        {
            WELDATECVariableManager manager = WELDATECVariableManager.Instance;
            IEnumerable<KeyValuePair<int, string>> names;
            // Five classes hold boolean variables, three hold integer variables and nine hold
            // string variables. Each null-conditional turns a missing class object into a null
            // collection, which Names treats as empty.
            switch (classType)
            {
                case ClassType.TP_IN: names = Names(manager.TP_IN?.BooleanVariableCollection); break;
                case ClassType.Sio_INPUT: names = Names(manager.Sio_INPUT?.BooleanVariableCollection); break;
                case ClassType.Sio_OUTPUT: names = Names(manager.Sio_OUTPUT?.BooleanVariableCollection); break;
                case ClassType.Sio_ETHER: names = Names(manager.Sio_ETHER?.BooleanVariableCollection); break;
                case ClassType.Sio_FLAG: names = Names(manager.Sio_FLAG?.BooleanVariableCollection); break;
                case ClassType.TP_INT: names = Names(manager.TP_INT?.IntegerVariableCollection); break;
                case ClassType.Sio_TIMER: names = Names(manager.Sio_TIMER?.IntegerVariableCollection); break;
                case ClassType.Sio_COUNTER: names = Names(manager.Sio_COUNTER?.IntegerVariableCollection); break;
                case ClassType.TP_DECIMAL: names = Names(manager.TP_DECIMAL?.StringVariableCollection); break;
                case ClassType.TP_BARCODE: names = Names(manager.TP_BARCODE?.StringVariableCollection); break;
                case ClassType.TP_TIME_DATE: names = Names(manager.TP_TIME_DATE?.StringVariableCollection); break;
                case ClassType.Sio_SERIAL: names = Names(manager.Sio_SERIAL?.StringVariableCollection); break;
                case ClassType.Sio_BARCODE: names = Names(manager.Sio_BARCODE?.StringVariableCollection); break;
                case ClassType.Sio_BARCODE_MASTER: names = Names(manager.Sio_BARCODE_MASTER?.StringVariableCollection); break;
                case ClassType.Sio_BARCODELOG: names = Names(manager.Sio_BARCODELOG?.StringVariableCollection); break;
                case ClassType.Sio_TIME_DATE: names = Names(manager.Sio_TIME_DATE?.StringVariableCollection); break;
                case ClassType.Sio_MATCH_NO: names = Names(manager.Sio_MATCH_NO?.StringVariableCollection); break;
                // MassVariable and every class the galneras add end up here and give an empty
                // dictionary, not an error.
                default: names = Enumerable.Empty<KeyValuePair<int, string>>(); break;
            }
            // A new dictionary is made on each call, so changes the caller makes to it do not
            // reach the variable collections.
            Dictionary<int, string> dictionary = new Dictionary<int, string>();
            foreach (KeyValuePair<int, string> name in names)
            {
                // The indexer, unlike Add, keeps the last name for a repeated index: variables
                // with GenericName 3 named "A" and then "B" leave 3 mapped to "B".
                dictionary[name.Key] = name.Value;
            }
            return dictionary;
        }

        /// <summary>
        /// There is one overload per element type because the three collections differ in type. The
        /// projection is lazy and runs inside the caller's foreach, and a null collection yields no
        /// pairs.
        /// </summary>
        private static IEnumerable<KeyValuePair<int, string>> Names(IEnumerable<BooleanVariable> variables)
        {
            return (variables ?? Enumerable.Empty<BooleanVariable>()).Select(v => new KeyValuePair<int, string>(v.GenericName, v.UserDefinedName));
        }

        private static IEnumerable<KeyValuePair<int, string>> Names(IEnumerable<IntegerVariable> variables)
        {
            return (variables ?? Enumerable.Empty<IntegerVariable>()).Select(v => new KeyValuePair<int, string>(v.GenericName, v.UserDefinedName));
        }

        private static IEnumerable<KeyValuePair<int, string>> Names(IEnumerable<StringVariable> variables)
        {
            return (variables ?? Enumerable.Empty<StringVariable>()).Select(v => new KeyValuePair<int, string>(v.GenericName, v.UserDefinedName));
        }
    }
}
