/*
 * Keeps an in-memory dictionary of themes keyed by id, loaded from a theme.info file in the theme
 * data folder when the single instance is first created, and tracks which theme is current. Each
 * non-default theme has a folder named by its id, holding a theme.data file of per-code style
 * records. Those records are loaded into a theme only when it is applied, and they are rewritten
 * in full after every add or remove. Creating, renaming and deleting themes rewrite theme.info,
 * and deleting also removes the theme's folder. The default theme, id 100, never gets a theme.data
 * file, so its styles never touch disk.
 */
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;


namespace EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme
{
    public class ThemeManager
    {
        //Singleton static instance of class
        public static ThemeManager _Instance;

        /// <summary>
        /// Id of the default theme; the check for id 100 in each method keeps this theme away from
        /// theme.data and from deletion.
        /// </summary>
        private readonly long DEFAULT_THEME_ID = 100;

        // dealer's data folder path. Keeps all vicon codes styles per theme
        // and theme ids that exists for a given dealer and also last theme that was applied  
        private static string _dealersThemeDataFolderPath;

        // dealer's theme information serialized file that contains all themeIds and last theme that was applied (when file deleted\disappeared, last applied theme 
        // will revert back to default theme)
        private static string _themeInfoFilePath;

        //Dictionary of each theme theme id and record of galnera codes that were configured for a theme 
        [XmlElement("InstalledIfFaceThemes")]
        SerializableDictionary<long, IfFaceTheme> _IfFaceThemes;

        // Current Theme that is in use
        private IfFaceTheme _CurrentTheme;

        //Singleton class constructor 
        private ThemeManager()
        {
            //Read deserialize ifface themes from theme.info file if exists 
            _dealersThemeDataFolderPath = WELDATECApplicationSettings.GetThemeDataFolderPath();
            // The theme.info file sits directly in the data folder, beside the per-theme id
            // folders.
            _themeInfoFilePath = Path.Combine(_dealersThemeDataFolderPath, "theme.info");
            // Must run before the default check below, because it guarantees _IfFaceThemes is
            // filled, either from the file or as a new empty dictionary.
            ReadAndDeserializeThemesInfoFromFile();

            // On a first run, or when theme.info was missing, the default record is absent and
            // gets registered and saved to theme.info here.
            if (!_IfFaceThemes.ContainsKey(DEFAULT_THEME_ID))
            {
                // GalneraThemes starts null because SerializeTheme skips the default id, so no
                // style dictionary is ever written for it.
                _CurrentTheme = new IfFaceTheme { ThemeID = DEFAULT_THEME_ID, ThemeName = "Classic", GalneraThemes = null };
                CreateNewTheme(_CurrentTheme);
                // Both branches end by applying the fixed id when theme.info holds it, else the
                // default. ApplyTheme replaces the _CurrentTheme assigned just above and loads that theme's styles.
                ApplyTheme(_IfFaceThemes.ContainsKey(639064960418149304) ? 639064960418149304 : DEFAULT_THEME_ID);
            }
            else
            {
                _CurrentTheme = _IfFaceThemes[DEFAULT_THEME_ID];
                ApplyTheme(_IfFaceThemes.ContainsKey(639064960418149304) ? 639064960418149304 : DEFAULT_THEME_ID);
            }
        }

        /// <summary>
        /// The setter swaps the current theme without loading its styles; only ApplyTheme reads
        /// theme.data.
        /// </summary>
        public IfFaceTheme CurrentTheme
        {
            get { return _CurrentTheme; }
            set { _CurrentTheme = value; }
        }

