/*
 * Models one screen as both a stored record and a live design object. Its XML attributes and
 * elements are what gets saved with the project. XmlIgnore members hold the designer's view: the
 * active layer, dirty flag, load status and reference galnera. The selection and cut lists live
 * only in private collections that the Selection methods maintain. Those methods keep each list
 * and its galneras' own selected or cut marks in step, so callers should change selection and cut
 * state only through them. Name, IsCompiled and IsDirty raise PropertyChanged through SetField.
 * Lookup by screen element id walks the layers and any container galneras inside them.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Base;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.WELDATEC.Common;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen
{
    /// <summary>
    /// A screen of a project: what is stored of it (ids, name, size, executor settings, layers and
    /// used variables) and, while it is open in the designer, its selection and cut galneras.
    /// </summary>
    [XmlRoot("Screen")]
    public class Screen : INotifyPropertyChanged, IItemKey, ICloneable
    {
        #region Variable

        private String _Name;
        private Boolean _IsDirty;
        private Boolean _IsCompiled;
        /// <summary>
        /// The selection and cut collections are created once with the screen and never replaced.
        /// The Get methods hand out these live collections, so a caller holding one sees later
        /// changes.
        /// </summary>
        private ObservableCollection<IEditGalnera> _SelectedViscons = new ObservableCollection<IEditGalnera>();
        private ObservableCollection<IEditGalnera> _CutViscons = new ObservableCollection<IEditGalnera>();

        #endregion

        #region Constructor

        /// <summary>
        /// XmlSerializer needs this parameterless constructor and runs it before reading the file.
        /// A file without UsedVariables or ScreenLayers elements still yields non-null defaults.
        /// Because ScreenLoadingStatus is ignored in XML, every loaded screen starts as NotLoaded.
        /// </summary>
        public Screen()
        {
            UsedVariables = new UsedVariables();
            ScreenLayers = new ObservableCollection<Layer>();
            ScreenLoadingStatus = ScreenLoadStatus.NotLoaded;
        }

        #endregion Constructor

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        [XmlAttribute("ScreenId")]
        public Int64 ScreenId { get; set; }

        /// <summary>
        /// Id and UID both read ScreenId and are ignored in XML, so the id is stored once, as the
        /// ScreenId attribute.
        /// </summary>
        [XmlIgnore]
        public Int64 Id
        {
            get { return ScreenId; }
        }

        /// <summary>
        /// Screen ids are made from the time of creation, so ordering by UID gives creation order.
        /// </summary>
        [XmlIgnore]
        public Int64 UID
        {
            get { return ScreenId; }
        }

        [XmlAttribute("Name")]
        public String Name
        {
            get { return _Name; }
            set { SetField(ref _Name, value, "Name"); }
        }

        [XmlElement("Description")]
        public String Description { get; set; }

        [XmlAttribute("ScreenHeight")]
        public Double ScreenHeight { get; set; }

        [XmlAttribute("ScreenWidth")]
        public Double ScreenWidth { get; set; }

        [XmlAttribute("ShouldUseMasterBackground")]
        public Boolean ShouldUseMasterBackground { get; set; }

        [XmlAttribute("ShouldExportToExecutor")]
        public Boolean ShouldExportToExecutor { get; set; }

        [XmlAttribute("DisplayIndexInExecutor")]
        public Int32 DisplayIndexInExecutor { get; set; }

        [XmlAttribute("IsCompiled")]
        public Boolean IsCompiled
        {
            get { return _IsCompiled; }
            set { SetField(ref _IsCompiled, value, "IsCompiled"); }
        }

        [XmlElement("UsedVariables")]
        public UsedVariables UsedVariables { get; set; }

        [XmlArray("ScreenLayers")]
        public ObservableCollection<Layer> ScreenLayers { get; set; }

        [XmlIgnore]
        public Layer ActiveLayer { get; set; }

        /// <summary>
        /// IsDirty is not saved, so a screen read from file starts as not dirty (false).
        /// </summary>
        [XmlIgnore]
        public Boolean IsDirty
        {
            get { return _IsDirty; }
            set { SetField(ref _IsDirty, value, "IsDirty"); }
        }

        [XmlIgnore]
        public ScreenLoadStatus ScreenLoadingStatus { get; set; }

        /// <summary>
        /// The selected galnera that alignment and sizing of the selection follow.
        /// </summary>
        [XmlIgnore]
        public IEditGalnera ReferenceGalnera { get; set; }

        #endregion Properties

        #region Selection

        public ObservableCollection<IEditGalnera> GetSelectedViscons()
        {
            return _SelectedViscons;
        }

        /// <summary>
        /// Null and already selected galneras are skipped. galnera.SelectGalnera therefore runs
        /// once per entry added to the selection.
        /// </summary>
        public void SelectGalnera(IEditGalnera galnera)
        {
            if (galnera != null && !_SelectedViscons.Contains(galnera))
            {
                _SelectedViscons.Add(galnera);
                galnera.SelectGalnera();
            }
        }

        /// <summary>
        /// A null argument is not in the selection, so it falls through to SelectGalnera, which
        /// ignores it. Deselecting the reference galnera also clears ReferenceGalnera, so the
        /// reference is not left pointing at an unselected galnera this way.
        /// </summary>
        public void ToggleGalneraSelection(IEditGalnera galnera)
        {
            if (_SelectedViscons.Contains(galnera))
            {
                _SelectedViscons.Remove(galnera);
                galnera.DeSelectGalnera();
                if (ReferenceGalnera == galnera)
                {
                    galnera.DeselectAsSelectionReference();
                    ReferenceGalnera = null;
                }
            }
            else
            {
                SelectGalnera(galnera);
            }
        }

        /// <summary>
        /// Each galnera is told it is deselected before the list is cleared. Clearing inside the
        /// foreach would throw, because the collection would change while being enumerated.
        /// </summary>
        public void DeSelectAllViscons()
        {
            foreach (IEditGalnera galnera in _SelectedViscons)
            {
                galnera.DeSelectGalnera();
            }
            _SelectedViscons.Clear();
            if (ReferenceGalnera != null)
            {
                ReferenceGalnera.DeselectAsSelectionReference();
                ReferenceGalnera = null;
            }
        }

        /// <summary>
        /// Earlier cut galneras are reset first, so the cut list ends up holding only the current
        /// selection. The selection itself is left as it is.
        /// </summary>
        public void CutSelectedViscons()
        {
            ResetCutViscons();
            foreach (IEditGalnera galnera in _SelectedViscons)
            {
                galnera.CutGalnera();
                _CutViscons.Add(galnera);
            }
        }

        public ObservableCollection<IEditGalnera> GetCutViscons()
        {
            return _CutViscons;
        }

        public void ResetCutViscons()
        {
            foreach (IEditGalnera galnera in _CutViscons)
            {
                galnera.ResetCutGalnera();
            }
            _CutViscons.Clear();
        }

        /// <summary>
        /// The galnera of this screen's layers (or inside one of their container galneras) with the
        /// given screen element id; null if there is none.
        /// </summary>
        public object GetGalneraFromLookupTable(long screenElementId)
        {
            // Select is lazy, so FirstOrDefault stops at the first layer that yields a match and
            // later layers are not searched. Example: with layers A and B, where id 7 sits in a
            // container on B, A yields null, and B's recursive search returns the galnera.
            return ScreenLayers.Select(layer => FindGalnera(layer.ScreenElements, screenElementId))
                .FirstOrDefault(galnera => galnera != null);
        }

        /// <summary>
        /// Searches depth first: a galnera's own id is checked before its contents. Only
        /// IEditGalnera items can match, but the contents of an IContainerGalnera are searched
        /// either way. Null means no match anywhere below.
        /// </summary>
        private static IGalnera FindGalnera(System.Collections.Generic.IEnumerable<IGalnera> galneras, long screenElementId)
        {
            foreach (IGalnera galnera in galneras)
            {
                if (galnera is IEditGalnera editGalnera && editGalnera.GetScreenElementID() == screenElementId)
                {
                    return galnera;
                }
                IGalnera child = galnera is IContainerGalnera ? FindGalnera(galnera.GetContentViscons(), screenElementId) : null;
                if (child != null)
                {
                    return child;
                }
            }
            return null;
        }

        #endregion Selection

        #region Other Methods

        private void SetField<T>(ref T field, T value, String p_PropertyName)
        {
            // Object.Equals handles nulls on either side. Assigning an equal value, such as the
            // same Name string, raises no PropertyChanged.
            if (!Object.Equals(field, value))
            {
                field = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(p_PropertyName));
                }
            }
        }

        public override String ToString()
        {
            // Returns null for a screen without a name.
            return _Name;
        }

        public object Clone()
        {
            // MemberwiseClone is shallow: the clone shares ScreenLayers, UsedVariables,
            // ActiveLayer and the selection and cut collections with the original. Clearing
            // PropertyChanged keeps the clone's changes from reaching the original's subscribers.
            Screen clone = (Screen)MemberwiseClone();
            clone.PropertyChanged = null;
            return clone;
        }

        public object GetItemKey()
        {
            // The boxed ScreenId, the same key ScreensConfiguration uses for this screen.
            return this.ScreenId;
        }

        #endregion Other Methods
    }
}
