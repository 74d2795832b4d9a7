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
            ScreenUILoaded = 3
        }

    public enum GalneraEditStates
    {
        NonConfigured = 0,
        FullyConfigured = 1,
        WronglyConfigured = 2 
    }

    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum ImportExport
    {
        Exported = 1,
        Imported = 2,
        NotImported = 3,
        NotExported = 4,
    }

    public enum AddressTranslationAccessMode
    {
        IPAdress = 1,
        Website = 2,
    }
}
