/*
 * Fills a list with the keys of the help topic map read from the configuration folder and, on
 * Open, shows the selected key's topic through WELDATECHelpProvider.
 */
using System.IO;
using System.Linq;
using System.Windows;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Common.AppDataEntities;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Serializer;

namespace App.Shell
{
    /// <summary>
    /// Lists the topics of the application's help topic map and opens the chosen one in the help file.
    /// </summary>
    public sealed partial class HelpViewWindow : RibbonWindowBase
    {
        public HelpViewWindow()
        {
            InitializeComponent();
            // The topic file's folder is named by the help file name without extension and with
            // whitespace removed; a missing file leaves the list empty.
            string topicsFile = WELDATECApplicationSettings.GetPLConfigFilePath(WELDATECDotNetUtilities.RemoveWhitespace(WELDATECApplicationSettings.HelpFileNameWithoutExt), WELDATECApplicationSettings.HelpFileTopicsName);
            if (File.Exists(topicsFile))
            {
                TopicListBox.ItemsSource = ((AppDataSettings)WELDATECSerializer.DeSerialize(typeof(AppDataSettings), topicsFile)).Settings.Select(setting => setting.Key).ToList();
            }
        }

        private void OpenButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no topic is selected.
            if (TopicListBox.SelectedItem != null)
            {
                WELDATECHelpProvider.ShowTopic((string)TopicListBox.SelectedItem);
            }
        }
    }
}
