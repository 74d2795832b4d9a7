/*
 * Runs the license activation dialog: it reads the current license state from the LicenseManager
 * singleton and shows either a trial registration layout or a details layout for a product that is
 * already licensed. In both layouts the product and version combo boxes are bound to pairs of enum
 * name and localized text. The constructor's branch decides whether InvokeTrial, or GetProductData
 * followed by InitializeControls, fills those lists. A product key is built from the unique id,
 * the edition, the installed version, the chosen product name and the chosen version, and the user
 * then enters a license key. InsertExecuted checks the input and writes the product key, name,
 * version and license key back to the license manager.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Divelements.SandDock;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell {
    /// <summary>
    /// Interaction logic for ApplicationDictionaryDlg.xaml
    /// </summary>
    public sealed partial class LicenseActivationWindow : RibbonWindowBase {
        /// <summary>
        /// Working copies of the license state, taken from LicenseManager in the constructor.
        /// m_ProductVersion and m_ProductName are overwritten when both combo boxes have a
        /// selection, and InsertExecuted saves those values.
        /// </summary>
        ProductEdition? m_ProductEdition;
        ProductVersion? m_ProductVersion;
        /// <summary>
        /// Backing lists for the combo boxes. They stay null until InvokeTrial or GetProductData
        /// creates them, so the selection handler only works after one of those has run.
        /// </summary>
        List<ProductVersion?> m_lstProductVersion;
        List<ProductName?> m_lstProductNames;
        ProductName? m_ProductName;
        /// <summary>
        /// Readonly, so these are assigned only in the constructor and keep the values the manager
        /// held when the window opened.
        /// </summary>
        readonly string m_strProductKey = string.Empty;
        readonly string m_strBuildNo = string.Empty;
        readonly string m_strUniqueId = string.Empty;

        public LicenseActivationWindow () {
            InitializeComponent();
            m_ProductEdition = LicenseManager.Instance.ProductEdition;
            m_ProductVersion = LicenseManager.Instance.ProductVersion;
            m_strProductKey = LicenseManager.Instance.ProductKey;
            m_strBuildNo = LicenseManager.Instance.BuildNo;
            m_strUniqueId = LicenseManager.Instance.UniqueID;
            m_ProductName = LicenseManager.Instance.ProductName;

            // Calling .Value throws InvalidOperationException if the manager holds no version. A
            // Trial install gets the registration layout. Any other version gets the details
            // layout, where GetProductData must build the lists before InitializeControls binds
            // them.
            if (LicenseManager.Instance.ProductVersion.Value == ProductVersion.Trial) {
                InvokeTrial();
            } else {
                GetProductData();
                InitializeControls();
            }

        }
        /// <summary>
        /// Builds the key/text pairs that the combo boxes bind to. The key is the item's ToString,
        /// and the text is the resource stored under projectRoot plus that key. For example, the
        /// item Enterprise with the version root gives the key "Enterprise" and the string stored
        /// under root + "Enterprise". Dictionary.Add throws ArgumentException if the list holds the
        /// same item twice.
        /// </summary>
        public static Dictionary<string, string> CreateLocalizedItems<TEnum> (List<TEnum> enumlist, string projectRoot) {
            Dictionary<string, string> UserDictionary = new Dictionary<string, string>();
            foreach (TEnum item in enumlist) {
                string key = item.ToString();
                string localization = LocalizationManager.GetString(projectRoot + key);
                UserDictionary.Add(key, localization);
            }
            return UserDictionary;
        }
        private void CloseExecuted (object sender, RoutedEventArgs e) {
            Close();
        }
        private void InsertExecuted (object sender, RoutedEventArgs e) {
            try {
                // Each check shows its own error message and returns false. Nothing is validated
                // or saved unless a version is selected and the license key contains
                // non-whitespace text.
                if (CheckProductVersion() && IsValidLicense()) {
                    // The product key is read from the text box, which the selection handler may
                    // have just regenerated for a newly chosen version.
                    if (LicenseManager.Instance.ValidateRegistrationKey(productKeyTextBox.Text, m_ProductVersion, m_ProductName, licenseKeyTextBox.Text)) {
                        // Each value is stored through an Update call and also assigned to the
                        // in-memory property, so the running session sees the new license at once.
                        // m_ProductName.Value and m_ProductVersion.Value throw if either is null,
                        // and that exception ends in the catch below.
                        LicenseManager.Instance.UpdateProductKey(productKeyTextBox.Text);
                        LicenseManager.Instance.UpdateProductName(m_ProductName.Value.ToString());
                        LicenseManager.Instance.ProductName = m_ProductName;
                        LicenseManager.Instance.ProductKey = productKeyTextBox.Text;
                        LicenseManager.Instance.UpdateProductVersion(m_ProductVersion.Value.ToString());
                        LicenseManager.Instance.UpdateLicenseKey(licenseKeyTextBox.Text);
                        LicenseManager.Instance.ProductVersion = m_ProductVersion;
                        LicenseManager.Instance.LicenseKey = licenseKeyTextBox.Text;
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString(LocalizationResourceConstants.MSG_LISCENCE_DETAILS_SAVE_SUCESS), LocalizationManager.GetString(LocalizationResourceConstants.PRODUCT_CAPTION), MessageBoxButtons.OK, MessageBoxImage.Information, this, DefaultMessageBoxButton.Button1);
                        // Setting DialogResult tells the caller of ShowDialog that activation
                        // succeeded and closes the window.
                        DialogResult = true;
                    } else {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString(LocalizationResourceConstants.MSG_INVALID_KEY), LocalizationManager.GetString(LocalizationResourceConstants.PRODUCT_CAPTION), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button1);
                    }
                }
            } catch (Exception ex) {
                // A failure anywhere in the block, including part way through the updates, is
                // logged with its stack trace and then shown to the user as an invalid key instead
                // of being rethrown.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(LocalizationResourceConstants.MSG_INVALID_KEY), LocalizationManager.GetString(LocalizationResourceConstants.PRODUCT_CAPTION), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button1);
            }
        }
        private void HelpExecuted (object sender, ExecutedRoutedEventArgs e) {
            WELDATECHelpProvider.ShowIfFaceTopic(HelpTopicConstants.PERANGKAP_CARI_GANTI_INISIALISASI);
        }
        private void ProductVersion_SelectionChanged (object sender, SelectionChangedEventArgs e) {
            // IsLoaded skips version changes raised while the constructor is setting up the boxes.
            // A version choice resets the product name list to its single supported entry.
            if (versionComboBox.SelectedIndex > -1 && IsLoaded) {
                KeyValuePair<string, string> selectedItem = (KeyValuePair<string, string>)versionComboBox.SelectedItem;
                ProductVersion selectedItemValue = (ProductVersion)Enum.Parse(typeof(ProductVersion), selectedItem.Key);
                m_lstProductNames.Clear();
                m_lstProductNames.Add(ProductName.Telco_Premium);
            }



            // Any selected product name resets the version list to Enterprise alone. This block
            // has no IsLoaded check, so it also runs during setup.
            if (productComboBox.SelectedIndex > -1) {
                KeyValuePair<string, string> selectedItem = (KeyValuePair<string, string>)productComboBox.SelectedItem;
                ProductName selectedItemValue = (ProductName)Enum.Parse(typeof(ProductName), selectedItem.Key);
                m_lstProductVersion.Clear();
                m_lstProductVersion.Add(ProductVersion.Enterprise);
            }

            // A key is regenerated only when both boxes have a selection. The old version comes
            // from the manager and not from the field, so the key combines the installed version
            // with the chosen one. oldProductVersion.Value throws if the manager holds no version.
            if (versionComboBox.SelectedIndex > -1 && productComboBox.SelectedIndex > -1) {
                ProductVersion? oldProductVersion = LicenseManager.Instance.ProductVersion;
                KeyValuePair<string, string> selectedItem = (KeyValuePair<string, string>)versionComboBox.SelectedItem;
                m_ProductVersion = (ProductVersion)Enum.Parse(typeof(ProductVersion), selectedItem.Key);
                string strNewProductVersionValue = m_ProductVersion.ToString();
                string strProductEdition = m_ProductEdition.Value.ToString();

                KeyValuePair<string, string> selectedItem2 = (KeyValuePair<string, string>)productComboBox.SelectedItem;
                m_ProductName = (ProductName)Enum.Parse(typeof(ProductName), selectedItem2.Key);
                string strNewProductNameValue = m_ProductName.ToString();

                // The arguments are passed in this order: unique id, edition, installed version,
                // new product name, new version. InitializeControls passes them in the same order.
                string strProductKeyTobeGenerated = LicenseUtility.EncryptProductKey(m_strUniqueId, strProductEdition, oldProductVersion.Value.ToString(), strNewProductNameValue, m_ProductVersion.Value.ToString());
                productKeyTextBox.Text = strProductKeyTobeGenerated;
            }
        }

        /// <summary>
        /// Trial layout: it offers exactly one product name and one version, preselects them by
        /// key, relabels the hints and title for registration, hides the details panel and sets the
        /// window height to 440.
        /// </summary>
        void InvokeTrial () {
            m_lstProductVersion = new List<ProductVersion?>();
            m_lstProductVersion.Add(ProductVersion.Enterprise);
            m_lstProductNames = new List<ProductName?>();
            m_lstProductNames.Add(ProductName.Telco_Premium);
            productComboBox.ItemsSource = CreateLocalizedItems(m_lstProductNames, LocalizationResourceConstants.LIST_PRODUCT_NAME_ROOT);
            // SelectedValue is matched through the member named by the KEY constant, so the value
            // assigned next is compared against that member of each pair.
            productComboBox.SelectedValuePath = LocalizationResourceConstants.KEY;
            productComboBox.SelectedValue = ProductName.Telco_Premium.ToString();

            versionComboBox.ItemsSource = CreateLocalizedItems(m_lstProductVersion, LocalizationResourceConstants.LIST_PRODUCT_VERSION_ROOT);
            versionComboBox.SelectedValuePath = LocalizationResourceConstants.KEY;
            versionComboBox.SelectedValue = ProductVersion.Enterprise.ToString();
            messageTextBlock.Text = LocalizationManager.GetString(LocalizationResourceConstants.UPDATE_ACTIVATE_KEY_COLON);
            noteTextBox.Text = LocalizationManager.GetString(LocalizationResourceConstants.PRODUCT_LICENSE);
            this.Title = LocalizationManager.GetString(LocalizationResourceConstants.REGISTER);
            versionHintLabel.Text = LocalizationManager.GetString(LocalizationResourceConstants.BUILD_NUMBER);
            productHintLabel.Text = LocalizationManager.GetString(LocalizationResourceConstants.LICENSE_NUM);
            detailsPanel.Visibility = Visibility.Collapsed;
            this.Height = 440;
        }

        /// <summary>
        /// Details layout: it shows the installed version, product name and edition as localized
        /// labels, plus the build number. It then binds both boxes and selects the entries whose
        /// key equals the current enum name. If no entry matches, for instance when the installed
        /// version is not Enterprise, the version box stays unselected and CheckProductVersion will
        /// block the save.
        /// </summary>
        void InitializeControls () {
            // Resource keys are formed by appending the enum value to a root, e.g. the version
            // root followed by "Enterprise".
            string lstkey = LocalizationResourceConstants.LIST_PRODUCT_VERSION_ROOT + m_ProductVersion.Value;
            versionLabel.Text = LocalizationManager.GetString(lstkey);
            string lsProductName = LocalizationResourceConstants.LIST_PRODUCT_NAME_ROOT + m_ProductName.Value;
            productNameLabel.Text = LocalizationManager.GetString(lsProductName);
            string lstEdition = LocalizationResourceConstants.PRODUCT_EDITION_ROOT + m_ProductEdition.Value.ToString();
            editionLabel.Text = LocalizationManager.GetString(lstEdition);
            buildLabel.Text = m_strBuildNo;
            versionComboBox.ItemsSource = CreateLocalizedItems(m_lstProductVersion, LocalizationResourceConstants.LIST_PRODUCT_VERSION_ROOT);
            foreach (KeyValuePair<string, string> productVersion in versionComboBox.ItemsSource) {
                if (string.Equals(productVersion.Key.ToString(), m_ProductVersion.Value.ToString())) {
                    versionComboBox.SelectedItem = productVersion;
                    break;
                }
            }

            productComboBox.ItemsSource = CreateLocalizedItems(m_lstProductNames, LocalizationResourceConstants.LIST_PRODUCT_NAME_ROOT);
            foreach (KeyValuePair<string, string> productName in productComboBox.ItemsSource) {
                if (string.Equals(productName.Key.ToString(), m_ProductName.Value.ToString())) {
                    productComboBox.SelectedItem = productName;
                    break;
                }
            }

            detailsPanel.Visibility = Visibility.Visible;
            this.Title = LocalizationManager.GetString(LocalizationResourceConstants.PRODUCT_CAPTION);
            versionHintLabel.Text = LocalizationManager.GetString(LocalizationResourceConstants.BUILD_NO);
            productHintLabel.Text = LocalizationManager.GetString(LocalizationResourceConstants.REQUEST_KEY);
            messageTextBlock.Text = LocalizationManager.GetString(LocalizationResourceConstants.PRODUCT_LICENSE_KEY_MANDATORY);


            // On Enterprise the version picker is hidden and the note asks for an activation key.
            // Other versions keep the picker and ask for an available registration key.
            if (m_ProductVersion.Value == ProductVersion.Enterprise) {
                versionHintLabel.Visibility = Visibility.Collapsed;
                versionComboBox.Visibility = Visibility.Collapsed;
                noteTextBox.Text = LocalizationManager.GetString(LocalizationResourceConstants.ENTER_ACTIVATION_KEY);
            } else {
                noteTextBox.Text = LocalizationManager.GetString(LocalizationResourceConstants.ENTER_AVAILABLE_REGISTRATION_KEY);
            }

            // Produces the first product key shown. The installed-version and new-version
            // arguments normally match here, because m_ProductVersion was copied from the manager
            // in the constructor.
            string strUniqueId = m_strUniqueId;
            string strProductEdition = m_ProductEdition.Value.ToString();
            string strProductVersion = LicenseManager.Instance.ProductVersion.Value.ToString();
            string strProductName = m_ProductName.Value.ToString();
            string strNewVersion = m_ProductVersion.Value.ToString();

            string strProductKeyTobeGenerated = LicenseUtility.EncryptProductKey(strUniqueId, strProductEdition, strProductVersion, strProductName, strNewVersion);
            productKeyTextBox.Text = strProductKeyTobeGenerated;
        }


        /// <summary>
        /// The version list always holds only Enterprise. The name list gets its single entry only
        /// when the installed product name is known; otherwise it stays empty and the product box
        /// has no items, so the selection handler never generates a key.
        /// </summary>
        private void GetProductData () {
            m_lstProductVersion = new List<ProductVersion?>();
            m_lstProductVersion.Add(ProductVersion.Enterprise);
            m_lstProductNames = new List<ProductName?>();
            if (m_ProductName.HasValue) {
                m_lstProductNames.Add(ProductName.Telco_Premium);
            }
        }

        /// <summary>
        /// Returns false and shows an error when no version is selected. Because it runs first in
        /// InsertExecuted, the user sees this message before any license key message.
        /// </summary>
        private bool CheckProductVersion () {
            bool ret = true;
            if (versionComboBox.SelectedIndex < 0) {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(LocalizationResourceConstants.MSG_PRODUCT_VERSION_SELECTION_MANDATORY), LocalizationManager.GetString(LocalizationResourceConstants.PRODUCT_CAPTION), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button1);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// IsNullOrWhiteSpace also covers null and empty text, so any blank or whitespace-only key
        /// is rejected with a message.
        /// </summary>
        private bool IsValidLicense () {
            bool ret = true;
            if (string.IsNullOrEmpty(licenseKeyTextBox.Text) || string.IsNullOrWhiteSpace(licenseKeyTextBox.Text)) {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(LocalizationResourceConstants.MSG_INVALID_LICENSE_KEY), LocalizationManager.GetString(LocalizationResourceConstants.PRODUCT_CAPTION), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button1);
                ret = false;
            }
            return ret;
        }
    }
    /// <summary>
    /// Convert maps only a boxed true to Visible; false, null or any other value gives Collapsed.
    /// ConvertBack returns true only for Visible, so Hidden and Collapsed both become false, and a
    /// null value there throws NullReferenceException from the Equals call.
    /// </summary>
    public sealed class BoolToVisibilityConverter : System.Windows.Data.IValueConverter {
        public object Convert (object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         System.Windows.Visibility returnVisibility = System.Windows.Visibility.Visible;
         if (true.Equals(value)) {
          returnVisibility = System.Windows.Visibility.Visible;
         } else {
          returnVisibility = System.Windows.Visibility.Collapsed;
         }
         return returnVisibility;
        }
        public object ConvertBack (object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         bool result = true;
         if (value.Equals(System.Windows.Visibility.Visible)) {
          result = true;
         } else {
          result = false;
         }
         return result;
        }
    }
}