        //Property to get singleton instance of class
        public static ThemeManager Instance
        {
            get
            {
                // The instance is created lazily, so the constructor's file reads happen on the
                // first access and never at type load.
                if (_Instance == null)
                {
                    _Instance = new ThemeManager();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// gets the current theme user selected 
        /// current theme's dealer id folder (where all themed data are stored)
        /// with theme's id is the root 
        /// </summary>
        /// <returns></returns>
        public string GetCurrentThemeResourcesFolderPath()
        {
            string _dealerThemeFolder = null;
            // The default theme has no resource folder, so callers get null for it.
            if (!IsDefaultTheme())
            {
                // For example, theme id 5 gives <data folder>\5\ThemeResources.
                _dealerThemeFolder = Path.Combine(_dealersThemeDataFolderPath, _CurrentTheme.ThemeID.ToString(), "ThemeResources");

            }
            return _dealerThemeFolder;
        }

        /// <summary>
        /// Gets the Installed iftheme based on theme id 
        /// </summary>
        /// <param name="themeID"></param>
        /// <returns></returns>
        public IfFaceTheme GetTheme(long themeID)
        {
            // Unknown ids return null here, while ApplyTheme and RenameTheme index the dictionary
            // directly.
            if (_IfFaceThemes.ContainsKey(themeID))
                return _IfFaceThemes[themeID];
            else
                return null;
        }


        /// <summary>
        /// This method applies a theme by first clearing the current theme's visconstyle dictionary 
        /// making it null and grabbing the new theme from record 
        /// deserializing by theme id available 
        /// this is a fast method with little overhead 
        /// </summary>
        /// <param name="themeID"></param>
        public void ApplyTheme(long themeID)
        {
            // clear the _galneraDictionary for existing theme 
            if (_CurrentTheme != null)
            {
                // _CurrentTheme is the same object stored in _IfFaceThemes, so this also clears
                // the styles on the outgoing theme's record. They come back only by reloading
                // theme.data the next time that theme is applied.
                _CurrentTheme.GalneraThemes = null; // this could use a check to see if it was serialized 
                                                   // but this is ok so long as the visconstyles encoded as a string is serialized in the dictionary before closing (applying a theme 
                _CurrentTheme = null;
            }

            //Retrieve the theme object from record 
            _CurrentTheme = _IfFaceThemes[themeID];

            //This is the next most imporant call to make here 
            DeserializeAndLoadCurrentThemeOnApply();


        }

        /// <summary>
        /// This method deserializes and loads the current theme 
        /// into the dictionary of visconstyles for the current theme 
        /// </summary>
        private void DeserializeAndLoadCurrentThemeOnApply()
        {
            // Errors are logged and swallowed. The theme then stays applied with GalneraThemes
            // null, as ApplyTheme left it.
            try
            {
                //By itself this code executes fast however if every galnera string was 
                // parsed iteratively it gets decently slow when a dealer has many themes each with many vicon codes 
                if (!IsDefaultTheme())
                {
                    // Reads the per-theme file, for example <data folder>\42\theme.data for theme
                    // id 42.
                    string _themeFile = Path.Combine(_dealersThemeDataFolderPath, _CurrentTheme.ThemeID.ToString(), "theme.data");
                    //Retrieve theme data for given dealer user id and theme name from theme json file
                    // convert string from file data and to json object 
                    _CurrentTheme.GalneraThemes = WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<int, GalneraThemeRecord>), _themeFile) as SerializableDictionary<int, GalneraThemeRecord>;
                }
                else
                {
                    // The default theme keeps its styles in memory only.
                    _CurrentTheme.GalneraThemes = new SerializableDictionary<int, GalneraThemeRecord>();
                }
            }
            catch (Exception ex)
            {
                // The logged source is the namespace of this class, taken by reflection.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }

        }


        /// <summary>
        /// This methods serializes the Visconstyles for a given theme 
        /// </summary>
        /// <param name="selectedTheme"></param>
        private void SerializeTheme(IfFaceTheme selectedTheme)
        {
            try
            {
                // The default theme is never written, so its in-memory style changes last only
                // until the next ApplyTheme clears them.
                if (selectedTheme.ThemeID != DEFAULT_THEME_ID)
                {
                    string _themeFile = Path.Combine(_dealersThemeDataFolderPath, selectedTheme.ThemeID.ToString(), "theme.data");

                    // Writes the whole style dictionary, replacing any earlier theme.data, so the
                    // file always mirrors memory after each add or remove.
                    WELDATECSerializer.Serialize(selectedTheme.GalneraThemes, _themeFile);

                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }


        /// <summary>
        /// This method deletes the theme folder in a given dealer's theme directory if it exists 
        /// </summary>
        /// <param name="selectedThemeId"></param>
        private void DeleteThemeFolder(long selectedThemeId)
        {
            try
            {
                // The recursive delete also removes theme.data and ThemeResources. A folder that
                // does not exist raises an exception, which is logged below.
                Directory.Delete(Path.Combine(_dealersThemeDataFolderPath, selectedThemeId.ToString()), true);
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Quick check to see if the current theme applied 
        /// is the same as the default theme 
        /// </summary>
        /// <returns></returns>
        public bool IsDefaultTheme()
        {
            // Reads the CurrentTheme property, so a current theme must already be set; the
            // constructor ensures this.
            if (CurrentTheme.ThemeID != DEFAULT_THEME_ID)
                return false;
            return true;
        }


        /// <summary>
        /// Adds galnera style to current theme if the galnera code does not exist 
        /// if it does then updates the existing record with new galnera parameters 
        /// </summary>
        /// <param name="galneraCode"></param>
        /// <param name="galnera"></param>
        public void AddGalneraStyleToCurrentTheme(int galneraCode, IEditGalnera galnera)
        {
            // The style string is taken from the control before any lookup, so it is used for both
            // the update and the insert branch.
            string _galneraStyle = galnera.GetGalneraThemeParameters();
            // For the default theme, the update branch is never taken, and the record is always
            // replaced by a new one.
            if (CurrentTheme.ThemeID != DEFAULT_THEME_ID && CurrentTheme.GalneraThemes.ContainsKey(galneraCode))
            {
                CurrentTheme.GalneraThemes[galneraCode].GalneraParametersString = _galneraStyle;

            }
            else
            {

                CurrentTheme.GalneraThemes[galneraCode] = new GalneraThemeRecord { GalneraCode = galneraCode, GalneraParametersString = _galneraStyle };
            }
            // Persists the full style dictionary after every single change. For the default theme
            // this call does nothing.
            SerializeTheme(_CurrentTheme);

        }


        /// <summary>
        /// Removes galnera style from current theme if it exists 
        /// </summary>
        /// <param name="galneraCode"></param>
        public bool RemoveGalneraStyleFromCurrentTheme(int galneraCode)
        {
            // Styles of the default theme are never removed here; the method returns false for it,
            // just as for an unknown code.
            if (CurrentTheme.ThemeID != DEFAULT_THEME_ID && CurrentTheme.GalneraThemes.ContainsKey(galneraCode))
            {

                CurrentTheme.GalneraThemes.Remove(galneraCode);
                // Rewrites theme.data at once, so the removal survives an application restart.
                SerializeTheme(CurrentTheme);
                return true;
            }
            return false;
        }



        /// <summary>
        /// gets the galnera color for currently selected galnera 
        /// </summary>
        /// <param name="galneraCode"></param>
        /// <returns>galnera info</returns>
        public string GetGalneraStyleFromCurrentTheme(int galneraCode)
        {
            // Returns null when the code has no saved style, which callers can read as no override
            // for that control.
            if (CurrentTheme != null && CurrentTheme.GalneraThemes.ContainsKey(galneraCode))
            {

                return CurrentTheme.GalneraThemes[galneraCode].GalneraParametersString;
            }
            return null;

        }

        /// <summary>
        /// creates a new default iftheme object 
        /// with a unique id 
        /// </summary>
        /// <returns></returns>
        public IfFaceTheme GetNewThemeInfo()
        {
            // The theme gets a new id, an empty name and an empty style dictionary. It is not
            // registered until it is passed to CreateNewTheme.
            return new IfFaceTheme { ThemeID = WELDATECUniqueIDGen.GetUniqueID(), ThemeName = string.Empty, GalneraThemes = new SerializableDictionary<int, GalneraThemeRecord>() };

        }

        /// <summary>
        /// Creates a new theme ,ifFace
        /// Theme and visconstyles per theme are found and initialized
        /// within folder located in CommonAppData folder location of user globaly
        /// along with a theme.info file containing all existing theme names for a dealer 
        /// and last applied theme. Each folder in the dealerid buckets represent a theme . 
        /// </summary>
        /// <param name="newTheme"></param>
        public bool CreateNewTheme(IfFaceTheme newTheme)
        {

            // Theme names must be unique, and the check uses case-sensitive string equality: with
            // "Dark" present, "Dark" is refused but "dark" is accepted.
            IfFaceTheme selectedTheme = newTheme; // this the brand new theme object 

            // check if name of folder with theme id already existing which is with theme name 
            if (_IfFaceThemes.Values.OfType<IfFaceTheme>().Where(iFace => iFace.ThemeName == selectedTheme.ThemeName).ToList().Count > 0)
                return false;

            // An existing entry with the same id is overwritten rather than rejected.
            _IfFaceThemes[selectedTheme.ThemeID] = selectedTheme; // update dictionary key is Theme id based on dealer id and value object is the actual ifface theme object 

            //Serialize the theme.info file per user dealer id theme folder with latest theme inserted or replaced info of themes since 
            // ifThemes in a dictionary the key which is the uniquely generated long base theme id will be generated with the value 
            //object will either be overwritten... or simply filled with new item ... with generated unique iftheme object 
            //Serialize this dictionary of themes to the theme info file 
            SerializeThemeInformationFile();


            //The theme object itself needs serialization for it contains the visconstyles dictionary 
            SerializeTheme(selectedTheme);

            return true;
        }


        /// <summary>
        /// Renaming a theme to its own current name returns false, because the name check also
        /// matches the theme itself.
        /// </summary>
        public bool RenameTheme(long themeId, string themeNewName)
        {
            // check if name of folder with theme id already existing which is with theme name 
            if (_IfFaceThemes.Values.Cast<IfFaceTheme>().Where(iFace => iFace.ThemeName == themeNewName).ToList().Count > 0)
                return false;
            // Indexes directly, so the id must already be registered.
            _IfFaceThemes[themeId].ThemeName = themeNewName;
            // Only theme.info changes, because the name lives in the theme record and the folder
            // is named by id.
            SerializeThemeInformationFile();
            return true;
        }

        /// <summary>
        /// deletes a theme and serializes themes and persists changes 
        /// </summary>
        /// <param name="themeId"></param>
        public bool DeleteTheme(long themeId)
        {
            bool deleted = false;
            //The default classic V6 theme cannot be deleted !! 
            if (themeId != DEFAULT_THEME_ID && themeId != 639064960418149304) // Different Default theme 
            {
                // Switching to the default first means CurrentTheme never points at a record that
                // has been removed from the dictionary.
                if (themeId == CurrentTheme.ThemeID)
                {
                    ApplyTheme(this.DEFAULT_THEME_ID);
                }
                // Remove returns false for an unknown id, and then neither file is touched.
                deleted = _IfFaceThemes.Remove(themeId);
                if (deleted)
                {
                    SerializeThemeInformationFile();
                    // The folder is deleted only after theme.info no longer lists the theme.
                    DeleteThemeFolder(themeId);

                }


            }
            return deleted;
        }

        /// <summary>
        /// Serializes the Themes record in theme.info file for given user dealer id  
        /// </summary>
        private void SerializeThemeInformationFile()
        {
            try
            {
                // Writes every registered theme record to theme.info, replacing the previous file.
                WELDATECSerializer.Serialize(_IfFaceThemes, _themeInfoFilePath);
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }



        /// <summary>
        /// Deserialize the dealer theme info file backed by theme objects per iface theme object selected 
        /// for the given user dealer id , this theme object is placed in buckets based on generated unique theme id for that theme object 
        /// Theme Info file also retains last theme that was applied ! 
        /// </summary>
        private void ReadAndDeserializeThemesInfoFromFile()
        {

            if (File.Exists(_themeInfoFilePath))
            {
                // Any failure here is not caught, so it reaches the first caller of Instance.
                _IfFaceThemes = WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<long, IfFaceTheme>), _themeInfoFilePath) as SerializableDictionary<long, IfFaceTheme>;

            }
            else
            {
                // Writing an empty theme.info at once means later starts take the deserialize
                // branch above.
                _IfFaceThemes = new SerializableDictionary<long, IfFaceTheme>();
                // immediately create themeinfo serialize file to disk. theme info file retains all themes available and last applied theme 
                SerializeThemeInformationFile();

            }
        }


        public List<IfFaceTheme> GetThemeList()
        {
            // Returns a new list sorted by name, so callers can reorder it without affecting the
            // dictionary, though the theme objects are shared.
            return _IfFaceThemes.Values.OrderBy(x => x.ThemeName).ToList();
        }




    }


}
