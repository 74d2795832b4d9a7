/*
 * Project settings entity that keeps derived aspect-ratio values in step with its dimensions by
 * listening to its own PropertyChanged event. Setting a width or height through SetField raises
 * the event. OnPropertyChanged then recomputes the physical or resolution ratio, and a changed
 * ratio in turn recomputes the localized ratio notification. Switching ProjectPhysicalSize
 * rescales the stored physical width and height between centimeters and inches, and that rescaling
 * runs through the same chain. Name, UID and GetItemKey expose the name and id as a key, and Clone
 * copies the settings into a fresh instance whose own handler rebuilds the derived values.
 */
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.ApplicationData;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen
{
    public class Project : INotifyPropertyChanged, IItemKey, ICloneable
    {
        #region Variable

        private String _ProjectName;
        private String _ProjectDescription;
        private Double _ProjectHeightInPixels;
        private Double _ProjectWidthInPixels;
        /// <summary>
        /// Holds the unit that the physical width and height are currently expressed in, despite
        /// the Inches suffix; see projectSizeChanged.
        /// </summary>
        private EVRELIO.WELDATEC.Common.ProjectPhysicalSize _ProjectPhysicalSizeInches;
        /// <summary>
        /// Physical height in whichever unit ProjectPhysicalSize selects; the Inches name stays
        /// even after conversion to centimeters.
        /// </summary>
        private Double _ProjectHeightInInches;
        private Double _ProjectWidthInInches;
        private Double _ProjectPhysicalSizeRatio;
        private Double _ProjectResolutionSizeRatio;
        private String _ProjectSizeRatioNotification;
        private Double _ProjectHeightInResolution;
        private Double _ProjectWidthInResolution;
        private Int64 _ProjectId;
        private Int64 _MasterScreenId;
        EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen _MasterScreen;
        private String _ProjectCompilationTime;
        private String _Version;

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Project()
        {
            // Must be wired before the dimension setters below, otherwise the initial values would
            // produce no ratios and no notification.
            this.PropertyChanged += this.OnPropertyChanged;

            // Trace of the defaults: height 10 with width still 0 gives ratio 0 (unchanged, so no
            // event), then width 12 gives 12 / 10 = 1.2 while the resolution ratio is still 0,
            // which briefly sets the wrong-ratio text.
            this.ProjectHeightInInches = 10;
            this.ProjectWidthInInches = 12;

            // Height 1080 with width 0 leaves the resolution ratio at 0, then width 1920 gives
            // 1920 / 1080 ≈ 1.778, so both ratios end at or above 1 and the notification ends as
            // the right-ratio text.
            this.ProjectHeightInResolution = 1080;
            this.ProjectWidthInResolution = 1920;

            _ProjectCompilationTime = null;
        }
        #endregion Constructor

        #region PropertyChanged Event Handler

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Event handler Methods

        /// <summary>
        /// Handler on the object's own event; it reacts only to the six names below, so properties
        /// set without SetField never reach it.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            String property_name = e.PropertyName;
            switch (property_name)
            {
                case "ProjectWidthInInches":
                case "ProjectHeightInInches":
                    calculatePhysicalSizeRatio();
                    break;

                case "ProjectWidthInResolution":
                case "ProjectHeightInResolution":
                    calculateResolutionSizeRatio();
                    break;

                // A ratio raises its change only when the recomputed value differs, so setting the
                // same dimensions again does not recompute the notification.
                case "ProjectPhysicalSizeRatio":
                case "ProjectResolutionSizeRatio":
                    calculateSizeRatioNotification();
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Plain setters here and on the other non-derived properties raise no PropertyChanged, so
        /// listeners are not told about these changes.
        /// </summary>
        public String Version
        {
            get { return _Version; }
            set 
            { 
                _Version = value;
            }
        }

        public String ProjectName
        {
            get { return _ProjectName; }
            set { _ProjectName = value;
            }
        }

        public Int64 ProjectId
        {
            get { return _ProjectId; }
            set { _ProjectId = value; 
            }
        }

        /// <summary>
        /// Read-only aliases for the name and id, excluded from XML so serialization writes only
        /// ProjectName and ProjectId.
        /// </summary>
        [XmlIgnore]
        public String Name
        {
            get { return _ProjectName; }
        }

        [XmlIgnore]
        public Int64 UID
        {
            get { return _ProjectId; }
        }

        public String ProjectDescription
        {
            get { return _ProjectDescription; }
            set { _ProjectDescription = value;
            }
        }

        public String ProjectSizeRatioNotification
        {
            get { return _ProjectSizeRatioNotification; }
            set { SetField(ref _ProjectSizeRatioNotification, value, "ProjectSizeRatioNotification"); }
        }

        public EVRELIO.WELDATEC.Common.ProjectPhysicalSize ProjectPhysicalSize
        {
            get { return _ProjectPhysicalSizeInches; }
            set
            { 
                // Compared here so that reassigning the same unit does not rescale the dimensions
                // a second time.
                if(_ProjectPhysicalSizeInches != value)
                {
                    SetField(ref _ProjectPhysicalSizeInches, value, "ProjectPhysicalSize");
                    // Runs after the new unit is stored and converts the existing values; for
                    // example, switching to Centimeters turns 10 into 10 / 0.0393701 ≈ 254.0.
                    projectSizeChanged(_ProjectPhysicalSizeInches);
                }
            }
        }

        public Double ProjectHeightInInches
        {
            get { return _ProjectHeightInInches; }
            set { SetField(ref _ProjectHeightInInches, value, "ProjectHeightInInches"); }
        }

        public Double ProjectWidthInInches
        {
            get { return _ProjectWidthInInches; }
            set { SetField(ref _ProjectWidthInInches, value, "ProjectWidthInInches"); }
        }

        /// <summary>
        /// Normally written by calculatePhysicalSizeRatio; assigning it directly also recomputes
        /// the notification, but the next dimension change overwrites it.
        /// </summary>
        public Double ProjectPhysicalSizeRatio
        {
            get { return _ProjectPhysicalSizeRatio; }
            set { SetField(ref _ProjectPhysicalSizeRatio, value, "ProjectPhysicalSizeRatio"); }
        }

        public Double ProjectResolutionSizeRatio
        {
            get { return _ProjectResolutionSizeRatio; }
            set { SetField(ref _ProjectResolutionSizeRatio, value, "ProjectResolutionSizeRatio"); }
        }

        /// <summary>
        /// Outside the ratio chain: the pixel size is stored independently of the resolution
        /// properties below.
        /// </summary>
        public Double ProjectHeightInPixels
        {
            get { return _ProjectHeightInPixels; }
            set { _ProjectHeightInPixels = value;
            }
        }

        public Double ProjectWidthInPixels
        {
            get { return _ProjectWidthInPixels; }
            set { _ProjectWidthInPixels = value;
            }
        }

        public Double ProjectHeightInResolution
        {
            get { return _ProjectHeightInResolution; }
            set { SetField(ref _ProjectHeightInResolution, value, "ProjectHeightInResolution"); }
        }

        public Double ProjectWidthInResolution
        {
            get { return _ProjectWidthInResolution; }
            set { SetField(ref _ProjectWidthInResolution, value, "ProjectWidthInResolution"); }
        }

        public String ProjectCompilationTime
        {
            get { return _ProjectCompilationTime; }
            set { SetField(ref _ProjectCompilationTime, value, "ProjectCompilationTime"); }
        }

        #region MasterScreen

        /// <summary>
        /// Excluded from XML, so only MasterScreenId is serialized; after loading, the id is set
        /// while this reference stays null until assigned.
        /// </summary>
        [XmlIgnore]
        public EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen MasterScreen
        {
            get { return _MasterScreen; }
            set
            {
                SetField(ref _MasterScreen, value, "MasterScreen");
                // Runs on every assignment, even when SetField found the value unchanged, keeping
                // the id in step with the reference; null gives id 0.
                updateMasterScreenId();
            }
        }

        void updateMasterScreenId()
        {
            if (_MasterScreen == null)
            {
                _MasterScreenId = 0;
                return;
            }

            _MasterScreenId = _MasterScreen.ScreenId;
        }

        public Int64 MasterScreenId
        {
            get 
            {
                return _MasterScreenId;
            }
            // Setting the id directly does not touch _MasterScreen, so the two can disagree until
            // MasterScreen is assigned again.
            set
            {
                _MasterScreenId = value;
            }
        }

        #endregion MasterScreen

        #endregion Properties

        #region Other Methods

        void projectSizeChanged(EVRELIO.WELDATEC.Common.ProjectPhysicalSize p_ProjectPhysicalSizeInches)
        {
            // Any unit other than the two listed leaves the values as they are. Width is converted
            // before height, so the physical ratio is briefly recomputed from mixed units before
            // settling back at the same value, up to rounding.
            switch (p_ProjectPhysicalSizeInches)
            {
                case EVRELIO.WELDATEC.Common.ProjectPhysicalSize.Centimeters:
                    this.ProjectWidthInInches = this.ProjectWidthInInches / 0.0393701;
                    this.ProjectHeightInInches = this.ProjectHeightInInches / 0.0393701;
                    break;
                case EVRELIO.WELDATEC.Common.ProjectPhysicalSize.Inches:
                    this.ProjectWidthInInches = this.ProjectWidthInInches * 0.0393701;
                    this.ProjectHeightInInches = this.ProjectHeightInInches * 0.0393701;
                    break;
            }
        }

        /// <summary>
        /// Raises PropertyChanged only on a real change as judged by Object.Equals, which keeps the
        /// ratio handlers from looping when a recomputed value matches the stored one.
        /// </summary>
        private void SetField<T>(ref T field, T value, String p_PropertyName)
        {
            if (!Object.Equals(field, value))
            {
                field = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(p_PropertyName));
                }
            }
        }

        /// <summary>
        /// Returns null when no name has been set.
        /// </summary>
        public override String ToString()
        {
            return _ProjectName;
        }

        #endregion Other Methods

        #region Calculation Methods

        /// <summary>
        /// A ratio of exactly 1.0 satisfies both branches, so a resolution ratio of 1.0 gives the
        /// right-ratio text with any physical ratio. By contrast, resolution 1.778 with physical
        /// 0.8 matches neither branch and gives the wrong-ratio text.
        /// </summary>
        void calculateSizeRatioNotification()
        {
            string l_Notification = string.Empty;
            if ((ProjectResolutionSizeRatio <= 1.0 && ProjectPhysicalSizeRatio <= 1.0) ||
                (ProjectResolutionSizeRatio >= 1.0 && ProjectPhysicalSizeRatio >= 1.0))
            {
                l_Notification = LocalizationManager.GetString(LocalizationKeyConstants.RatioRightNotification);
            }
            else
            {
                l_Notification = LocalizationManager.GetString(LocalizationKeyConstants.RatioWrongNotification);
            }
            ProjectSizeRatioNotification = l_Notification;
        }

        void calculateResolutionSizeRatio()
        {
            // A zero height leaves the previous ratio in place rather than dividing by zero.
            if (ProjectHeightInResolution != 0)
            {
                ProjectResolutionSizeRatio = ProjectWidthInResolution / ProjectHeightInResolution;
            }
        }
        void calculatePhysicalSizeRatio()
        {
            // Same zero guard as the resolution ratio; the last computed value is kept.
            if (ProjectHeightInInches != 0)
            {
                ProjectPhysicalSizeRatio = ProjectWidthInInches / ProjectHeightInInches;
            }
        }

        #endregion Calculation Methods

        #region ICloneable Member

        public object Clone()
        {
            // The new instance runs the constructor defaults first. ProjectPhysicalSize is
            // assigned before the dimensions, so any unit conversion it triggers applies to the
            // default 10 by 12 and is then overwritten by the copied values. The underscore fields
            // are set directly, bypassing updateMasterScreenId, and the clone shares the same
            // Screen instance as the original.
            Project l_ClonedObject = new Project
            {
                ProjectId = this.ProjectId,
                ProjectName = this.ProjectName,
                ProjectDescription = this.ProjectDescription,
                ProjectHeightInPixels = this.ProjectHeightInPixels,
                ProjectWidthInPixels = this.ProjectWidthInPixels,
                ProjectPhysicalSize = this.ProjectPhysicalSize,
                ProjectHeightInInches = this.ProjectHeightInInches,
                ProjectWidthInInches = this.ProjectWidthInInches,
                ProjectHeightInResolution = this.ProjectHeightInResolution,
                ProjectWidthInResolution = this.ProjectWidthInResolution,
                Version = this.Version,
                _MasterScreen = this._MasterScreen,
                _MasterScreenId = this._MasterScreenId,
                _ProjectCompilationTime = this.ProjectCompilationTime
            };
            return l_ClonedObject;

        }
        #endregion ICloneable Member

        #region IItemKey Member

        /// <summary>
        /// Returns the id boxed as Int64, the same value as UID.
        /// </summary>
        public object GetItemKey()
        {
            return this._ProjectId;
        }
        #endregion IItemKey Member
    }
}
