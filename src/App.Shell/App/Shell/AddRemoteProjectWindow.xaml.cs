/*
 * Lets the user paste a registration key, decrypt it into metadata shown in a grid, give it an
 * alias and save it into the remote projects collection. The grid's DataContext is the state the
 * handlers share: OnDecryptClick sets it and OnSaveClick reads and fills it. OnInputTextChanged
 * enables Decrypt once a key is typed and Save once the alias, key and unique id boxes all hold
 * text. Clear empties the boxes and disables Save but leaves the grid's metadata in place.
 */
namespace App.Shell
{
    public sealed partial class RegistrationKeyWindow : EVRELIO.WELDATEC.Controls.RibbonWindowBase
    {
        public RegistrationKeyWindow()
        :
        base()
        {
            this.InitializeComponent();
        }

        private void OnSaveClick(object sender,System.Windows.RoutedEventArgs e)
        {
            // The duplicate check uses the unique id text box's content. On a match an error box
            // is shown and the method returns, so the window stays open and the collection is
            // unchanged.
            if(EVRELIO.WELDATEC.Platform.Common.RemoteProjectsManager.Instance.CheckIfGivenKeyIsAlreadyPresentInRemoteCollection(this.ProjectUniqueIdTextBox.Text))
            {
                EVRELIO.WELDATEC.Controls.EMDPMessageBox.ShowMessage(EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(StringTable.jd(904698311)),EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(StringTable.jd(904698342)),EVRELIO.WELDATEC.Common.MessageBoxButtons.OKCancel,EVRELIO.WELDATEC.Common.MessageBoxImage.Error,System.Windows.Application.Current.MainWindow,EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button3);
                return;
            }

            EVRELIO.WELDATEC.Platform.Common.RegistrationKeyMetadata metadata=this.MetadataGrid.DataContext as EVRELIO.WELDATEC.Platform.Common.RegistrationKeyMetadata;
            metadata.ProjectAliasName=this.ProjectAliasTextBox.Text;
            // When the grid context came from OnDecryptClick, ProjectUniqueId already holds the
            // value returned by EncrypyProjectUniqueId, and that value is what gets copied into
            // ActualKey.
            metadata.ActualKey=metadata.ProjectUniqueId;
            EVRELIO.WELDATEC.Platform.Common.RemoteProjectsManager.Instance.AddIntoCollection(metadata);
            this.Close();
        }

        private void OnDecryptClick(object sender,System.Windows.RoutedEventArgs e)
        {
            EVRELIO.WELDATEC.Platform.Common.RegistrationKeyMetadata metadata=EVRELIO.WELDATEC.Platform.Common.LicenceKeyManager.Instance.DecryptRegistrationKeyData(RegistrationKeyTextBox.Text);
            if(metadata != null)
            {
                // The id is replaced before binding, so both the grid and a later Save see the
                // converted form rather than the decrypted one.
                metadata.ProjectUniqueId=EVRELIO.WELDATEC.Platform.Common.LicenceKeyManager.Instance.EncrypyProjectUniqueId(metadata.ProjectUniqueId);
                this.MetadataGrid.DataContext=metadata;
            }
            else
            {
                // When decryption returns null, the grid's DataContext is not touched, so metadata
                // from an earlier successful decrypt stays bound.
                EVRELIO.WELDATEC.Controls.EMDPMessageBox.ShowMessage(EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(StringTable.jd(904698363)),EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(StringTable.jd(904698141)),EVRELIO.WELDATEC.Common.MessageBoxButtons.OKCancel,EVRELIO.WELDATEC.Common.MessageBoxImage.Error,this,EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button3);
            }
        }

        private void OnClearClick(object sender,System.Windows.RoutedEventArgs e)
        {
            this.RegistrationKeyTextBox.Text=string.Empty;
            this.ProjectUniqueIdTextBox.Text=string.Empty;
            this.ProjectAliasTextBox.Text=string.Empty;
            this.SaveButton.IsEnabled=false;
        }

        private void OnCloseClick(object sender,System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void OnInputTextChanged(object sender,System.Windows.Controls.TextChangedEventArgs e)
        {
            // Save needs all three fields. For example, a key and id with an empty alias keep Save
            // disabled.
            if(!string.IsNullOrEmpty(this.ProjectAliasTextBox.Text) && !string.IsNullOrEmpty(this.RegistrationKeyTextBox.Text) && !string.IsNullOrEmpty(this.ProjectUniqueIdTextBox.Text))
            {
                this.SaveButton.IsEnabled=true;
            }
            else
            {
                this.SaveButton.IsEnabled=false;
            }

            if(!string.IsNullOrEmpty(this.RegistrationKeyTextBox.Text))
            {
                this.DecryptButton.IsEnabled=true;
            }
            else
            {
                this.DecryptButton.IsEnabled=false;
            }
        }

        private void OnHelpExecuted(object sender,System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            EVRELIO.WELDATEC.Controls.WELDATECHelpProvider.ShowIfFaceTopic(StringTable.jd(904698171));
        }
    }
}
