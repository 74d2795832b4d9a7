/*
 * Holds the background settings of an indicator (fill type, colors, opacity, caption and image),
 * serializes them to JSON and XML, validates them through IDataErrorInfo and manages the image
 * files behind them on disk. Image files live in a resources folder under the project's screen
 * folder, which is built from the project and screen ids. New images are copied in under unique
 * names. Images being discarded are first copied to a backup subfolder and can be restored from
 * there, and compiling copies the current image into the compiled screens folder. Several methods
 * share the mutable _resourcesFolder and _backUpResourcesFolder fields, so methods that copy into
 * those folders depend on UpdateResourcesFolder, the backup helper or the folder setters having
 * run first. Setters raise PropertyChanged, and the instance's own handler copies user-selected
 * colors into the active ones. The image path is kept only while FillType is Image, so FillType
 * must be assigned before the path.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.WELDATEC.Localization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.IndicatorBackgroundStateEntities
{
    /// <summary>
    /// The interfaces are met by members of this class: the indexer and Error give IDataErrorInfo,
    /// Clone gives ICloneable, and Dispose gives IDisposable with an empty body.
    /// </summary>
    public class IndicatorBackgroundCommonEntity : GalneraParamterEntityBase, INotifyPropertyChanged, ICloneable, IDisposable, IDataErrorInfo
    {
        #region FIELDS
        /// <summary>
        /// The two property names that IsValid checks, one by one, through ValidateProperty; any
        /// name left out of this array never affects IsValid.
        /// </summary>
        private readonly string[] _columnNames = { CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_OPACITY_PROPERTY, CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BG_IMG_FULL_PATH_PROPERTY };
        
        /// <summary>
        /// Maps a numeric key to a string; apart from its property and Clone, nothing in this class
        /// reads or writes it.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        private Dictionary<double, string> _maintainListOfTriggers = new Dictionary<double, string>();

        /// <summary>
        /// Validation errors keyed by property name, each with a list of distinct messages, newest
        /// first. SetErrorMsg and ClearErrorMsg keep a key present only while its list is
        /// non-empty, so ContainsKey means the property currently has an error.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        private Dictionary<string, List<string>> _indicatorBackgroundErrorCollection = new Dictionary<string, List<string>>();

        /// <summary>
        /// Image paths gathered for the OFF state. The delete-unused methods take a list like this,
        /// delete files from it and then clear it.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        private ObservableCollection<string> _backgroundPathCollectionForOFF;

        /// <summary>
        /// Image paths gathered for the ON state; handled like the OFF list.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        private ObservableCollection<string> _backgroundPathCollectionForON;

        /// <summary>
        /// Image paths gathered for triggered states; handled like the OFF list.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        private ObservableCollection<string> _backgroundPathCollectionForTrigger;

        private FillType _fillType;
        private ImageSizeType _imageSizeType;
        private double? _opacity;
        private string _caption;
        private string _backgroundColor;
        private string _fontColor;
        private string _userSelectedBackgroundColor;
        private string _userSelectedFontColor;
        private string _resourcesFolder;
        private string _backUpResourcesFolder;
        /// <summary>
        /// Written by the IsValid setter only; the IsValid getter recomputes its result instead of
        /// reading this field.
        /// </summary>
        private bool _isValid;
        private string _backgroundImageFileName;
        private string _backgroundImageFullPath;
        /// <summary>
        /// Destination of the image copy made by Compile, inside the compiled screens folder.
        /// </summary>
        private string _compiledBackgroundImageFullPath;
        private bool _isReset;
        /// <summary>
        /// Set by DeleteUnusedImagesFromResourceFolderWhenOkChoose to the image kept after the
        /// others are deleted.
        /// </summary>
        private string _finalBackgroundImageFilePath;
        /// <summary>
        /// Backing delegate for PropertyChanged. The custom add and remove accessors update it, and
        /// OnPropertyChanged invokes it.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;
        #endregion FIELDS

        #region .CTOR
        /// <summary>
        /// Assigns defaults through the public setters. No handler can be attached yet, so none of
        /// these assignments raises an event or runs the color-sync handler.
        /// </summary>
        public IndicatorBackgroundCommonEntity()
        {
            FillType = FillType.Color;
            ImageSizeType = ImageSizeType.Large;
            // FillType is Color at this point, so the setter ignores the value and stores an empty
            // string; the path starts empty whatever is passed here.
            BackgroundImageFullPath = string.Empty;
            _isReset = false;

            // The active and the user-selected colors start with the same default values, because
            // the sync handler that would copy one into the other is not subscribed during
            // construction.
            BackgroundColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BACKGROUND_COLOR;
            FontColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BORDER_COLOR;

            UserSelectedFontColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BORDER_COLOR;
            UserSelectedBackgroundColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BACKGROUND_COLOR;

            // Opacity starts fully opaque, so it passes the 0 to 1 check in ValidateProperty.
            Opacity = 1.0;
            _backgroundPathCollectionForON = new ObservableCollection<string>();
            _backgroundPathCollectionForOFF = new ObservableCollection<string>();
            _backgroundPathCollectionForTrigger = new ObservableCollection<string>();
        }
        #endregion .CTOR

        #region PROPERTY CHANGE EVENT
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Adds a handler without a lock. It reads the current delegate, builds the combined
            // delegate, and CompareExchange stores it only if the field still holds the value that
            // was read. If another thread changed the field in between, the loop retries with the
            // new value, so concurrent subscriptions are not lost.
            add
            {
                PropertyChangedEventHandler handler = _propertyChanged;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    PropertyChangedEventHandler newEvent = (PropertyChangedEventHandler)System.Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newEvent, assumed);
                }
                while (handler != assumed);
            }

            // Removes a handler with the same compare-and-retry loop as add. Removing a handler
            // that was never added leaves the delegate unchanged.
            remove
            {
                PropertyChangedEventHandler handler = _propertyChanged;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    PropertyChangedEventHandler newEvent = (PropertyChangedEventHandler)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newEvent, assumed);
                }
                while (handler != assumed);
            }
        }
        #endregion PROPERTY CHANGE EVENT

        #region PROPERTIES

        #region SERIALIZING PROPERTIES
        /// <summary>
        /// The StringEnumConverter writes the enum as its name in JSON rather than its number. The
        /// value decides whether BackgroundImageFullPath keeps a path, whether the path is
        /// validated and whether Compile copies an image.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter)), JsonProperty("bgOption"), XmlAttribute("bgOption")]
        public FillType FillType
        {
            get => _fillType;
            set
            {
                _fillType = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_FILL_TYPE_PROPERTY);
            }
        }

        /// <summary>
        /// Also written to JSON by name; this class only stores it and copies it in Clone.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter)), JsonProperty("ImageSizeType"), XmlAttribute("ImageSizeType")]
        public ImageSizeType ImageSizeType
        {
            get => _imageSizeType;
            set
            {
                _imageSizeType = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_ImageSizeType_PROPERTY);
            }
        }

        /// <summary>
        /// Plain text stored as given; it is never validated.
        /// </summary>
        [JsonProperty("caption"), XmlAttribute("caption")]
        public string Caption
        {
            get => _caption;
            set
            {
                _caption = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_CAPTION_PROPERTY);
            }
        }

        /// <summary>
        /// Nullable so that an empty input can be represented. ValidateProperty reports an error
        /// for null and for values outside 0 to 1 inclusive, and the XML element is written with a
        /// nil marker when the value is null.
        /// </summary>
        [JsonProperty("opacity"), XmlElement("Opacity", IsNullable = true)]
        public double? Opacity
        {
            get => _opacity;
            set
            {
                _opacity = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_OPACITY_PROPERTY);
            }
        }

        /// <summary>
        /// Excluded from serialization here; it goes to JSON and XML as "bgColor" through
        /// BackgroundColorToString.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public string BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BG_COLOR_PROPERTY);
            }
        }

        /// <summary>
        /// Excluded from serialization here; it goes to JSON and XML as "fontColor" through
        /// FontColorToString.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public string FontColor
        {
            get => _fontColor;
            set
            {
                _fontColor = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_FONT_COLOR_PROPERTY);
            }
        }

        /// <summary>
        /// Once the own handler is subscribed, assigning this also sets BackgroundColor to the same
        /// value. It is not serialized, so after loading it keeps the constructor default.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public string UserSelectedBackgroundColor
        {
            get => _userSelectedBackgroundColor;
            set
            {
                _userSelectedBackgroundColor = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_USER_SELECTED_BG_COLOR_PROPERTY);
            }
        }

        /// <summary>
        /// Once the own handler is subscribed, assigning this also sets FontColor to the same
        /// value.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public string UserSelectedFontColor
        {
            get => _userSelectedFontColor;
            set
            {
                _userSelectedFontColor = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_USER_SELECTED_FONT_COLOR_PROPERTY);
            }
        }

        /// <summary>
        /// Background Color as a XmlAttribute.  Does the conversion from color string to drawing color object.
        /// </summary>
        [JsonProperty("bgColor"), XmlAttribute("bgColor")]
        public string BackgroundColorToString
        {
            // Runs the value through the string TypeConverter in both directions; a null color is
            // short-circuited to null before the converter is called.
            get => BackgroundColor == null ? null : ConvertTypeToString(BackgroundColor, typeof(string));
            set => BackgroundColor = (string)ConvertTypeFromString(value, typeof(string));
        }

        [JsonProperty("fontColor"), XmlAttribute("fontColor")]
        public string FontColorToString
        {
            // Same round trip as BackgroundColorToString, applied to FontColor.
            get => FontColor == null ? null : ConvertTypeToString(FontColor, typeof(string));
            set => FontColor = (string)ConvertTypeFromString(value, typeof(string));
        }

        /// <summary>
        /// Written to JSON only. It raises the same property name as BackgroundImageFullPath, so a
        /// listener cannot tell the two changes apart by name.
        /// </summary>
        [JsonProperty("bgImage"), XmlIgnore]
        public string CompiledBackgroundImageFullPath
        {
            get => _compiledBackgroundImageFullPath;
            set
            {
                _compiledBackgroundImageFullPath = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BG_IMG_FULL_PATH_PROPERTY);
            }
        }
        #endregion SERIALIZING PROPERTIES

        #region NON-SERIALIZING PROPERTIES

        [JsonIgnore, XmlIgnore]
        public string ResourcesFolder
        {
            get => _resourcesFolder;
            set
            {
                _resourcesFolder = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_RESOURCES_FOLDER_PROPERTY);
            }
        }

        /// <summary>
        /// Serialized to XML only; JSON ignores it.
        /// </summary>
        [JsonIgnore, XmlAttribute("IsReset")]
        public bool IsReset
        {
            get => _isReset;
            set
            {
                _isReset = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_IS_RESET_PROPERTY);
            }
        }

        [JsonIgnore, XmlIgnore]
        public string BackUpResourcesFolder
        {
            get => _backUpResourcesFolder;
            set
            {
                _backUpResourcesFolder = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BACKUP_RESOURCES_FOLDER_PROPERTY);
            }
        }

        /// <summary>
        /// Not serialized. When it is unset it is derived from the full path, which is why
        /// UpdateResourcesFolder can rebuild a path from it after loading.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public string BackgroundImageFileName
        {
            get
            {
                // Derives and caches the name the first time it is read while empty. For example
                // "C:\R\a.png" gives "a.png". Once the name is non-empty it is returned unchanged,
                // even if the full path changes later.
                if (_backgroundImageFileName == null || _backgroundImageFileName.Equals(string.Empty))
                {
                    _backgroundImageFileName = Path.GetFileName(_backgroundImageFullPath);
                }

                return _backgroundImageFileName;
            }

            set
            {
                _backgroundImageFileName = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BG_IMAGE_FILE_NAME_PROPERTY);
            }
        }

        [JsonIgnore, XmlAttribute("bgImage")]
        public string BackgroundImageFullPath
        {
            get => _backgroundImageFullPath;
            set
            {
                // A path is kept only for image fill. For any other fill type the stored value
                // becomes empty whatever is assigned, so FillType has to be set first when copying
                // or loading.
                if (FillType == FillType.Image)
                {
                    // Assigning the current value again does nothing and raises no event.
                    if (!string.Equals(_backgroundImageFullPath, value))
                    {
                        _backgroundImageFullPath = value;

                        // The new path is stored even when no file exists there, but listeners are
                        // told only when the file exists.
                        if (File.Exists(_backgroundImageFullPath))
                        {
                            OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BG_IMG_FULL_PATH_PROPERTY);
                        }
                    }
                }
                else
                {
                    _backgroundImageFullPath = string.Empty;
                }
            }
        }

        /// <summary>
        /// Serialized to XML only, as "bgFinalImage".
        /// </summary>
        [JsonIgnore, XmlAttribute("bgFinalImage")]
        public string FinalBackgroundImageFilePath
        {
            get => _finalBackgroundImageFilePath;
            set
            {
                _finalBackgroundImageFilePath = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_FINAL_BACKGROUND_IMAGE_FILE_PATH_PROPERTY);
            }
        }

        /// <summary>
        /// The three path collections are written as repeated XML elements and are never written to
        /// JSON.
        /// </summary>
        [JsonIgnore, XmlElement("backgroundPathCollectionForOFFState")]
        public ObservableCollection<string> BackgroundPathCollectionForOFFState
        {
            get => _backgroundPathCollectionForOFF;
            set
            {
                _backgroundPathCollectionForOFF = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BACKGROUND_PATH_COLLECTIONFORSTRING_FOR_OFF_STATE_PROPERTY);
            }
        }

        [JsonIgnore, XmlElement("BackgroundPathCollectionForONState")]
        public ObservableCollection<string> BackgroundPathCollectionForONState
        {
            get => _backgroundPathCollectionForON;
            set
            {
                _backgroundPathCollectionForON = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BACKGROUND_PATH_COLLECTIONFOR_STRING_FOR_ON_STATE_PROPERTY);
            }
        }

        [JsonIgnore, XmlElement("BackgroundPathCollectionForTrigger")]
        public ObservableCollection<string> BackgroundPathCollectionForTrigger
        {
            get => _backgroundPathCollectionForTrigger;
            set
            {
                _backgroundPathCollectionForTrigger = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BACKGROUND_PATH_COLLECTIONFORTRIGGEREDRANGE_PROPERTY);
            }
        }

        /// <summary>
        /// Not serialized, and it raises a change event only when the whole dictionary is replaced.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Dictionary<double, string> MaintainListOfTriggers
        {
            get => _maintainListOfTriggers;
            set
            {
                _maintainListOfTriggers = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_MAINTAIN_LIST_TRIGGERS_PROPERTY);
            }
        }

        /// <summary>
        /// Exposed for error display. Replacing the dictionary raises an event, but SetErrorMsg and
        /// ClearErrorMsg change it in place without raising one.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Dictionary<string, List<string>> IndicatorBackgroundErrorCollection
        {
            get => _indicatorBackgroundErrorCollection;
            set
            {
                _indicatorBackgroundErrorCollection = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_ERROR_COLLECTIONS_PROPERTY);
            }
        }

        [JsonIgnore, XmlIgnore]
        public bool IsValid
        {
            // Runs the validation for each name in _columnNames and returns false if any of them
            // reports a message. Each call also updates the error collection, so reading IsValid
            // has side effects.
            get
            {
                bool retValue = true;
                foreach (string columnName in _columnNames)
                {
                    // A non-null message means the property failed; RemoveErrorMsg then acts on
                    // the opacity name only.
                    if (ValidateProperty(columnName) != null)
                    {
                        RemoveErrorMsg(columnName);
                        retValue = false;
                    }
                }

                return retValue;
            }

            set
            {
                _isValid = value;
                OnPropertyChanged(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_IS_VALID_PROPERTY);
            }
        }

        /// <summary>
        /// Property to set the error
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public string Error
        {
            // Always null, so IDataErrorInfo reports no object-level error and all messages come
            // from the indexer.
            get => null;
        }

        /// <summary>
        /// IDataErrorInfo lookup used by data binding. It returns the message for opacity or image
        /// path and null for any other name, and it records or clears the entry in the error
        /// collection as a side effect.
        /// </summary>
        public string this[string propertyName]
        {
            get => ValidateProperty(propertyName);
        }
        #endregion

        #endregion PROPERTIES

        #region METHODS

        #region DEFAULT METHODS

        /// <summary>
        /// Subscribes to own property changes to keep the colors in sync with the user selection
        /// </summary>
        public override void SubscribeEvents()
        {
            // Wires the instance to its own PropertyChanged so that user-selected color changes
            // are copied into the active colors. Each call adds another subscription; Clone
            // already subscribes the copy, so calling this on a clone as well makes the handler
            // run twice.
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>  
        /// Clones the GalneraParameterEntityBase object.  
        /// It will create new object and gets the values for all the required fields.  
        /// </summary>  
        /// <returns>Returns the cloned object</returns>  
        public override object Clone()
        {
            // The initializer runs after the constructor and in the order written. FillType is
            // therefore assigned before BackgroundImageFullPath, so an image path survives only
            // when the source uses image fill. The three collections and the trigger dictionary
            // are assigned by reference and are shared with the source. BackgroundColor and
            // FontColor are assigned after their user-selected counterparts, so the source's
            // active colors are kept. No handler is attached during the initializer, so none of
            // these assignments raises an event.
            IndicatorBackgroundCommonEntity cloneObject = new IndicatorBackgroundCommonEntity
            {
                FillType = this.FillType,
                ImageSizeType = this.ImageSizeType,
                Caption = this.Caption,
                Opacity = this.Opacity,
                IsReset = this.IsReset,
                UserSelectedBackgroundColor = _userSelectedBackgroundColor,
                BackgroundColor = this.BackgroundColor,
                UserSelectedFontColor = _userSelectedFontColor,
                FontColor = this.FontColor,
                BackgroundImageFullPath = this.BackgroundImageFullPath,
                BackgroundImageFileName = this.BackgroundImageFileName,
                CompiledBackgroundImageFullPath = this.CompiledBackgroundImageFullPath,
                _ProjectId = this._ProjectId,
                _ScreenId = this._ScreenId,
                IsValid = this.IsValid,
                ResourcesFolder = this.ResourcesFolder,
                BackgroundPathCollectionForOFFState = this.BackgroundPathCollectionForOFFState,
                BackgroundPathCollectionForONState = this.BackgroundPathCollectionForONState,
                FinalBackgroundImageFilePath = this.FinalBackgroundImageFilePath,
                BackgroundPathCollectionForTrigger = this.BackgroundPathCollectionForTrigger,
                MaintainListOfTriggers = this.MaintainListOfTriggers
            };

            // Attached after the initializer so that copying the values raises no events; from now
            // on, changing a user-selected color on the copy updates its active color.
            cloneObject.PropertyChanged += cloneObject.OnPropertyChanged;

            return cloneObject;
        }

        /// <summary>  
        /// To dispose object  
        /// </summary>  
        public override void Dispose()
        {
        }
        
        #endregion DEFAULT METHODS

        #region PRIVATE METHODS

        /// <summary>  
        /// OnPropertyChanged 
        /// </summary>
        /// <param name="propertyName">propertyName</param>
        private void OnPropertyChanged(string propertyName)
        {
            // Raises PropertyChanged with the given name when at least one handler is attached;
            // with no subscribers it does nothing.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Applies the user selected colors when they change
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copies a user-selected color into the active one. Setting the active color raises
            // its own name, which matches neither branch, so this does not recurse. For example,
            // setting UserSelectedFontColor to "#FF0000" makes FontColor "#FF0000".
            string propertyName = e.PropertyName;
            if (propertyName == CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_USER_SELECTED_BG_COLOR_PROPERTY)
            {
                BackgroundColor = UserSelectedBackgroundColor;
            }
            else if (propertyName == CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_USER_SELECTED_FONT_COLOR_PROPERTY)
            {
                FontColor = UserSelectedFontColor;
            }
        }

        /// <summary>  
        /// Converts object to string.  
        /// </summary>  
        /// <param name="obj">The object.</param>  
        /// <param name="type">The type.</param>  
        /// <returns>Retuens conversion based on type</returns>  
        public string ConvertTypeToString(object obj, Type type)
        {
            // Looks up the TypeConverter registered for the given type and formats the value with
            // it; the color properties pass typeof(string).
            TypeConverter typeConverter = TypeDescriptor.GetConverter(type);
            return typeConverter.ConvertToString(obj);
        }

        /// <summary>  
        /// Converts type from string.  
        /// </summary>  
        /// <param name="propertyName">The propertyName.</param>  
        /// <param name="type">Type.</param>  
        /// <returns>Retuens conversion based on type</returns>  
        public object ConvertTypeFromString(string propertyName, Type type)
        {
            // Parses the text with the TypeConverter for the given type; the parameter holds the
            // text to parse, not a property name.
            TypeConverter typeConverter = TypeDescriptor.GetConverter(type);
            return typeConverter.ConvertFromString(propertyName);
        }

        /// <summary>
        /// Compares Background Image with existing path
        /// </summary>
        /// <param name="bgImagePath">Image Path</param>
        /// <returns>True if string not equal else false</returns>
        public bool IsBackgroundImageDifferent(string bgImagePath)
        {
            // string.Compare is culture-sensitive and case-sensitive, so "A.png" and "a.png" count
            // as different. Null compared with an empty string is also non-zero and counts as
            // different.
            return string.Compare(_backgroundImageFullPath, bgImagePath) != 0;
        }

        /// <summary>
        /// When app launches update the build version file resource folder 
        /// </summary>
        /// <param name="deletePrevResource">Variable deletePrevResource</param>
        /// <param name="shouldCloneResources">Variable shouldCloneResources</param>
        public override void UpdateResourcesFolder(bool deletePrevResource, bool shouldCloneResources)
        {
            // Any exception is logged and swallowed, so callers get no sign of failure; on failure
            // the image path may stay unchanged.
            try
            {
                string projectId = _ProjectId.ToString();
                string screenId = _ScreenId.ToString();
                string currentScreenPath = Path.Combine(WELDATECApplicationSettings.GetProjectScreensFolderPath(projectId), screenId);
                // Writes the field directly, so no change event is raised. The resulting path is
                // screens folder of the project, then the screen id, then the resources folder
                // name.
                _resourcesFolder = Path.Combine(currentScreenPath, CommonControls.Constants.IndicatorBackground.ResourcesFolder.ResourcesFolderName);

                if (!Directory.Exists(_resourcesFolder))
                {
                    Directory.CreateDirectory(_resourcesFolder);
                }

                // Deletes the old image only when its file name differs from the name it will have
                // in the resources folder and is not the default image.
                if (deletePrevResource)
                {
                    // delete previously backed-up image resource
                    DeleteUnusedResource(BackgroundImageFullPath, Path.Combine(_resourcesFolder, BackgroundImageFileName));
                }

                // Cloning copies the image under a new unique name. This must come before the next
                // line, which rebuilds the path from BackgroundImageFileName, so the rebuilt path
                // then points at the clone.
                if (shouldCloneResources)
                {
                    CloneResources();
                }

                // Moves the path into the current resources folder with the same file name. With a
                // non-image fill the setter stores an empty string instead.
                BackgroundImageFullPath = Path.Combine(_resourcesFolder, BackgroundImageFileName);
            }
            catch (Exception e)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Delete unused image from resource folder.
        /// </summary>
        /// <param name="oldBackgroundImageFullPath">Variable oldBackgroundImageFullPath</param>
        /// <param name="newBackgroundImageFullPath">Variable newBackgroundImageFullPath</param>
        public void DeleteUnusedResource(string oldBackgroundImageFullPath, string newBackgroundImageFullPath)
        {
            try
            {
                // Only file names are compared, so the same name in two different folders counts
                // as the same image and nothing is deleted.
                string oldBackgroundImageFileName = Path.GetFileName(oldBackgroundImageFullPath);
                string newBackgroundImageFileName = Path.GetFileName(newBackgroundImageFullPath);

                //In case of the default image no need to delete the image, as it is used as a default Image
                if (!string.Equals(oldBackgroundImageFileName, CommonControls.Constants.IndicatorBackground.ResourcesFolder.DefaultImageName) && !string.Equals(oldBackgroundImageFileName, newBackgroundImageFileName))
                {
                    if (File.Exists(oldBackgroundImageFullPath))
                    {
                        File.Delete(oldBackgroundImageFullPath);
                    }
                }
            }
            catch (Exception e)
            {
                // A file locked or missing at delete time is logged and otherwise ignored.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Replaces the file name with unique id
        /// </summary>
        /// <param name="strBackgroundImagePath">Variable strBackgroundImagePath</param>
        /// <returns>Returns a string  BackgroudImageFileNameWithUniqueID</returns>
        public static string ReplaceResourceFileNameWithUniqueID(string strBackgroundImagePath)
        {
            // Returns a new file name made of a fresh unique id plus the extension of the given
            // path, with no folder. For example "C:\img\logo.png" gives "<id>.png", and a path
            // without an extension gives the id alone.
            string bgImageFileNameWithUniqueID = WELDATECUniqueIDGen.GetUniqueID().ToString();
            string extension = Path.GetExtension(strBackgroundImagePath);
            string BackgroudImageFileNameWithUniqueID = bgImageFileNameWithUniqueID + extension;

            return BackgroudImageFileNameWithUniqueID;
        }

        /// <summary>
        /// Clone all resources to current folder.
        /// </summary>
        /// <param name="targetThemeResourceFolderPath">Variable targetThemeResourceFolderPath</param>
        /// <returns>Returns a string errors</returns>
        public string CopyResourcesToCurrentTheme(string targetThemeResourceFolderPath)
        {
            // An empty string means success or nothing to do; any other value is a message for the
            // caller.
            string errors = string.Empty;

            try
            {
                // Only image fill has a file to copy; for other fill types the method returns the
                // empty string without touching the disk.
                if (FillType == FillType.Image)
                {
                    if (File.Exists(BackgroundImageFullPath))
                    {
                        if (!File.Exists(targetThemeResourceFolderPath))
                        {
                            Directory.CreateDirectory(targetThemeResourceFolderPath);
                        }

                        /* Copy the Primary image from present theme to target theme. */
                        string backgroundImageFullPath = Path.Combine(targetThemeResourceFolderPath, Path.GetFileName(BackgroundImageFullPath));
                        // Overwrites any file of the same name in the target folder. The path is
                        // then moved to the copy, so the entity refers to the target folder from
                        // here on.
                        File.Copy(BackgroundImageFullPath, backgroundImageFullPath, true);
                        BackgroundImageFullPath = backgroundImageFullPath;
                    }
                    else
                    {
                        // The missing path is formatted into the localized message so the caller
                        // can show which file was missing.
                        errors = string.Format(LocalizationManager.GetString(Constants.IndicatorBackground.CompulsoryPropertiesInImageFill.FILEDOESNOTEXIST), BackgroundImageFullPath);
                    }
                }
            }
            catch (Exception e)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);
                // On an exception the returned text is the exception message; the error is also
                // logged.
                errors = e.Message;
            }

            return errors;
        }

        /// <summary>
        /// Clone the background Image resource.
        /// </summary>
        /// <returns>Returns a string errors</returns>
        public string CloneResources()
        {
            // Null means nothing was copied because the fill is not an image, or the copy
            // succeeded.
            string errors = null;

            if (FillType == FillType.Image)
            {
                // Copies the current image to a new unique name in _resourcesFolder and points the
                // entity at it. The previous file stays in place because the second argument is
                // false.
                errors = UpdateBackgroundImage(BackgroundImageFullPath, false);
            }

            return errors;
        }

        /// <summary>
        /// To delete resources of Primary and secondary image when user cancels
        /// </summary>
        public void DeleteResources()
        {
            // The order matters: the image is copied to the backup folder before it is deleted, so
            // UpdateBackgroundImage can later restore it. UpdateResourcesFolder then recomputes
            // the folder and repoints the path with the same file name, without deleting or
            // cloning.
            BackupUnsavedImageToResource(BackgroundImageFullPath);
            DeleteImageFileFromResourceFolder(BackgroundImageFullPath);
            UpdateResourcesFolder(false, false);
        }

        /// <summary>
        /// To delete resources of Triggered state image when user cancels
        /// </summary>
        public void DeleteResourcesForTriggers(string backgroundImageFullPath)
        {
            // Same backup, delete and refresh sequence as DeleteResources, but for a path passed
            // in by the caller instead of the current image.
            BackupUnsavedImageToResource(backgroundImageFullPath);
            DeleteImageFileFromResourceFolder(backgroundImageFullPath);
            UpdateResourcesFolder(false, false);
        }

        /// <summary>
        /// Backup the unsaved image from resource folder to backupresource folder 
        /// </summary>
        /// <param name="backgroundImageFileName">Variable backgroundImageFileName</param>
        private void BackupUnsavedImageToResource(string backgroundImageFileName)
        {
            try
            {
                // The folders are rebuilt from the ids on every call, which also refreshes
                // _resourcesFolder and _backUpResourcesFolder for later restores.
                string _activeProjectId = _ProjectId.ToString();
                string _activeScreenId = _ScreenId.ToString();
                GetResourceFolderAndBackupResourceFolderUsingProjectId(_activeProjectId, _activeScreenId);
                // A missing source file is skipped silently; no backup is made and nothing is
                // logged.
                if (File.Exists(backgroundImageFileName))
                {
                    if (!Directory.Exists(_backUpResourcesFolder))
                    {
                        Directory.CreateDirectory(_backUpResourcesFolder);
                    }

                    string backupImage = Path.Combine(_backUpResourcesFolder, Path.GetFileName(backgroundImageFileName));
                    // Overwrites any earlier backup with the same file name, so the backup folder
                    // holds at most one copy per name.
                    File.Copy(backgroundImageFileName, backupImage, true);
                }
            }
            catch (Exception e)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Gets Resource folder and backup resource folder using project Id and screen Id
        /// </summary>
        /// <param name="activeProjectId">Variable active projectId</param>
        /// <param name="activeScreenId">Variable activeScreenId</param>
        private void GetResourceFolderAndBackupResourceFolderUsingProjectId(string activeProjectId, string activeScreenId)
        {
            // Fills both shared folder fields without raising events. The backup folder is nested
            // inside the resources folder.
            string path = Path.Combine(WELDATECApplicationSettings.GetProjectScreensFolderPath(activeProjectId), activeScreenId);
            _resourcesFolder = Path.Combine(path, CommonControls.Constants.IndicatorBackground.ResourcesFolder.ResourcesFolderName);
            _backUpResourcesFolder = Path.Combine(_resourcesFolder, CommonControls.Constants.IndicatorBackground.ResourcesFolder.BackupResourcesFolder);
        }

        /// <summary>
        /// Delete unwanted image from the resource folder
        /// </summary>
        /// <param name="backgroundImageFileName">Variable backgroundImageFileName</param>
        private void DeleteImageFileFromResourceFolder(string backgroundImageFileName)
        {
            // There is no try/catch here, so a failed delete raises an exception to
            // DeleteResources or DeleteResourcesForTriggers.
            if (File.Exists(backgroundImageFileName))
            {
                // Forces a collection and runs pending finalizers, so that objects no longer in
                // use which still hold the file open release it before the delete.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                File.Delete(backgroundImageFileName);
            }
        }

        /// <summary>
        /// Update the Background Image Full path and the file path.
        /// </summary>
        /// <param name="imageFullPath">Variable imageFullPat</param>
        /// <param name="deletePrevResource">Variable deletePrevResource</param>
        /// <returns>Returns a string errors</returns>
        public string UpdateBackgroundImage(string imageFullPath, bool deletePrevResource)
        {
            string errors = null;
            try
            {
                // Set when the source was missing and a restore from backup was attempted, so the
                // restored copy can be removed after it has been duplicated.
                bool removeBackUpCopy = false;

                if (!File.Exists(imageFullPath))
                {
                    // Restores the backup of the current image into _resourcesFolder. This helps
                    // only when imageFullPath is that same resources-folder path, as it is when
                    // CloneResources passes BackgroundImageFullPath.
                    CopyBackUpImageToResourceFolder();
                    removeBackUpCopy = true;
                }

                if (File.Exists(imageFullPath))
                {
                    // The file name is set before the path. For example, a source "R\a.png" is
                    // copied to "R\<id>.png", and the path becomes "R\<id>.png" when the fill is
                    // an image.
                    BackgroundImageFileName = ReplaceResourceFileNameWithUniqueID(imageFullPath);
                    string destCopyFile = Path.Combine(_resourcesFolder, BackgroundImageFileName);
                    File.Copy(imageFullPath, destCopyFile, true);
                    BackgroundImageFullPath = destCopyFile;

                    // delete the backup file
                    if (removeBackUpCopy)
                    {
                        // Deletes the restored copy at the original path only if the new path
                        // differs from it. For example, after restoring "R\a.png" and copying it
                        // to "R\<id>.png", "R\a.png" is deleted.
                        if (!string.Equals(BackgroundImageFullPath, imageFullPath))
                        {
                            if (File.Exists(imageFullPath))
                            {
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                                File.Delete(imageFullPath);
                            }
                        }
                    }
                }
                else
                {
                    // Reached when the source is still missing after the restore attempt; the
                    // entity is left unchanged.
                    errors = string.Format(LocalizationManager.GetString(Constants.IndicatorBackground.CompulsoryPropertiesInImageFill.FILEDOESNOTEXIST), imageFullPath);
                }
            }
            catch (Exception e)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);
                // On an exception the message is returned and the file name may already have been
                // changed.
                errors = e.Message;
            }

            return errors;
        }

        /// <summary>
        /// Copy the image from backUp resource folder to resource folder
        /// </summary>
        public void CopyBackUpImageToResourceFolder()
        {
            try
            {
                string projectId = _ProjectId.ToString();
                string screenId = _ScreenId.ToString();
                // Uses the file name of the current image, not any path passed to
                // UpdateBackgroundImage.
                string activeImageName = Path.GetFileName(BackgroundImageFullPath);

                // If _backUpResourcesFolder has never been set, or the folder does not exist,
                // nothing is copied.
                if (Directory.Exists(_backUpResourcesFolder))
                {
                    // Copy Primary Image if present
                    string currentImageBackupPath = Path.Combine(_backUpResourcesFolder, activeImageName);
                    string currentImageDestPath = Path.Combine(_resourcesFolder, activeImageName);
                    if (File.Exists(currentImageBackupPath))
                    {
                        // Overwrites whatever file is in the resources folder under that name.
                        File.Copy(currentImageBackupPath, currentImageDestPath, true);
                    }
                }
            }
            catch (Exception e)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Copy the file to compiled folder
        /// </summary>
        private void CopyFileToCompiledFolder()
        {
            try
            {
                string projectId = _ProjectId.ToString();
                string screenId = _ScreenId.ToString();

                // The compiled output mirrors the edit layout: compiled screens folder, then
                // screen id, then the resources folder name.
                string compiledPath = Path.Combine(WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(projectId), screenId.ToString());
                if (!Directory.Exists(compiledPath))
                {
                    Directory.CreateDirectory(compiledPath);
                }

                string compiledResourceFolder = Path.Combine(compiledPath, CommonControls.Constants.IndicatorBackground.ResourcesFolder.ResourcesFolderName);
                if (!Directory.Exists(compiledResourceFolder))
                {
                    Directory.CreateDirectory(compiledResourceFolder);
                }

                // The compiled path is set before the copy, so a failed copy leaves the path
                // pointing at a missing file; Compile detects this through File.Exists.
                this.CompiledBackgroundImageFullPath = Path.Combine(compiledResourceFolder, BackgroundImageFileName);
                File.Copy(BackgroundImageFullPath, CompiledBackgroundImageFullPath, true);
            }
            catch (Exception e)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// To Delete the Unused Image when okay is choosen
        /// </summary>
        /// <param name="fillType">fillType</param>
        /// <param name="backPathCollection">backPathCollection</param>
        public void DeleteUnusedImagesFromResourceFolderWhenOkChoose(FillType fillType, ObservableCollection<string> backPathCollection)
        {
            // Without image fill none of the gathered images are needed, so each one that still
            // exists is deleted.
            if ((fillType == FillType.Color) || (fillType == FillType.None))
            {
                foreach (string imagename in backPathCollection.ToList())
                {
                    if (File.Exists(imagename))
                    {
                        File.Delete(imagename);
                        backPathCollection.RemoveAt(backPathCollection.Count - 1);
                    }
                }
            }

            // With image fill and more than one gathered path, the last entry is the image to
            // keep. For example, [a, b, c] deletes a and b. The loop assigns
            // FinalBackgroundImageFilePath on every pass, so it ends as c. A list with one entry
            // deletes nothing and leaves FinalBackgroundImageFilePath unchanged.
            if ((fillType == FillType.Image) && (backPathCollection.Count > 1))
            {
                string finalImage = backPathCollection.Last();
                foreach (string imagename in backPathCollection.ToList())
                {
                    if (!string.Equals(imagename, finalImage) && File.Exists(imagename))
                    {
                        File.Delete(imagename);
                    }

                    this.FinalBackgroundImageFilePath = imagename;
                }
            }

            // The list is emptied for every fill type, including those neither branch handles.
            backPathCollection.Clear();
        }

        /// <summary>
        /// To Delete the Unused Image when Cancel is choosen
        /// </summary>
        /// <param name="fillType">fillType</param>
        /// <param name="backPathCollection">backPathCollection</param>
        public void DeleteUnusedImagesFromResourceFolderWhenCancelChoose(FillType fillType, ObservableCollection<string> backPathCollection)
        {
            // On cancel every gathered image that still exists is deleted. The image branch and
            // the color or none branch do the same thing.
            if (fillType == FillType.Image)
            {
                foreach (string imagename in backPathCollection.ToList())
                {
                    if (File.Exists(imagename))
                    {
                        File.Delete(imagename);
                        backPathCollection.RemoveAt(backPathCollection.Count - 1);
                    }
                }
            }

            if ((fillType == FillType.Color) || (fillType == FillType.None))
            {
                foreach (string imagename in backPathCollection.ToList())
                {
                    if (File.Exists(imagename))
                    {
                        File.Delete(imagename);
                        backPathCollection.RemoveAt(backPathCollection.Count - 1);
                    }
                }
            }

            // The list is emptied afterwards, so a second call finds nothing to delete.
            backPathCollection.Clear();
        }
        #endregion PRIVATE METHODS

        #region INDEXER METHODS

        /// <summary>
        /// Property name used to validate errors in properties
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <returns>Error message or null</returns>
        private string ValidateProperty(string propertyName)
        {
            // Names other than opacity and image path fall through the switch and return null
            // without touching the error collection.
            string errorMessage = null;

            switch (propertyName)
            {
                // Valid range is 0 to 1 inclusive. Comparisons with a null Opacity are false, so
                // null reaches the second check. For example, 1.5 and null give the message, while
                // 0.5 clears it and returns null.
                case CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_OPACITY_PROPERTY:
                    {
                        errorMessage = LocalizationManager.GetString(CommonControls.Constants.IndicatorBackground.CompulsoryPropertiesInImageFill.OPACITYCANNOTEMPTY);
                        if (Opacity > 1 || Opacity < 0)
                        {
                            SetErrorMsg(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_OPACITY_PROPERTY, errorMessage);
                        }
                        else if (Opacity == null)
                        {
                            SetErrorMsg(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_OPACITY_PROPERTY, errorMessage);
                        }
                        else
                        {
                            ClearErrorMsg(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_OPACITY_PROPERTY, errorMessage);
                            errorMessage = null;
                        }
                    }

                    break;
                // Checked only for image fill. A path that is null or empty, or a file name equal
                // to the default image name or the resources folder name, is an error. Any other
                // fill clears the error.
                case CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BG_IMG_FULL_PATH_PROPERTY:
                    {
                        errorMessage = LocalizationManager.GetString(CommonControls.Constants.IndicatorBackground.CompulsoryPropertiesInImageFill.FILENAMECANNOTEMPTY);
                        if (FillType == FillType.Image)
                        {
                            if (BackgroundImageFullPath == null || BackgroundImageFullPath == string.Empty || BackgroundImageFullPath == string.Empty || BackgroundImageFileName == CommonControls.Constants.IndicatorBackground.ResourcesFolder.DefaultImageName || BackgroundImageFileName == CommonControls.Constants.IndicatorBackground.ResourcesFolder.ResourcesFolderName)
                            {
                                SetErrorMsg(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BG_IMG_FULL_PATH_PROPERTY, errorMessage);
                            }
                            else
                            {
                                ClearErrorMsg(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BG_IMG_FULL_PATH_PROPERTY, errorMessage);
                                errorMessage = null;
                            }
                        }
                        else
                        {
                            ClearErrorMsg(CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_BG_IMG_FULL_PATH_PROPERTY, errorMessage);
                            errorMessage = null;
                        }
                    }

                    break;
            }

            return errorMessage;
        }

        /// <summary>
        /// Set error message
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <param name="errorMessage">Error Message</param>
        private void SetErrorMsg(string propertyName, string errorMessage)
        {
            // Creates the list on first use, so callers never need to add the key beforehand.
            if (!_indicatorBackgroundErrorCollection.ContainsKey(propertyName))
            {
                _indicatorBackgroundErrorCollection[propertyName] = new List<string>();
            }

            // Adding a message already present does nothing; new messages go to the front, so
            // index 0 is the most recent one.
            if (!_indicatorBackgroundErrorCollection[propertyName].Contains(errorMessage))
            {
                _indicatorBackgroundErrorCollection[propertyName].Insert(0, errorMessage);
            }
        }

        /// <summary>
        /// Clear error message
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="errorMessage">Error message</param>
        private void ClearErrorMsg(string propertyName, string errorMessage)
        {
            // Removes only the given message. When the list becomes empty the key is dropped, so
            // ContainsKey still means an active error.
            if (_indicatorBackgroundErrorCollection.ContainsKey(propertyName) &&
                _indicatorBackgroundErrorCollection[propertyName].Contains(errorMessage))
            {
                _indicatorBackgroundErrorCollection[propertyName].Remove(errorMessage);
                if (_indicatorBackgroundErrorCollection[propertyName].Count == 0)
                {
                    _indicatorBackgroundErrorCollection.Remove(propertyName);
                }
            }
        }

        /// <summary>
        /// remove the error when applicable 
        /// </summary>
        /// <param name="propertyName">Property name</param>
        private void RemoveErrorMsg(string propertyName)
        {
            // Only the opacity name has an effect: it clears Opacity to null and raises its change
            // event. Any other name does nothing.
            if (propertyName == CommonControls.Constants.IndicatorBackground.ParameterName.BG_IMG_OPACITY_PROPERTY)
            {
                Opacity = null;
            }
        }
        #endregion INDEXER METHODS
        
        #region IVISCONCONTROL METHODS
        /// <summary>  
        /// Compile the data.  
        /// </summary>  
        /// <returns>Retuens the success state</returns>  
        public override bool Compile()
        {
            // Only image fill produces a compiled resource. Success means the copy now exists at
            // CompiledBackgroundImageFullPath; other fill types return true without copying.
            if (FillType == FillType.Image)
            {
                CopyFileToCompiledFolder();
                return File.Exists(CompiledBackgroundImageFullPath);
            }

            return true;
        }

        /// <summary>  
        ///  method implementation of IGalneraControl.SetHeightWidthLeftTopAngleToGalnera.  
        /// </summary>  
        /// <param name="screenHeight">The screen height.</param>  
        /// <param name="screenWidth">The screen width.</param>  
        /// <param name="galneraHeight">Galnera Height.</param>  
        /// <param name="galneraWidth">Galnera Width.</param>  
        /// <param name="GalneraLeft">Galnera Left.</param>  
        /// <param name="galneraTop">Galnera Top.</param>  
        /// <param name="galneraAngle">Galnera Angle.</param>  
        /// <param name="galneraParameter">galneraParameter.</param>  
        public void SetHeightWidthLeftTopAngleToGalnera(double screenHeight, double screenWidth, double galneraHeight, double galneraWidth, double GalneraLeft, double galneraTop, double galneraAngle, GalneraParameterBase galneraParameter)
        {
            // Inputs are fractions of the screen and are scaled to screen units. For example, with
            // a 1080 by 1920 screen, galneraHeight 0.25 gives Height 270 and GalneraLeft 0.5 gives
            // Left 960. The angle is passed through unchanged.
            galneraParameter.Height = screenHeight * galneraHeight;
            galneraParameter.Width = screenWidth * galneraWidth;
            galneraParameter.Left = GalneraLeft * screenWidth;
            galneraParameter.Top = galneraTop * screenHeight;
            galneraParameter.Angle = galneraAngle;
        }

        /// <summary>
        /// Scales a line's start and end points (fractions of the screen) to the screen size.
        /// </summary>
        public void SetStartxStartyEndxEndyToLineGalnera(double screenHeight, double screenWidth, double startx, double starty, double endx, double endy, double galneraAngle, GalneraParameterBase galneraParameter)
        {
            // X values scale by screen width and Y values by screen height. For example, startx
            // 0.1 on a 1920-wide screen gives Startx 192. The angle is copied unchanged.
            galneraParameter.Startx = startx * screenWidth;
            galneraParameter.Starty = starty * screenHeight;
            galneraParameter.Endx = endx * screenWidth;
            galneraParameter.Endy = endy * screenHeight;
            galneraParameter.Angle = galneraAngle;
        }
        #endregion IVISCONCONTROL METHODS

        #endregion METHODS
    }
}
