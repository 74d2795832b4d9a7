/*
 * Holds a galnera's caption, unit and preview input text and raises PropertyChanged on every set.
 * Unlike InputboxDefinitionMapping, it has no validation. Clone copies the three strings.
 */
using System;
using System.ComponentModel;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.OptionMapping
{
    /// <summary>
    /// Options of a galnera's text: caption, unit and the preview input.
    /// </summary>
    public class OptionMapping : INotifyPropertyChanged, ICloneable
    {
        private string _caption = string.Empty;
        private string _unit = string.Empty;
        /// <summary>
        /// It starts empty, unlike the "0" of the input box definition.
        /// </summary>
        private string _dummyInput = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Caption { get => _caption; set { _caption = value; OnPropertyChanged(nameof(Caption)); } }

        public string Unit { get => _unit; set { _unit = value; OnPropertyChanged(nameof(Unit)); } }

        public string DummyInput { get => _dummyInput; set { _dummyInput = value; OnPropertyChanged(nameof(DummyInput)); } }

        /// <summary>
        /// Strings are immutable, so copying the values gives an independent clone. PropertyChanged
        /// subscribers are not copied.
        /// </summary>
        public object Clone()
        {
            return new OptionMapping { Caption = Caption, Unit = Unit, DummyInput = DummyInput };
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
