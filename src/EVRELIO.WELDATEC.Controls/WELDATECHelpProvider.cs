/*
 * Opens topics in two help files, a main one and an IfFace one, through Windows Forms Help.
 * Initialize must run before any topic is shown. It resolves each file path, falling back to the
 * English file when the first path does not exist on disk. It also deserializes the two
 * AppDataSettings maps that turn a topic key into a topic path. ShowTopic and ShowIfFaceTopic look
 * the key up in their own map and open that topic. All state is static and shared by every caller.
 */
using System.IO;
using System.Windows.Forms;
using System.Windows;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Common.AppDataEntities;
using EVRELIO.WELDATEC.Serializer;


namespace EVRELIO.WELDATEC.Controls
{
    public static class WELDATECHelpProvider
    {
        /// <summary>
        /// Keys of the IfFace help topics, as ShowIfFaceTopic takes them.
        /// </summary>
        public static class HelpTopic
        {
            public const string IFFaceStaticImageVisionIcon = "IFFaceStaticImageVisionIcon";
        }

        private static string HelpFilePath = string.Empty;
        private static string _ifFaceHelpFilePath = string.Empty;
        /// <summary>
        /// Empty placeholders that Initialize replaces with the deserialized topic maps.
        /// </summary>
        private static AppDataSettings _helpTopics = new AppDataSettings();
        private static AppDataSettings _ifFaceHelpTopics = new AppDataSettings();

        /// <summary>
        /// Gets the help topicid path.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <returns></returns>
        private static string GetTopicPath(string keyName)
        {
            return _helpTopics.GetValue(keyName);
        }

        private static string GetIfFaceTopicPath(string keyName)
        {
            return _ifFaceHelpTopics.GetValue(keyName);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Initialize()
        {
            SetHelpFileForApplication();
            SetIfFaceHelpFileForApplication();

            // Both topic maps are found from the same whitespace-stripped help file base name and
            // differ only in the topic file name passed.
            var helpConfigFilePath = WELDATECApplicationSettings.GetPLConfigFilePath(EVRELIO.WELDATEC.Common.WELDATECDotNetUtilities.RemoveWhitespace(WELDATECApplicationSettings.HelpFileNameWithoutExt), WELDATECApplicationSettings.HelpFileTopicsName); 
            // DeSerialize returns object, so the result is cast to the settings type.
            _helpTopics = (AppDataSettings)WELDATECSerializer.DeSerialize(typeof(AppDataSettings), helpConfigFilePath);

            var ifFacehelpConfigFilePath = WELDATECApplicationSettings.GetPLConfigFilePath(EVRELIO.WELDATEC.Common.WELDATECDotNetUtilities.RemoveWhitespace(WELDATECApplicationSettings.HelpFileNameWithoutExt), WELDATECApplicationSettings.IfFaceHelpFileTopicsName);
            _ifFaceHelpTopics = (AppDataSettings)WELDATECSerializer.DeSerialize(typeof(AppDataSettings), ifFacehelpConfigFilePath);

        }

        /// <summary>
        /// Sets the help file for application.
        /// </summary>
        public static void SetHelpFileForApplication()
        {
            HelpFilePath = WELDATECApplicationSettings.GetPLHelpFilePath(EVRELIO.WELDATEC.Common.WELDATECDotNetUtilities.RemoveWhitespace(WELDATECApplicationSettings.HelpFileNameWithoutExt));
            // The first path is used only if the file exists; otherwise the English help file path
            // for the same name is taken, and that one is not checked.
            if (!File.Exists(HelpFilePath))
            {
                HelpFilePath = WELDATECApplicationSettings.GetPLEnglishHelpFilePath(EVRELIO.WELDATEC.Common.WELDATECDotNetUtilities.RemoveWhitespace(WELDATECApplicationSettings.HelpFileNameWithoutExt));
            }
        }

        private static void SetIfFaceHelpFileForApplication()
        {
            _ifFaceHelpFilePath = WELDATECApplicationSettings.GetPLIfFaceHelpFilePath(EVRELIO.WELDATEC.Common.WELDATECDotNetUtilities.RemoveWhitespace(WELDATECApplicationSettings.HelpFileNameWithoutExt));
            if (!File.Exists(_ifFaceHelpFilePath))
            {
                _ifFaceHelpFilePath = WELDATECApplicationSettings.GetPLEnglishIfFaceHelpFilePath(EVRELIO.WELDATEC.Common.WELDATECDotNetUtilities.RemoveWhitespace(WELDATECApplicationSettings.HelpFileNameWithoutExt));
            }

        }

        /// <summary>
        /// Shows the topic.
        /// </summary>
        /// <param name="topicKey">The topic key.</param>
        public static void ShowTopic(string topicKey)
        {
            string keyPath = GetTopicPath(topicKey);
            // No parent control is passed. HelpNavigator.Topic opens keyPath as a topic inside
            // HelpFilePath, and HelpFilePath is empty until Initialize or
            // SetHelpFileForApplication runs.
            Help.ShowHelp(null, HelpFilePath, HelpNavigator.Topic, keyPath);
        }

        public static void ShowIfFaceTopic(string topicKey)
        {
            string keyPath = GetIfFaceTopicPath(topicKey);
            // The same as ShowTopic, but with the IfFace map and file.
            Help.ShowHelp(null, _ifFaceHelpFilePath, HelpNavigator.Topic, keyPath);
        }
    }
}
