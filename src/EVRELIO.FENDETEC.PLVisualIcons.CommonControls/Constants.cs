/*
 * Defines the string constants that the common controls share: property names passed through
 * PropertyChanged, localisation keys, and the names of the resource folders and default image. The
 * values are compared as plain strings, so each must match, character for character, the property
 * name or key it stands for. All members are const, so the compiler copies their values into every
 * assembly that uses them. A changed value therefore only reaches other assemblies after they are
 * rebuilt.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls
{
    public static class Constants
    {
        /// <summary>
        /// Default Image
        /// </summary>
        public const string IFFACE_IMAGE_NOT_FOUND = "ImageNotFound.png";

        // Property names raised by GConditionControl
        public const string ListConditions = "ListConditions";
        /// <summary>
        /// Each value equals the name of the property it announces, so a listener can compare it
        /// with PropertyChangedEventArgs.PropertyName.
        /// </summary>
        public const string GraphEntityList = "GraphEntityList";
        public const string VariableVsVariableEntityList = "VariableVsVariableEntityList";


        // Localisation keys of the text variable mapping validation
        public const string TextVariableMapping_CharCountValidationMessage = "TextVariableMapping_CharCountValidationMessage";
        /// <summary>
        /// These are lookup keys, not message text: each value equals its constant's name, and the
        /// shown text comes from the localisation resources.
        /// </summary>
        public const string TextVariableMapping_GenericCountValidationMessage = "TextVariableMapping_GenericCountValidationMessage";
        public const string TextVariableMapping_UDNCountValidationMessage = "TextVariableMapping_UDNCountValidationMessage";
        public const string TextVariableMapping_EndGenericCountValidationMessage = "TextVariableMapping_EndGenericCountValidationMessage";
        public const string TextVariableMapping_EndUDNCountValidationMessage = "TextVariableMapping_EndUDNCountValidationMessage";

        public static class LocaleKeys
        {
            /// <summary>
            /// Localisation key of the text a background image chooser shows before an image is
            /// picked.
            /// </summary>
            public const string BACKGROUND_IMAGE_CHOOSER_DEFAULT_TEXT = "BACKGROUND_IMAGE_CHOOSER_DEFAULT_TEXT";
        }

        /// <summary>
        /// Names shared by the background entities (indicator, switch, assign, style background)
        /// </summary>
        public static class IndicatorBackground
        {
            /// <summary>
            /// Property names raised through PropertyChanged
            /// </summary>
            public static class ParameterName
            {
                /// <summary>
                /// Each value must equal a property name of the background entity, such as
                /// FillType, Opacity or BackgroundColor, which BackgroundMappingEntity.Clone also
                /// sets. A listener that compares against a misspelt value never matches.
                /// </summary>
                public const string BG_IMG_FILL_TYPE_PROPERTY = "FillType";
                public const string BG_IMG_ImageSizeType_PROPERTY = "ImageSizeType";
                public const string BG_IMG_CAPTION_PROPERTY = "Caption";
                public const string BG_IMG_OPACITY_PROPERTY = "Opacity";
                public const string BG_IMG_BG_COLOR_PROPERTY = "BackgroundColor";
                public const string BG_IMG_FONT_COLOR_PROPERTY = "FontColor";
                public const string BG_IMG_USER_SELECTED_BG_COLOR_PROPERTY = "UserSelectedBackgroundColor";
                public const string BG_IMG_USER_SELECTED_FONT_COLOR_PROPERTY = "UserSelectedFontColor";
                public const string BG_IMG_BG_IMG_FULL_PATH_PROPERTY = "BackgroundImageFullPath";
                public const string BG_IMG_BG_IMAGE_FILE_NAME_PROPERTY = "BackgroundImageFileName";
                public const string BG_IMG_RESOURCES_FOLDER_PROPERTY = "ResourcesFolder";
                /// <summary>
                /// The value's casing, "BackUp", differs from the constant's name, and the string
                /// comparison is case-sensitive.
                /// </summary>
                public const string BG_IMG_BACKUP_RESOURCES_FOLDER_PROPERTY = "BackUpResourcesFolder";
                public const string BG_IMG_IS_RESET_PROPERTY = "IsReset";
                public const string BG_IMG_IS_VALID_PROPERTY = "IsValid";
                /// <summary>
                /// The value is the name of the path property that the background entity stores.
                /// </summary>
                public const string BG_IMG_FINAL_BACKGROUND_IMAGE_FILE_PATH_PROPERTY = "FinalBackgroundImageFilePath";
                public const string BG_IMG_BACKGROUND_PATH_COLLECTIONFORSTRING_FOR_OFF_STATE_PROPERTY = "BackgroundPathCollectionForOFFState";
                public const string BG_IMG_BACKGROUND_PATH_COLLECTIONFOR_STRING_FOR_ON_STATE_PROPERTY = "BackgroundPathCollectionForONState";
                /// <summary>
                /// The constant's name says TRIGGEREDRANGE, but its value is the property name
                /// "BackgroundPathCollectionForTrigger".
                /// </summary>
                public const string BG_IMG_BACKGROUND_PATH_COLLECTIONFORTRIGGEREDRANGE_PROPERTY = "BackgroundPathCollectionForTrigger";
                public const string BG_IMG_MAINTAIN_LIST_TRIGGERS_PROPERTY = "MaintainListOfTriggers";
                /// <summary>
                /// Names the base class's error dictionary, which BackgroundMappingEntity also
                /// exposes as BackgroundErroCollection.
                /// </summary>
                public const string BG_IMG_ERROR_COLLECTIONS_PROPERTY = "IndicatorBackgroundErrorCollection";
            }

            /// <summary>
            /// Folders and files of a screen's image resources
            /// </summary>
            public static class ResourcesFolder
            {
                /// <summary>
                /// Folder names, not full paths: the screen's resources folder is combined with
                /// them elsewhere.
                /// </summary>
                public const string ResourcesFolderName = "Resources";
                public const string BackupResourcesFolder = "BackupResources";
                /// <summary>
                /// Aliases IFFACE_IMAGE_NOT_FOUND at compile time, so changing that constant also
                /// changes this one.
                /// </summary>
                public const string DefaultImageName = IFFACE_IMAGE_NOT_FOUND;
            }

            /// <summary>
            /// Localisation keys of the image fill validation
            /// </summary>
            public static class CompulsoryPropertiesInImageFill
            {
                /// <summary>
                /// Each is a localisation key returned as a validation message when an image fill
                /// is incomplete or its file is missing.
                /// </summary>
                public const string FILENAMECANNOTEMPTY = "FILENAMECANNOTEMPTY";
                public const string OPACITYCANNOTEMPTY = "OPACITYCANNOTEMPTY";
                public const string FILEDOESNOTEXIST = "FILEDOESNOTEXIST";
            }
        }
    }

    /// <summary>
    /// Headers (localisation keys) of the variable mappings
    /// </summary>
    public static class variableMessages
    {
        /// <summary>
        /// The header text shown for each variable mapping is looked up with this key.
        /// </summary>
        public const string Modify = "Modify";
        public const string Read = "Read";
    }
}
