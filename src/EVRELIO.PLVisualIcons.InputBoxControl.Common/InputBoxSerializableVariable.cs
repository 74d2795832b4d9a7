/*
 * Groups an input box's variable, string, option, validation and access settings, plus a nullable
 * backup flag, into one JSON shape built on SerializableVariableMappingBase. Each section object
 * is created when its field is initialized, so a new instance serializes every section as an
 * object rather than null unless a setter replaces it.
 */
using System;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

using Newtonsoft.Json;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class InputBoxSerializableVariable : SerializableVariableMappingBase
    {
        #region Variables

        private InputboxSerializableVariableMapping _InputboxSerializableVariableMapping = new InputboxSerializableVariableMapping();

        private InputboxSerializableStringMapping _InputboxSerializableStringMapping = new InputboxSerializableStringMapping();

        private InputBoxSerializableOption _InputboxSerializableOption = new InputBoxSerializableOption();

        private InputBoxSerializableAccess _InputboxSerializableAccess = new InputBoxSerializableAccess();

        private InputboxSerializableValidation _InputboxSerializableValidation = new InputboxSerializableValidation();

        private Nullable<bool> _shouldBackUpVar;
        #endregion Variables

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public InputBoxSerializableVariable()
        {}

        #endregion Constructor

        #region Property
        /// <summary>
        /// Only "variable" is left out of the JSON when null. The string, option, validation and
        /// access sections use the default null handling and are written as null if set to null.
        /// </summary>
        [JsonProperty("variable", NullValueHandling = NullValueHandling.Ignore)]
        public InputboxSerializableVariableMapping InputboxSerializableVariableMapping
        {
            get => _InputboxSerializableVariableMapping;
            set => _InputboxSerializableVariableMapping = value;
        }

        [JsonProperty("string")]
        public InputboxSerializableStringMapping InputboxSerializableStringMapping
        {
            get => _InputboxSerializableStringMapping;
            set => _InputboxSerializableStringMapping = value;
        }

        [JsonProperty("option")]
        public InputBoxSerializableOption InputboxSerializableOption
        {
            get => _InputboxSerializableOption;
            set => _InputboxSerializableOption = value;
        }

        [JsonProperty("validation")]
        public InputboxSerializableValidation InputboxSerializableValidation
        {
            get => _InputboxSerializableValidation;
            set => _InputboxSerializableValidation = value;
        }

        /// <summary>
        /// Access
        /// </summary>
        [JsonProperty("access")]
        public InputBoxSerializableAccess InputboxSerializableAccess
        {
            get => _InputboxSerializableAccess;
            set => _InputboxSerializableAccess = value;
        }

        /// <summary>
        /// As a nullable value it starts as null and, with default null handling, serializes as
        /// "shouldBackUp": null until a value is set.
        /// </summary>
        [JsonProperty("shouldBackUp")]
        public Nullable<bool> ShouldBackUpVar
        {
            get => _shouldBackUpVar;
            set => _shouldBackUpVar = value;
        }
        #endregion Property
    }
}
