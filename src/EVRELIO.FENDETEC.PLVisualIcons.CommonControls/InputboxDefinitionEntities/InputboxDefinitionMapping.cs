/*
 * Holds an input box's caption, unit and preview input, which a view can bind to through
 * INotifyPropertyChanged. Every setter raises PropertyChanged, even when the value has not
 * changed. Validation runs through IDataErrorInfo and covers only DummyInput. The indexer writes
 * the localised error into DefinitionErroCollection, and IsValid works by calling that indexer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EVRELIO.WELDATEC.Localization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.InputboxDefinitionEntities
{
    /// <summary>
    /// Definition of an input box: caption, unit and the text shown in the input field.
    /// </summary>
    public class InputboxDefinitionMapping : INotifyPropertyChanged, ICloneable, IDataErrorInfo
    {
        /// <summary>
        /// A localisation key, not message text: the indexer passes it to
        /// LocalizationManager.GetString.
        /// </summary>
        public const string DUMMY_INPUT_CANNOT_BE_EMPTY = "DUMMY_INPUT_CANNOT_BE_EMPTY";

        private string _caption = string.Empty;
        private string _unit = string.Empty;
        /// <summary>
        /// It starts as "0" rather than empty, so a newly created definition already passes
        /// validation.
        /// </summary>
        private string _dummyInput = "0";

        public event PropertyChangedEventHandler PropertyChanged;

        public string Caption { get => _caption; set { _caption = value; OnPropertyChanged(nameof(Caption)); } }

        public string Unit { get => _unit; set { _unit = value; OnPropertyChanged(nameof(Unit)); } }

        public string DummyInput { get => _dummyInput; set { _dummyInput = value; OnPropertyChanged(nameof(DummyInput)); } }

        /// <summary>
        /// Excluded from XML, so the errors are rebuilt by validation after loading and are not
        /// restored from the file.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, List<string>> DefinitionErroCollection { get; set; } = new Dictionary<string, List<string>>();

        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, List<string>> DefinitionWarningCollection { get; set; } = new Dictionary<string, List<string>>();

        /// <summary>
        /// Reading IsValid runs the indexer, so it also refreshes DefinitionErroCollection as a
        /// side effect.
        /// </summary>
        public bool IsValid => this[nameof(DummyInput)] == null;

        /// <summary>
        /// Returns no error for the object as a whole; errors are reported per property only.
        /// </summary>
        public string Error => null;

        public string this[string propertyName]
        {
            get
            {
                // Properties other than DummyInput always return null, which means valid.
                if (propertyName != nameof(DummyInput))
                {
                    return null;
                }

                // The old entry is removed first, so a stale error disappears as soon as the input
                // is non-empty. With empty input, the entry is replaced by a list with one
                // message.
                DefinitionErroCollection.Remove(propertyName);
                if (!string.IsNullOrEmpty(DummyInput))
                {
                    return null;
                }

                // The message is looked up each time validation runs, so it follows the current
                // localisation.
                string error = LocalizationManager.GetString(DUMMY_INPUT_CANNOT_BE_EMPTY);
                DefinitionErroCollection[propertyName] = new List<string> { error };
                return error;
            }
        }

        public object Clone()
        {
            // Copies only the three strings. The error and warning collections start empty, and
            // PropertyChanged subscribers are not carried over.
            return new InputboxDefinitionMapping { Caption = Caption, Unit = Unit, DummyInput = DummyInput };
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
