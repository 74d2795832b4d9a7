/*
 * Enumerations for device types, screen load progress, galnera edit states, import and export
 * outcomes and address access modes. Many members are aliases that share a value with another
 * member. Aliases compare equal in switches and comparisons, but turning such a value into text
 * gives only one of its names, and .NET does not say which.
 */
using EVRELIO.WELDATEC.Localization;
using System.ComponentModel;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums
{
    public enum GalneraDeviceType 
    {
        DesktopDevice = 1,
        AndroidDevice = 2,
        WindowsDevice = 3,
        IosDevice = 4
    }

    public enum ScreenLoadStatus
        {
            NotLoaded = 1,
            ScreenFileLoadedUIUnLoaded = 2,
            ScreenUILoaded = 3,
            /// <summary>
            /// Loaded and LOADED both equal ScreenUILoaded (3), so a test against any of the three
            /// is the same test.
            /// </summary>
            Loaded = ScreenUILoaded,
            LOADED = ScreenUILoaded,
            Unloading = 4,
            ScreenCloseInCOrF = 5
        }

    public enum GalneraEditStates
    {
        /// <summary>
        /// NonConfigured is 0, the value of an unassigned field, so a fresh variable of this type
        /// already equals None, New and Created.
        /// </summary>
        NonConfigured = 0,
        FullyConfigured = 1,
        WronglyConfigured = 2,
        None = NonConfigured,
        NONE = NonConfigured,
        NotConfigured = NonConfigured,
        UnConfigured = NonConfigured,
        New = NonConfigured,
        Created = NonConfigured,
        IsValid = FullyConfigured,
        VALID = FullyConfigured,
        Configured = FullyConfigured,
        Compiled = FullyConfigured,
        Finalized = FullyConfigured,
        Commit = FullyConfigured,
        Invalid = WronglyConfigured,
        INVALID = WronglyConfigured,
        ERROR = WronglyConfigured,
        CompilationError = WronglyConfigured,
        HasConfiguringErrors = WronglyConfigured,
        /// <summary>
        /// Each value from 0 to 13 has one primary member; every other member is an alias of 0, 1,
        /// 2, 4, 6 or 9.
        /// </summary>
        PartiallyConfigured = 3,
        Edit = 4,
        Edited = Edit,
        Modified = Edit,
        GalneraInEdittedState = Edit,
        GalneraInDirtyState = 5,
        GalneraNotInEdittedState = 6,
        CancelButtonPressed = GalneraNotInEdittedState,
        Cut = 7,
        Design = 8,
        Run = 9,
        Running = Run,
        ScaleRun = 10,
        NonEditable = 11,
        Others = 12,
        OkButtonPressed = 13
    }

    /// <summary>
    /// TypeDescriptor.GetConverter returns this attached converter for the enum, and
    /// ImportExportProjectStatus.StatusText gets its text that way. No member is 0, so an unset
    /// field holds an unnamed value.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum ImportExport
    {
        Exported = 1,
        Imported = 2,
        NotImported = 3,
        NotExported = 4,
        SKIPPED = 5,
        DuplicateNotImported = 6,
        IMPORTED = Imported,
        Success = Imported,
        success = Imported,
        SUCCEEDED = Imported,
        FailedToImport = NotImported,
        Failed = NotImported,
        FAILED = NotImported,
        error = NotImported,
    }

    public enum AddressTranslationAccessMode
    {
        IPAdress = 1,
        Website = 2,
    }
}
