/*
 * Lets the user rename the program's variables in a set of tabbed data grids, one grid per
 * variable group, each row showing a read-only generic name beside an editable user-defined name.
 * The constructor builds the columns, fills every grid from the WELDATECVariableManager singleton,
 * and hooks a cell-edit handler onto each grid. Every handler passes the typed text through
 * TrimAndValidateName, which strips backspace characters and rejects names that fail
 * IsValidUserDefinedName. The handler then puts the stored name back into the editor when the
 * entry is rejected or unchanged. IsInEditMode reports its changes through SetProperty and
 * PropertyChanged, so bindings on it follow along.
 */
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace App.Shell
{
    public sealed partial class VariableEditorControl : UserControl, INotifyPropertyChanged
    {
        private ObservableCollection<StringVariables> stringVariables;

        /// <summary>
        /// Backing field for IsInEditMode; it starts false and InitializeEditor sets it to true,
        /// which raises the first PropertyChanged for it.
        /// </summary>
        private bool isInEditMode;

        /// <summary>
        /// Filled with an as-cast of Application.Current.MainWindow, so it is null when the main
        /// window is not a MainWindow2 or has not been assigned yet.
        /// </summary>
        private MainWindow2 mainWindow;

        private Dictionary<string, string> timespanUnits;

        /// <summary>
        /// InitializeComponent has to run before InitializeEditor, because the editor reads
        /// VariableTabs, the named grids and their columns, which exist only after the XAML is
        /// loaded.
        /// </summary>
        public VariableEditorControl()
        {

            this.InitializeComponent();
            InitializeEditor();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setter goes through SetProperty, so PropertyChanged fires only when the value really
        /// changes; the property name passed along comes from StringTable and has to match the name
        /// that bindings use.
        /// </summary>
        public bool IsInEditMode
        {
            get { return this.isInEditMode; }
            set { this.SetProperty<bool>(ref this.isInEditMode, value, StringTable.jd(904719604)); }
        }

        /// <summary>
        /// The setter stores the dictionary reference as given and raises no PropertyChanged, so
        /// bindings on TimespanUnits do not see a replacement; the field is null until something
        /// assigns it.
        /// </summary>
        public Dictionary<string, string> TimespanUnits
        {
            get { return this.timespanUnits; }
            set { this.timespanUnits = value; }
        }

        /// <summary>
        /// Cleans and checks the text of a name editor, writes the cleaned text back into the box,
        /// and returns the name to compare with the stored one; isInvalid is only ever set to true
        /// here, never reset, so callers start it at false.
        /// </summary>
        private string TrimAndValidateName(System.Windows.Controls.TextBox textBox, ref bool isInvalid)
        {
            string txt = string.Empty;

            // With a null box the method returns an empty string and leaves isInvalid untouched.
            if (textBox != null)
            {
                // Only backspace characters are trimmed, from both ends; spaces and other
                // whitespace stay. For example, "Weld1\b\b" becomes "Weld1", and that cleaned text
                // replaces what is in the box.
                textBox.Text = txt = textBox.Text.Trim(new char[]
                {
                    '\b'
                });
                // An empty name skips validation and raises no message, so clearing a cell is
                // accepted as it is.
                if (!string.IsNullOrEmpty(txt) && !txt.IsValidUserDefinedName())
                {
                    // Shows an OK-only message with the Hand icon, owned by the application main
                    // window, with title and texts looked up through StringTable and
                    // LocalizationManager.
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringTable.jd(904719361)), LocalizationManager.GetString(StringTable.jd(904719399)),
                        LocalizationManager.GetString(StringTable.jd(904719418)), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Hand, System.Windows.Application.Current.MainWindow, DefaultMessageBoxButton.OK);
                    // A rejected name is reported as an empty string together with isInvalid set
                    // to true; callers test the flag so they can tell a rejection apart from a
                    // deliberately cleared name.
                    txt = string.Empty;
                    isInvalid = true;
                }
            }
            return txt;
        }

        /// <summary>
        /// Sets up the grids in a fixed order: bind the columns, load the rows, attach the edit
        /// handlers, switch on edit mode, then adjust the editor text length limit.
        /// </summary>
        private void InitializeEditor()
        {
            this.mainWindow = (System.Windows.Application.Current.MainWindow as MainWindow2);
            this.stringVariables = new ObservableCollection<StringVariables>();
            // Every item of VariableTabs has to be a TabItem whose Content is a DataGrid, or the
            // casts throw; each grid also needs at least two columns, and both must be
            // DataGridTextColumn.
            foreach (DataGrid grid in this.VariableTabs.Items.Cast<TabItem>().Select(tab => (DataGrid)tab.Content))
            {
                // a row a variable: its generic name, and the user-defined name that the cell edit handlers check
                grid.AutoGenerateColumns = false;
                // The generic name is fixed, so only the second column, the user-defined name, can
                // be edited.
                grid.Columns[0].IsReadOnly = true;
                ((DataGridTextColumn)grid.Columns[0]).Binding = new Binding("GenericName");
                ((DataGridTextColumn)grid.Columns[1]).Binding = new Binding("UserDefinedName");
            }
            // Rows are loaded before the handlers are attached, so filling the grids cannot
            // trigger the edit handlers.
            this.LoadGridItemsSources();
            this.AttachCellEditHandlers();
            this.IsInEditMode = true;
            // Looks up a style resource by a key from StringTable and replaces the value of its
            // TextBox.MaxLength setter with a limit read from the application settings. Any
            // exception is swallowed, for example a NullReferenceException from a missing resource
            // or a failure to modify a style already in use; the editor then keeps whatever limit
            // the style had.
            try
            {
                foreach (Setter setter in ((Style)base.TryFindResource(StringTable.jd(904698534))).Setters)
                {
                    if (setter.Property == System.Windows.Controls.TextBox.MaxLengthProperty)
                    {
                        int value;
                        // When the setting is missing or is not an integer, TryParse leaves value
                        // at 0, and a MaxLength of 0 means no length limit on a WPF TextBox.
                        int.TryParse(System.Configuration.ConfigurationManager.AppSettings[StringTable.jd(904719448)], out value);
                        setter.Value = value;
                        // Only the first MaxLength setter in the style is updated.
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gives each of the 17 named grids its own CellEditEnding handler. Every call adds another
        /// subscription, so this runs once, from InitializeEditor.
        /// </summary>
        private void AttachCellEditHandlers()
        {
            this.TpInputGrid.CellEditEnding += this.TpInputGrid_CellEditEnding;
            this.TpIntegerGrid.CellEditEnding += this.TpIntegerGrid_CellEditEnding;
            this.TpDecimalGrid.CellEditEnding += this.TpDecimalGrid_CellEditEnding;
            this.TpBarcodeGrid.CellEditEnding += this.TpBarcodeGrid_CellEditEnding;
            this.TpTimeDateGrid.CellEditEnding += this.TpTimeDateGrid_CellEditEnding;
            this.SioInputGrid.CellEditEnding += this.SioInputGrid_CellEditEnding;
            this.SioOutputGrid.CellEditEnding += this.SioOutputGrid_CellEditEnding;
            this.SioEtherGrid.CellEditEnding += this.SioEtherGrid_CellEditEnding;
            this.SioFlagGrid.CellEditEnding += this.SioFlagGrid_CellEditEnding;
            this.SioTimerGrid.CellEditEnding += this.SioTimerGrid_CellEditEnding;
            this.SioCounterGrid.CellEditEnding += this.SioCounterGrid_CellEditEnding;
            this.SioSerialGrid.CellEditEnding += this.SioSerialGrid_CellEditEnding;
            this.SioBarcodeGrid.CellEditEnding += this.SioBarcodeGrid_CellEditEnding;
            this.SioBarcodeLogGrid.CellEditEnding += this.SioBarcodeLogGrid_CellEditEnding;
            this.SioTimeDateGrid.CellEditEnding += this.SioTimeDateGrid_CellEditEnding;
            this.SioBarcodeMasterGrid.CellEditEnding += this.SioBarcodeMasterGrid_CellEditEnding;
            this.SioMatchNoGrid.CellEditEnding += this.SioMatchNoGrid_CellEditEnding;
        }

        /// <summary>
        /// Fills each grid with a sorted snapshot of its variable group from
        /// WELDATECVariableManager.Instance. A group that is null leaves its grid's current
        /// ItemsSource as it was. The lists hold the same variable objects, so renames committed in
        /// a grid reach the manager's variables, but variables added to a group later do not show
        /// until this method runs again.
        /// </summary>
        public void LoadGridItemsSources()
        {
            if (WELDATECVariableManager.Instance.TP_IN != null)
            {
                // orderby on strings uses the default culture-aware string comparison, not a
                // numeric one, so "IN10" sorts before "IN2".
                this.TpInputGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.TP_IN.BooleanVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<BooleanVariable>();
            }
            if (WELDATECVariableManager.Instance.TP_INT != null)
            {
                // Integer groups feed IntegerVariable rows, which the matching handler expects.
                this.TpIntegerGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.TP_INT.IntegerVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<IntegerVariable>();
            }
            if (WELDATECVariableManager.Instance.TP_DECIMAL != null)
            {
                // The decimal group is read from StringVariableCollection, so the rows of this
                // grid are StringVariable objects, and TpDecimalGrid_CellEditEnding casts to that
                // type.
                this.TpDecimalGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.TP_DECIMAL.StringVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<StringVariable>();
            }
            if (WELDATECVariableManager.Instance.TP_BARCODE != null)
            {
                this.TpBarcodeGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.TP_BARCODE.StringVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<StringVariable>();
            }
            if (WELDATECVariableManager.Instance.TP_TIME_DATE != null)
            {
                this.TpTimeDateGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.TP_TIME_DATE.StringVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<StringVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_INPUT != null)
            {
                this.SioInputGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_INPUT.BooleanVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<BooleanVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_OUTPUT != null)
            {
                this.SioOutputGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_OUTPUT.BooleanVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<BooleanVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_ETHER != null)
            {
                this.SioEtherGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_ETHER.BooleanVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<BooleanVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_FLAG != null)
            {
                this.SioFlagGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_FLAG.BooleanVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<BooleanVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_TIMER != null)
            {
                this.SioTimerGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_TIMER.IntegerVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<IntegerVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_COUNTER != null)
            {
                this.SioCounterGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_COUNTER.IntegerVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<IntegerVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_SERIAL != null)
            {
                this.SioSerialGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_SERIAL.StringVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<StringVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_BARCODE != null)
            {
                this.SioBarcodeGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_BARCODE.StringVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<StringVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_BARCODELOG != null)
            {
                this.SioBarcodeLogGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_BARCODELOG.StringVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<StringVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_TIME_DATE != null)
            {
                this.SioTimeDateGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_TIME_DATE.StringVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<StringVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_BARCODE_MASTER != null)
            {
                this.SioBarcodeMasterGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_BARCODE_MASTER.StringVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<StringVariable>();
            }
            if (WELDATECVariableManager.Instance.Sio_MATCH_NO != null)
            {
                this.SioMatchNoGrid.ItemsSource = (from variable in WELDATECVariableManager.Instance.Sio_MATCH_NO.StringVariableCollection
                                       orderby variable.GenericName
                                       select variable).ToList<StringVariable>();
            }
        }

        /// <summary>
        /// Shared setter for notifying properties: it assigns and raises PropertyChanged only when
        /// the new value differs from the field.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, string propertyName)
        {
            // object.Equals also handles null on either side, so setting null over null raises
            // nothing.
            if (!object.Equals(field, value))
            {
                field = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Sets localized texts only on the TpInput tab and its two column headers; the other tabs
        /// keep the headers they already have.
        /// </summary>
        public void ApplyTabHeaders()
        {
            this.TpInputTab.Header = LocalizationManager.GetString(StringTable.jd(904719484));
            this.TpInputColumnOne.Header = LocalizationManager.GetString(StringTable.jd(904719744));
            this.TpInputColumnTwo.Header = LocalizationManager.GetString(StringTable.jd(904719763));
        }

        /// <summary>
        /// Fires before the cell edit is committed, so whatever text is left in the editor is what
        /// the column's binding writes back to the variable.
        /// </summary>
        private void TpInputGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // The editor is taken with an as-cast, so it is null if the cell is not edited through
            // a TextBox.
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            BooleanVariable booleanVariable = e.Row.Item as BooleanVariable;
            // Rows that are not BooleanVariable objects are left alone and their edit goes ahead
            // unchanged.
            if (booleanVariable == null)
            {
                return;
            }
            bool changed = false;
            // For example, with a stored name "Valve" and an entry of "Clamp\b", the cleaned
            // "Clamp" differs and passes, so it stays in the box and gets committed. A name that
            // IsValidUserDefinedName rejects shows the message and sets the flag, so the stored
            // name "Valve" goes back into the box instead.
            if (this.TrimAndValidateName(textBox, ref changed) == booleanVariable.UserDefinedName || changed)
            {
                // Putting the stored name back into the box makes the commit write back the
                // unchanged name rather than the rejected text.
                textBox.Text = booleanVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same flow as the TpInput handler, for the TP_INT group, whose rows are IntegerVariable
        /// objects.
        /// </summary>
        private void TpIntegerGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            IntegerVariable integerVariable = e.Row.Item as IntegerVariable;
            if (integerVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == integerVariable.UserDefinedName || changed)
            {
                textBox.Text = integerVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the TP_DECIMAL group; its rows are StringVariable objects, because the
        /// loader reads that group's string collection.
        /// </summary>
        private void TpDecimalGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            StringVariable stringVariable = e.Row.Item as StringVariable;
            if (stringVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == stringVariable.UserDefinedName || changed)
            {
                textBox.Text = stringVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the TP_BARCODE group, with StringVariable rows.
        /// </summary>
        private void TpBarcodeGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            StringVariable stringVariable = e.Row.Item as StringVariable;
            if (stringVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == stringVariable.UserDefinedName || changed)
            {
                textBox.Text = stringVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the TP_TIME_DATE group, with StringVariable rows.
        /// </summary>
        private void TpTimeDateGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            StringVariable stringVariable = e.Row.Item as StringVariable;
            if (stringVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == stringVariable.UserDefinedName || changed)
            {
                textBox.Text = stringVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_INPUT group, with BooleanVariable rows; any other row type
        /// returns without touching the editor.
        /// </summary>
        private void SioInputGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            BooleanVariable booleanVariable = e.Row.Item as BooleanVariable;
            if (booleanVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == booleanVariable.UserDefinedName || changed)
            {
                textBox.Text = booleanVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_OUTPUT group, with BooleanVariable rows.
        /// </summary>
        private void SioOutputGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            BooleanVariable booleanVariable = e.Row.Item as BooleanVariable;
            if (booleanVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == booleanVariable.UserDefinedName || changed)
            {
                textBox.Text = booleanVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_ETHER group, with BooleanVariable rows.
        /// </summary>
        private void SioEtherGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            BooleanVariable booleanVariable = e.Row.Item as BooleanVariable;
            if (booleanVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == booleanVariable.UserDefinedName || changed)
            {
                textBox.Text = booleanVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_FLAG group, with BooleanVariable rows.
        /// </summary>
        private void SioFlagGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            BooleanVariable booleanVariable = e.Row.Item as BooleanVariable;
            if (booleanVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == booleanVariable.UserDefinedName || changed)
            {
                textBox.Text = booleanVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_TIMER group, with IntegerVariable rows taken from that group's
        /// integer collection.
        /// </summary>
        private void SioTimerGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            IntegerVariable integerVariable = e.Row.Item as IntegerVariable;
            if (integerVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == integerVariable.UserDefinedName || changed)
            {
                textBox.Text = integerVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_COUNTER group, with IntegerVariable rows.
        /// </summary>
        private void SioCounterGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            IntegerVariable integerVariable = e.Row.Item as IntegerVariable;
            if (integerVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == integerVariable.UserDefinedName || changed)
            {
                textBox.Text = integerVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_SERIAL group, with StringVariable rows.
        /// </summary>
        private void SioSerialGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            StringVariable stringVariable = e.Row.Item as StringVariable;
            if (stringVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == stringVariable.UserDefinedName || changed)
            {
                textBox.Text = stringVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_BARCODE group, with StringVariable rows.
        /// </summary>
        private void SioBarcodeGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            StringVariable stringVariable = e.Row.Item as StringVariable;
            if (stringVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == stringVariable.UserDefinedName || changed)
            {
                textBox.Text = stringVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_BARCODELOG group, with StringVariable rows.
        /// </summary>
        private void SioBarcodeLogGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            StringVariable stringVariable = e.Row.Item as StringVariable;
            if (stringVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == stringVariable.UserDefinedName || changed)
            {
                textBox.Text = stringVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_TIME_DATE group, with StringVariable rows.
        /// </summary>
        private void SioTimeDateGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            StringVariable stringVariable = e.Row.Item as StringVariable;
            if (stringVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == stringVariable.UserDefinedName || changed)
            {
                textBox.Text = stringVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_BARCODE_MASTER group, with StringVariable rows.
        /// </summary>
        private void SioBarcodeMasterGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            StringVariable stringVariable = e.Row.Item as StringVariable;
            if (stringVariable == null)
            {
                return;
            }
            bool changed = false;
            if (this.TrimAndValidateName(textBox, ref changed) == stringVariable.UserDefinedName || changed)
            {
                textBox.Text = stringVariable.UserDefinedName;
            }
        }

        /// <summary>
        /// Same check for the Sio_MATCH_NO group, with StringVariable rows; like every handler
        /// here, it puts the stored name back when the cleaned entry equals it or is rejected.
        /// </summary>
        private void SioMatchNoGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = e.EditingElement as System.Windows.Controls.TextBox;
            StringVariable stringVariable = e.Row.Item as StringVariable;
            if (stringVariable == null)
            {
                return;
            }
            bool changed = false;
            // A cleared cell that passes the check leaves an empty string in the box, so an empty
            // user-defined name is committed unless the stored name was empty too.
            if (this.TrimAndValidateName(textBox, ref changed) == stringVariable.UserDefinedName || changed)
            {
                textBox.Text = stringVariable.UserDefinedName;
            }
        }
    }
}
