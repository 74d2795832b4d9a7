/*
 * Holds one background setting for a visual element (fill as color, image or none, image size,
 * opacity, caption, background and font colors) and manages the image file behind it on disk.
 * Image files live in a Resources folder under the project's screen folder, with a BackUp folder
 * inside it that holds copies made before deletion. UpdateResourcesFolder, UpdateBackgroundImage
 * and the Delete methods move files between these folders and repoint BackgroundImageFullPath.
 * Compile copies the image into the compiled screens folder, and that copy's path is the one
 * written to JSON as bgImage. Validation through IDataErrorInfo keeps a list of messages per
 * property, and once SubscribeEvents has run, colors the user picks are mirrored into the
 * effective colors.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities
{
    /// <summary>
    /// Every property setter raises PropertyChanged with the property's name. The instance also
    /// listens to its own event after SubscribeEvents or Clone, so setting
    /// UserSelectedBackgroundColor or UserSelectedFontColor then overwrites BackgroundColor or
    /// FontColor.
    /// </summary>
    public class AssignBackgroundCommonEntity : GalneraParamterEntityBase, INotifyPropertyChanged, ICloneable, IDisposable, IDataErrorInfo
    {
        private StyleMapping.Background.FillType _fillType;

        private StyleMapping.Background.ImageSizeType _imageSize;

        private double? _opacityValue;

        private string _caption;

        private string _bgColor;

        private string _fontColor;

        private string _userSelectedBackgroundColor;

        private string _userSelectedFontColor;

        private string _bgImagePath;

        /// <summary>
        /// Path of the copy in the compiled screen's Resources folder, set by Compile; it goes to
        /// JSON only, while the editing path goes to XML only.
        /// </summary>
        private string _compiledBackgroundImageFullPath;

        private bool _isReset;

        /// <summary>
        /// Resources folder under the project's screens folder and the screen id;
        /// UpdateResourcesFolder and UpdatePaths rebuild it from _ProjectId and _ScreenId rather
        /// than keeping a serialized value.
        /// </summary>
        private string _resourcesFolder;

        /// <summary>
        /// BackUp folder inside the Resources folder; it receives a copy of an image before
        /// deletion, and CopyBackUpImageToResourceFolder restores from it.
        /// </summary>
        private string _backUpResourcesFolder;

        private string _backgroundImageFileName;

        private string _finalBackgroundImageFilePath;

        private bool _isValid;

        /// <summary>
        /// Lists of image paths that are written to XML but not to JSON; the DeleteUnusedImages
        /// methods take such a list, delete its files and empty it.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private ObservableCollection<string> _backgroundPathCollectionForOFFState;

        [JsonIgnore]
        [XmlIgnore]
        private ObservableCollection<string> _backgroundPathCollectionForONState;

        [JsonIgnore]
        [XmlIgnore]
        private ObservableCollection<string> _backgroundPathCollectionForTrigger;

        /// <summary>
        /// Names checked by IsValid; ValidateProperty handles exactly these two and returns null
        /// for any other name.
        /// </summary>
        private readonly string[] _validationProperties = new string[] { "Opacity", "BackgroundImageFullPath" };

        /// <summary>
        /// Not serialized; Clone hands the same dictionary instance to the copy.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<double, string> _maintainListOfTriggers = new Dictionary<double, string>();

        /// <summary>
        /// Maps a property name to its current validation messages; the failure handler adds to it
        /// and the success handler removes entries.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> _assignBackgroundErrorCollection = new Dictionary<string, List<string>>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Drops the original name and keeps only the extension, so logo.png becomes &lt;id&gt;.png
        /// and each copy into a Resources folder gets a new name.
        /// </summary>
        public static string ReplaceResourceFileNameWithUniqueID(string strBackgroundImagePath)
        {
            string text = WELDATECUniqueIDGen.GetUniqueID().ToString();
            string extension = Path.GetExtension(strBackgroundImagePath);
            return text + extension;
        }

        /// <summary>
        /// FillType is set to Color before BackgroundImageFullPath, so the path setter stores an
        /// empty string. The color sync handler is not attached here, so until SubscribeEvents is
        /// called, changing the user-selected colors leaves the effective colors unchanged.
        /// </summary>
        public AssignBackgroundCommonEntity()
        {
            FillType = StyleMapping.Background.FillType.Color;
            ImageSizeType = StyleMapping.Background.ImageSizeType.Large;
            BackgroundImageFullPath = string.Empty;
            _isReset = false;
            BackgroundColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BACKGROUND_COLOR;
            FontColor = "#FF000000";
            UserSelectedFontColor = "#FF000000";
            UserSelectedBackgroundColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BACKGROUND_COLOR;
            Opacity = 1.0;
            BackgroundPathCollectionForONState = new ObservableCollection<string>();
            BackgroundPathCollectionForOFFState = new ObservableCollection<string>();
            BackgroundPathCollectionForTrigger = new ObservableCollection<string>();
        }

        public override void SubscribeEvents()
        {
            PropertyChanged += AssignBackgroundCommonEntity_PropertyChanged;
        }

        /// <summary>
        /// Copies the user choice into the effective color. The effective setters raise their own
        /// property names, which this switch does not match, so no loop arises.
        /// </summary>
        private void AssignBackgroundCommonEntity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
            case "UserSelectedBackgroundColor":
                BackgroundColor = UserSelectedBackgroundColor;
                break;
            case "UserSelectedFontColor":
                FontColor = UserSelectedFontColor;
                break;
            }
        }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "bgOption")][XmlAttribute("bgOption")]
        public StyleMapping.Background.FillType FillType
        {
            get
            {
                return _fillType;
            }
            set
            {
                _fillType = value;
                OnPropertyChanged("FillType");
            }
        }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "ImageSizeType")][XmlAttribute("ImageSizeType")]
        public StyleMapping.Background.ImageSizeType ImageSizeType
        {
            get
            {
                return _imageSize;
            }
            set
            {
                _imageSize = value;
                OnPropertyChanged("ImageSizeType");
            }
        }

        [JsonProperty(PropertyName = "caption")][XmlAttribute("caption")]
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                OnPropertyChanged("Caption");
            }
        }

        /// <summary>
        /// Nullable so that a failed validation can clear it; reading IsValid sets it to null when
        /// it lies outside 0 to 1.
        /// </summary>
        [JsonProperty(PropertyName = "opacity")][XmlElement("Opacity", IsNullable = true)]
        public double? Opacity
        {
            get
            {
                return _opacityValue;
            }
            set
            {
                _opacityValue = value;
                OnPropertyChanged("Opacity");
            }
        }

        [JsonIgnore][XmlIgnore]
        public string BackgroundColor
        {
            get
            {
                return _bgColor;
            }
            set
            {
                _bgColor = value;
                OnPropertyChanged("BackgroundColor");
            }
        }

        [JsonIgnore][XmlIgnore]
        public string FontColor
        {
            get
            {
                return _fontColor;
            }
            set
            {
                _fontColor = value;
                OnPropertyChanged("FontColor");
            }
        }

        [JsonIgnore][XmlIgnore]
        public string UserSelectedBackgroundColor
        {
            get
            {
                return _userSelectedBackgroundColor;
            }
            set
            {
                _userSelectedBackgroundColor = value;
                OnPropertyChanged("UserSelectedBackgroundColor");
            }
        }

        [JsonIgnore][XmlIgnore]
        public string UserSelectedFontColor
        {
            get
            {
                return _userSelectedFontColor;
            }
            set
            {
                _userSelectedFontColor = value;
                OnPropertyChanged("UserSelectedFontColor");
            }
        }

        /// <summary>
        /// Serialized form of BackgroundColor, passed through the string TypeConverter; the getter
        /// writes null instead of converting when no color is set.
        /// </summary>
        [JsonProperty(PropertyName = "bgColor")][XmlAttribute("bgColor")]
        public string BackgroundColorToString
        {
            get
            {
                if (_bgColor != null)
                {
                    return ConvertTypeToString(BackgroundColor, typeof(string));
                }
                return null;
            }
            set
            {
                BackgroundColor = (string)ConvertTypeFromString(value, typeof(string));
            }
        }

        /// <summary>
        /// Same pattern as BackgroundColorToString, applied to FontColor.
        /// </summary>
        [JsonProperty(PropertyName = "fontColor")][XmlAttribute("fontColor")]
        public string FontColorToString
        {
            get
            {
                if (_fontColor != null)
                {
                    return ConvertTypeToString(FontColor, typeof(string));
                }
                return null;
            }
            set
            {
                FontColor = (string)ConvertTypeFromString(value, typeof(string));
            }
        }

        [JsonProperty(PropertyName = "bgImage")][XmlIgnore]
        public string CompiledBackgroundImageFullPath
        {
            get
            {
                return _compiledBackgroundImageFullPath;
            }
            set
            {
                _compiledBackgroundImageFullPath = value;
                OnPropertyChanged("CompiledBackgroundImageFullPath");
            }
        }

        /// <summary>
        /// Saved to XML only; the constructor starts it as false.
        /// </summary>
        [JsonIgnore][XmlAttribute("IsReset")]
        public bool IsReset
        {
            get
            {
                return _isReset;
            }
            set
            {
                _isReset = value;
                OnPropertyChanged("IsReset");
            }
        }

        [JsonIgnore][XmlIgnore]
        public string ResourcesFolder
        {
            get
            {
                return _resourcesFolder;
            }
            set
            {
                _resourcesFolder = value;
                OnPropertyChanged("ResourcesFolder");
            }
        }

        [JsonIgnore][XmlIgnore]
        public string BackUpResourcesFolder
        {
            get
            {
                return _backUpResourcesFolder;
            }
            set
            {
                _backUpResourcesFolder = value;
                OnPropertyChanged("BackUpResourcesFolder");
            }
        }

        /// <summary>
        /// When the cached name is empty, it derives and caches the name from
        /// BackgroundImageFullPath, so .../Resources/ab12.png gives ab12.png. Once cached, the name
        /// stops following later path changes until it is set again.
        /// </summary>
        [JsonIgnore][XmlIgnore]
        public string BackgroundImageFileName
        {
            get
            {
                if (_backgroundImageFileName == null || _backgroundImageFileName == string.Empty)
                {
                    _backgroundImageFileName = Path.GetFileName(BackgroundImageFullPath);
                }
                return _backgroundImageFileName;
            }
            set
            {
                _backgroundImageFileName = value;
                OnPropertyChanged("BackgroundImageFileName");
            }
        }

        /// <summary>
        /// Keeps the value only when FillType is Image; any other fill type stores an empty string,
        /// so FillType must be set before this path. PropertyChanged is raised only when the file
        /// exists, so a missing path is stored without notification.
        /// </summary>
        [JsonIgnore][XmlAttribute("bgImage")]
        public string BackgroundImageFullPath
        {
            get
            {
                return _bgImagePath;
            }
            set
            {
                if (FillType == StyleMapping.Background.FillType.Image)
                {
                    _bgImagePath = value;
                    if (File.Exists(_bgImagePath))
                    {
                        OnPropertyChanged("BackgroundImageFullPath");
                    }
                }
                else
                {
                    _bgImagePath = string.Empty;
                }
            }
        }

        [JsonIgnore][XmlAttribute("bgFinalImage")]
        public string FinalBackgroundImageFilePath
        {
            get
            {
                return _finalBackgroundImageFilePath;
            }
            set
            {
                _finalBackgroundImageFilePath = value;
                OnPropertyChanged("FinalBackgroundImageFilePath");
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> AssignBackgroundErrorCollection
        {
            get
            {
                return _assignBackgroundErrorCollection;
            }
            set
            {
                _assignBackgroundErrorCollection = value;
                OnPropertyChanged("AssignBackgroundErrorCollection");
            }
        }

        [JsonIgnore]
        [XmlElement("backgroundPathCollectionForOFFState")]
        public ObservableCollection<string> BackgroundPathCollectionForOFFState
        {
            get
            {
                return _backgroundPathCollectionForOFFState;
            }
            set
            {
                _backgroundPathCollectionForOFFState = value;
                OnPropertyChanged("BackgroundPathCollectionForOFFState");
            }
        }

        [JsonIgnore]
        [XmlElement("BackgroundPathCollectionForONState")]
        public ObservableCollection<string> BackgroundPathCollectionForONState
        {
            get
            {
                return _backgroundPathCollectionForONState;
            }
            set
            {
                _backgroundPathCollectionForONState = value;
                OnPropertyChanged("BackgroundPathCollectionForONState");
            }
        }

        [JsonIgnore]
        [XmlElement("BackgroundPathCollectionForTrigger")]
        public ObservableCollection<string> BackgroundPathCollectionForTrigger
        {
            get
            {
                return _backgroundPathCollectionForTrigger;
            }
            set
            {
                _backgroundPathCollectionForTrigger = value;
                OnPropertyChanged("BackgroundPathCollectionForTrigger");
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<double, string> MaintainListOfTriggers
        {
            get
            {
                return _maintainListOfTriggers;
            }
            set
            {
                _maintainListOfTriggers = value;
                OnPropertyChanged("MaintainListOfTriggers");
            }
        }

        /// <summary>
        /// Recomputed on every read. It runs ValidateProperty for both names, which updates
        /// AssignBackgroundErrorCollection, and on an Opacity failure it sets Opacity to null. For
        /// example, Opacity 1.5 gives false and leaves Opacity null, so a second read still gives
        /// false.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                bool flag = true;
                string[] validationProperties = _validationProperties;
                foreach (string text in validationProperties)
                {
                    if (ValidateProperty(text) != null)
                    {
                        ResetProperty(text);
                        flag = false;
                    }
                }
                return flag;
            }
            set
            {
                _isValid = value;
                OnPropertyChanged("IsValid");
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        public string Error => null;

        /// <summary>
        /// Each lookup runs ValidateProperty, so asking for a name also adds or removes that name's
        /// entry in AssignBackgroundErrorCollection.
        /// </summary>
        public string this[string propertyName] => ValidateProperty(propertyName);

        /// <summary>
        /// The order inside the initializer matters. FillType is copied before
        /// BackgroundImageFullPath, so the path survives only for Image fills, and IsValid =
        /// IsValid runs the validating getter on this instance, which may set Opacity to null
        /// before Opacity is copied. The three path collections and MaintainListOfTriggers become
        /// the same instances in both objects, so edits made through either one show in the other.
        /// </summary>
        public override object Clone()
        {
            AssignBackgroundCommonEntity obj = new AssignBackgroundCommonEntity()
            {
                FillType = FillType,
                ImageSizeType = ImageSizeType,
                Caption = Caption,
                IsReset = IsReset,
                UserSelectedBackgroundColor = _userSelectedBackgroundColor,
                BackgroundColor = BackgroundColor,
                UserSelectedFontColor = _userSelectedFontColor,
                FontColor = FontColor,
                BackgroundImageFullPath = BackgroundImageFullPath,
                BackgroundPathCollectionForOFFState = BackgroundPathCollectionForOFFState,
                BackgroundPathCollectionForONState = BackgroundPathCollectionForONState,
                BackgroundImageFileName = BackgroundImageFileName,
                CompiledBackgroundImageFullPath = CompiledBackgroundImageFullPath,
                _ProjectId = _ProjectId,
                _ScreenId = _ScreenId,
                IsValid = IsValid,
                Opacity = Opacity,
                ResourcesFolder = ResourcesFolder,
                FinalBackgroundImageFilePath = FinalBackgroundImageFilePath,
                BackgroundPathCollectionForTrigger = BackgroundPathCollectionForTrigger,
                MaintainListOfTriggers = MaintainListOfTriggers
            };
            // Attached after the initializer, so the copied BackgroundColor and FontColor are not
            // replaced while the user-selected colors are assigned; from here on the clone keeps
            // its colors in sync.
            obj.PropertyChanged += obj.AssignBackgroundCommonEntity_PropertyChanged;
            return obj;
        }

        public override void Dispose()
        {
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Thin wrappers over the TypeConverter for the given type, used by the color string
        /// properties.
        /// </summary>
        public string ConvertTypeToString(object obj, Type type)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            return converter.ConvertToString(obj);
        }

        public object ConvertTypeFromString(string propertyName, Type type)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            return converter.ConvertFromString(propertyName);
        }

        /// <summary>
        /// Rebuilds _resourcesFolder from _ProjectId and _ScreenId and creates it when needed. It
        /// then optionally deletes the old image, optionally copies it under a new unique name, and
        /// finally points BackgroundImageFullPath at Resources plus BackgroundImageFileName. The
        /// folder must be set first because CloneResources copies into it. With an empty file name
        /// the final path is the folder itself, which ValidateProperty rejects through its
        /// Resources name check.
        /// </summary>
        public override void UpdateResourcesFolder(bool deletePrevResource, bool shouldCloneResources)
        {
            string projectId = _ProjectId.ToString();
            string screenId = _ScreenId.ToString();
            string projectScreenFolderPath = WELDATECApplicationSettings.GetProjectScreensFolderPath(projectId);
            string path = Path.Combine(projectScreenFolderPath, screenId);
            _resourcesFolder = Path.Combine(path, "Resources");
            if (!Directory.Exists(_resourcesFolder))
            {
                Directory.CreateDirectory(_resourcesFolder);
            }
            if (deletePrevResource)
            {
                // Deletes the current file only when its name differs from the target name; moving
                // A/Resources/x.png to B/Resources/x.png keeps the file because both names are
                // x.png.
                DeleteUnusedResource(BackgroundImageFullPath, Path.Combine(_resourcesFolder, BackgroundImageFileName));
            }
            if (shouldCloneResources)
            {
                CloneResources();
            }
            BackgroundImageFullPath = Path.Combine(_resourcesFolder, BackgroundImageFileName);
        }

        /// <summary>
        /// Compares file names only, not folders, and never deletes DefaultImage.png.
        /// </summary>
        public void DeleteUnusedResource(string oldBackgroundImageFullPath, string newBackgroundImageFullPath)
        {
            string fileName = Path.GetFileName(oldBackgroundImageFullPath);
            string fileName2 = Path.GetFileName(newBackgroundImageFullPath);
            if (!string.Equals(fileName, "DefaultImage.png") && !string.Equals(fileName, fileName2) && File.Exists(oldBackgroundImageFullPath))
            {
                // Forces a collection and runs pending finalizers before deleting, so finalizable
                // objects that still hold the file can release it; the same pattern comes before
                // the other deletes.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                File.Delete(oldBackgroundImageFullPath);
            }
        }

        /// <summary>
        /// Case-sensitive comparison of whole paths, not file names; null and the empty string
        /// count as different.
        /// </summary>
        public bool IsBackgroundImageDifferent(string bgImagePath)
        {
            return string.Compare(_bgImagePath, bgImagePath) != 0;
        }

        /// <summary>
        /// For Image fills, copies the current image into the target folder (creating it first),
        /// overwrites any file of the same name and repoints BackgroundImageFullPath there. Returns
        /// an empty string on success or for non-Image fills, and otherwise the localized
        /// missing-file message with the path filled in.
        /// </summary>
        public string CopyResourcesToCurrentTheme(string targetThemeResourceFolderPath)
        {
            string result = string.Empty;
            if (FillType == StyleMapping.Background.FillType.Image)
            {
                if (File.Exists(BackgroundImageFullPath))
                {
                    if (!File.Exists(targetThemeResourceFolderPath))
                    {
                        Directory.CreateDirectory(targetThemeResourceFolderPath);
                    }
                    string text = Path.Combine(targetThemeResourceFolderPath, Path.GetFileName(BackgroundImageFullPath));
                    File.Copy(BackgroundImageFullPath, text, overwrite: true);
                    BackgroundImageFullPath = text;
                }
                else
                {
                    result = string.Format(LocalizationManager.GetString("BGFileNotExistLocalize"), BackgroundImageFullPath);
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the image into _resourcesFolder under a new unique name without deleting the
        /// source; returns UpdateBackgroundImage's message, or an empty string for non-Image fills.
        /// </summary>
        public string CloneResources()
        {
            string result = string.Empty;
            if (FillType == StyleMapping.Background.FillType.Image)
            {
                result = UpdateBackgroundImage(BackgroundImageFullPath, deletePrevResource: false);
            }
            return result;
        }

        /// <summary>
        /// Order matters: back the image up into BackUp, delete it, then reset the folder. The
        /// final UpdateResourcesFolder points BackgroundImageFullPath at Resources plus the file
        /// name, which is the path of the file just deleted.
        /// </summary>
        public void DeleteResources()
        {
            DeleteTemporaryBGResourceFile(BackgroundImageFullPath);
            DeleteBGImageFromResourceFolder(_bgImagePath);
            UpdateResourcesFolder(deletePrevResource: false, shouldCloneResources: false);
        }

        /// <summary>
        /// The same sequence for a path supplied by the caller; the entity's own path is still
        /// reset by UpdateResourcesFolder.
        /// </summary>
        public void DeleteResourcesForTriggers(string backgroundImageFullPath)
        {
            DeleteTemporaryBGResourceFile(backgroundImageFullPath);
            DeleteBGImageFromResourceFolder(backgroundImageFullPath);
            UpdateResourcesFolder(deletePrevResource: false, shouldCloneResources: false);
        }

        /// <summary>
        /// Copies the file into the BackUp folder (creating the folder) and overwrites a backup of
        /// the same name; it deletes nothing, and a missing file is skipped.
        /// </summary>
        private void DeleteTemporaryBGResourceFile(string backgroundImageFullPath)
        {
            string projectId = _ProjectId.ToString();
            string text = _ScreenId.ToString();
            UpdatePaths(projectId, text);
            if (File.Exists(backgroundImageFullPath))
            {
                if (!Directory.Exists(_backUpResourcesFolder))
                {
                    Directory.CreateDirectory(_backUpResourcesFolder);
                }
                string path = Path.GetFileName(backgroundImageFullPath);
                string destFileName = Path.Combine(_backUpResourcesFolder, path);
                File.Copy(backgroundImageFullPath, destFileName, overwrite: true);
            }
        }

        /// <summary>
        /// Sets both folder fields without creating either folder.
        /// </summary>
        private void UpdatePaths(string projectId, string screenId)
        {
            string projectScreenFolderPath = WELDATECApplicationSettings.GetProjectScreensFolderPath(projectId);
            string path = Path.Combine(projectScreenFolderPath, screenId);
            _resourcesFolder = Path.Combine(path, "Resources");
            _backUpResourcesFolder = Path.Combine(_resourcesFolder, "BackUp");
        }

        /// <summary>
        /// A missing file is skipped without error.
        /// </summary>
        private void DeleteBGImageFromResourceFolder(string bgImagePath)
        {
            if (File.Exists(bgImagePath))
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                File.Delete(bgImagePath);
            }
        }

        /// <summary>
        /// If the source is missing, it first tries to restore BackUp/&lt;current file name&gt;
        /// into Resources. That restore reads its name from BackgroundImageFullPath, not from
        /// imageFullPath, so it helps only when the two match. A source that exists is copied into
        /// _resourcesFolder as &lt;unique id&gt;.&lt;ext&gt; and becomes the current path. When the
        /// source was missing and has been restored, the source file is deleted after the copy.
        /// Returns an empty string on success, or the localized missing-file message.
        /// </summary>
        public string UpdateBackgroundImage(string imageFullPath, bool deletePrevResource)
        {
            string result = string.Empty;
            bool isTempResource = false;
            if (!File.Exists(imageFullPath))
            {
                CopyBackUpImageToResourceFolder();
                isTempResource = true;
            }
            // Checked again because the restore may have just created the file.
            if (File.Exists(imageFullPath))
            {
                BackgroundImageFileName = ReplaceResourceFileNameWithUniqueID(imageFullPath);
                string text = Path.Combine(_resourcesFolder, BackgroundImageFileName);
                File.Copy(imageFullPath, text, overwrite: true);
                BackgroundImageFullPath = text;
                // Only a source that was missing and then restored is deleted, and never when it
                // is the same path as the new copy.
                if (isTempResource && !string.Equals(BackgroundImageFullPath, imageFullPath) && File.Exists(imageFullPath))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(imageFullPath);
                }
            }
            else
            {
                result = string.Format(LocalizationManager.GetString("BGFileNotExistLocalize"), imageFullPath);
            }
            return result;
        }

        /// <summary>
        /// Uses the current BackgroundImageFullPath's file name to copy BackUp/&lt;name&gt; over
        /// Resources/&lt;name&gt;; nothing happens when the folder or the backup file is missing.
        /// </summary>
        public void CopyBackUpImageToResourceFolder()
        {
            string projectId = _ProjectId.ToString();
            string screenId = _ScreenId.ToString();
            UpdatePaths(projectId, screenId);
            string fileName = Path.GetFileName(BackgroundImageFullPath);
            if (Directory.Exists(_backUpResourcesFolder))
            {
                string sourceFileName = Path.Combine(_backUpResourcesFolder, fileName);
                string destFileName = Path.Combine(_resourcesFolder, fileName);
                if (File.Exists(sourceFileName))
                {
                    File.Copy(sourceFileName, destFileName, overwrite: true);
                }
            }
        }

        /// <summary>
        /// Builds the compiled screens folder plus the screen id plus Resources, creating each
        /// level, and copies the current image there under BackgroundImageFileName, overwriting;
        /// File.Copy throws if the source is missing.
        /// </summary>
        private void CreateCompiledImageIfFillTypeIsImage()
        {
            string projectId = _ProjectId.ToString();
            string text = _ScreenId.ToString();
            string projectCompiledScreensFolderPath = WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(projectId);
            string path = Path.Combine(projectCompiledScreensFolderPath, text.ToString());
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string path2 = Path.Combine(path, "Resources");
            if (!Directory.Exists(path2))
            {
                Directory.CreateDirectory(path2);
            }
            CompiledBackgroundImageFullPath = Path.Combine(path2, BackgroundImageFileName);
            File.Copy(BackgroundImageFullPath, CompiledBackgroundImageFullPath, overwrite: true);
        }

        /// <summary>
        /// For Color or None, deletes every listed file that exists. For Image with more than one
        /// entry, deletes files and removes entries from the front until one is left: with [a, b,
        /// c], a and b are deleted and c's file stays on disk. In every case the list ends empty.
        /// </summary>
        public void DeleteUnusedImagesFromResourceFolderWhenOkChoose(StyleMapping.Background.FillType fillType, ObservableCollection<string> backPathCollection)
        {
            if (fillType == StyleMapping.Background.FillType.Color || fillType == StyleMapping.Background.FillType.None)
            {
                foreach (string item in backPathCollection.ToList())
                {
                    if (File.Exists(item))
                    {
                        File.Delete(item);
                        backPathCollection.RemoveAt(backPathCollection.Count - 1);
                    }
                }
            }
            if (fillType == StyleMapping.Background.FillType.Image && backPathCollection.Count > 1)
            {
                foreach (string item2 in backPathCollection.ToList())
                {
                    if (backPathCollection.Count > 1)
                    {
                        if (File.Exists(item2))
                        {
                            File.Delete(item2);
                        }
                        backPathCollection.Remove(item2);
                    }
                }
            }
            backPathCollection.Clear();
        }

        /// <summary>
        /// For Image, Color and None alike, deletes every listed file that exists, including the
        /// one the OK variant keeps; any other fill value deletes nothing. The list is always
        /// cleared.
        /// </summary>
        public void DeleteUnusedImagesFromResourceFolderWhenCancelChoose(StyleMapping.Background.FillType fillType, ObservableCollection<string> backPathCollection)
        {
            if (fillType == StyleMapping.Background.FillType.Image)
            {
                foreach (string item in backPathCollection.ToList())
                {
                    if (File.Exists(item))
                    {
                        File.Delete(item);
                        backPathCollection.RemoveAt(backPathCollection.Count - 1);
                    }
                }
            }
            if (fillType == StyleMapping.Background.FillType.Color || fillType == StyleMapping.Background.FillType.None)
            {
                foreach (string item2 in backPathCollection.ToList())
                {
                    if (File.Exists(item2))
                    {
                        File.Delete(item2);
                        backPathCollection.RemoveAt(backPathCollection.Count - 1);
                    }
                }
            }
            backPathCollection.Clear();
        }

        /// <summary>
        /// Returns the localized message on failure and null on success, and records either outcome
        /// in AssignBackgroundErrorCollection.
        /// </summary>
        private string ValidateProperty(string propertyName)
        {
            string result = null;
            switch (propertyName)
            {
            case "Opacity":
                result = LocalizationManager.GetString("OpacityMVMessage");
                // Comparisons with a null Opacity are false, so null falls through to the HasValue
                // check; 1.5 and -0.1 fail, while 0 and 1 pass.
                if (Opacity > 1.0 || Opacity < 0.0)
                {
                    HandlePropertyValidationFailure("Opacity", result);
                }
                else if (!Opacity.HasValue)
                {
                    HandlePropertyValidationFailure("Opacity", result);
                }
                else
                {
                    HandlePropertyValidationSuccess("Opacity", result);
                    result = null;
                }
                break;
            case "BackgroundImageFullPath":
                result = LocalizationManager.GetString("BGImageMVMessage");
                // Fails only for Image fills whose path is empty or whose file name is
                // DefaultImage.png or Resources; the file name is Resources when the path is just
                // the Resources folder.
                if (FillType == StyleMapping.Background.FillType.Image && (BackgroundImageFullPath == null || BackgroundImageFullPath == string.Empty || BackgroundImageFullPath == string.Empty || BackgroundImageFileName == "DefaultImage.png" || BackgroundImageFileName == "Resources"))
                {
                    HandlePropertyValidationFailure("BackgroundImageFullPath", result);
                }
                else
                {
                    HandlePropertyValidationSuccess("BackgroundImageFullPath", result);
                    result = null;
                }
                break;
            }
            return result;
        }

        /// <summary>
        /// Inserts the message at the front only once, so repeated failures do not duplicate it.
        /// </summary>
        private void HandlePropertyValidationFailure(string propertyName, string errorMsg)
        {
            if (!AssignBackgroundErrorCollection.ContainsKey(propertyName))
            {
                AssignBackgroundErrorCollection[propertyName] = new List<string>();
            }
            if (!AssignBackgroundErrorCollection[propertyName].Contains(errorMsg))
            {
                AssignBackgroundErrorCollection[propertyName].Insert(0, errorMsg);
            }
        }

        /// <summary>
        /// Removes only this exact message and drops the key once its list is empty, so a property
        /// with no errors has no entry.
        /// </summary>
        private void HandlePropertyValidationSuccess(string propertyName, string errorMsg)
        {
            if (AssignBackgroundErrorCollection.ContainsKey(propertyName))
            {
                if (AssignBackgroundErrorCollection[propertyName].Contains(errorMsg))
                {
                    AssignBackgroundErrorCollection[propertyName].Remove(errorMsg);
                    if (AssignBackgroundErrorCollection[propertyName].Count == 0)
                    {
                        AssignBackgroundErrorCollection.Remove(propertyName);
                    }
                }
            }
        }

        /// <summary>
        /// Only Opacity has a reset value; an invalid image path is left as it is.
        /// </summary>
        private void ResetProperty(string propertyName)
        {
            switch (propertyName)
            {
            case "Opacity":
                Opacity = null;
                break;
            }
        }

        /// <summary>
        /// Always returns true; only Image fills copy a file.
        /// </summary>
        public override bool Compile()
        {
            if (FillType == StyleMapping.Background.FillType.Image)
            {
                CreateCompiledImageIfFillTypeIsImage();
            }
            return true;
        }

        /// <summary>
        /// Treats the galnera values as fractions of the screen: width and left scale by
        /// screenWidth, height and top by screenHeight, and the angle is copied as is. For example,
        /// width 0.25 and left 0.1 on a screen 800 wide give 200 and 80.
        /// </summary>
        public void SetHeightWidthLeftTopAngleToGalnera(double screenHeight, double screenWidth, double galneraHeight, double galneraWidth, double GalneraLeft, double galneraTop, double galneraAngle, GalneraParameterBase galneraParameter)
        {
            galneraParameter.Height = galneraHeight * screenHeight;
            galneraParameter.Width = galneraWidth * screenWidth;
            galneraParameter.Left = GalneraLeft * screenWidth;
            galneraParameter.Top = galneraTop * screenHeight;
            galneraParameter.Angle = galneraAngle;
        }
    }
}
