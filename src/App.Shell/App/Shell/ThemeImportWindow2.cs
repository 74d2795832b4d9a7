/*
 * Imports a user's selection of themes into an application package that the user picks, then shows
 * a per-theme report. Check boxes in the theme grid fill selectedThemes. The import button sorts
 * that list by name and calls Import, which calls ImportFromFolder to unpack or prepare an
 * extraction folder. ImportThemeFiles then merges each theme into the package's theme dictionary
 * under a fresh ID and copies its data folder. The merged folder is copied back beside the chosen
 * package, and ShowReport lists the outcomes and closes the window.
 */
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.Framework.PL.Controller;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;

namespace App.Shell;

public sealed partial class ThemeImportWindow2 : RibbonWindowBase
{
	/// <summary>
	/// Themes ticked in the grid, kept free of repeats by the check box handlers.
	/// ImportButton_Click replaces the list with a copy sorted by name.
	/// </summary>
	private List<IfFaceTheme> selectedThemes;

	/// <summary>
	/// Folder holding one data subfolder per theme, named by theme ID. It is the copy source for
	/// ImportThemeFiles.
	/// </summary>
	private string themeDataFolder;

	/// <summary>
	/// Set once the user answers No to a duplicate prompt. It is never reset, so every later
	/// duplicate in this window is replaced without asking, including in later imports.
	/// </summary>
	private bool replaceAllDuplicates;

	public ThemeImportWindow2()
	{
		InitializeComponent();
		LoadThemes();
	}

	private void LoadThemes()
	{
		selectedThemes = new List<IfFaceTheme>();
		_ = new ObservableCollection<IfFaceTheme>(ThemeManager.Instance.GetThemeList());
		themeDataFolder = WELDATECApplicationSettings.GetThemeDataFolderPath();
		// Binds the grid to the theme list, so a check box Tag can be parsed back to a theme ID by
		// GetThemeFromTag.
		themesDataGrid.ItemsSource = ThemeManager.Instance.GetThemeList();
	}

	/// <summary>
	/// Returns one status per handled theme, or null when the existing theme dictionary at srcPath
	/// cannot be read. extractDir is the working package folder and exportedDataDir is the source
	/// of theme data folders.
	/// </summary>
	public ObservableCollection<ImportExportScreenStatus> ImportThemeFiles(string srcPath, string extractDir, string exportedDataDir)
	{
		SerializableDictionary<long, IfFaceTheme> serializableDictionary = null;
		IfFaceTheme ifFaceTheme = null;
		string text = null;
		ObservableCollection<ImportExportScreenStatus> observableCollection = new ObservableCollection<ImportExportScreenStatus>();
		if (File.Exists(srcPath))
		{
			try
			{
				serializableDictionary = WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<long, IfFaceTheme>), srcPath) as SerializableDictionary<long, IfFaceTheme>;
			}
			catch (Exception ex)
			{
				EMDPMessageBox.ShowMessage(ex.ToString(), string.Empty, MessageBoxButtons.OK, MessageBoxImage.Information, this, DefaultMessageBoxButton.Button2);
				PlatformDiagnosticLogger.Instance.Logger.Critical("ImportExportTheme.Window1.ImportDataFromPath()", EVRELIO.WELDATEC.Localization.Resources.UnknownException + ex.Message, ex.StackTrace);
				if (Directory.Exists(extractDir))
				{
					Directory.Delete(extractDir, recursive: true);
				}
				return null;
			}
		}
		else
		{
			// A package with no theme dictionary yet starts with an empty one, written at once so
			// the file exists.
			serializableDictionary = new SerializableDictionary<long, IfFaceTheme>();
			WELDATECSerializer.Serialize(serializableDictionary, srcPath);
		}
		foreach (IfFaceTheme theme in selectedThemes)
		{
			WELDATECMessageBoxResult weldaTecMessageBoxResult = WELDATECMessageBoxResult.CLOSE;
			string viewThemeId = theme.ThemeID.ToString();
			text = Path.Combine(exportedDataDir, viewThemeId);
			string newThemeDataFolder = Path.Combine(extractDir, viewThemeId);
			int result;
			// If the setting is missing or not numeric, result stays 0, so every theme fails the
			// length check below.
			int.TryParse(ConfigurationManager.AppSettings["max_import_export_app_screen_path"], out result);
			if (newThemeDataFolder.Length >= result)
			{
				EMDPMessageBox.ShowMessage(LocalizationManager.GetString("MSG_ERR_MAX_PATH_LENGTH"), LocalizationManager.GetString("STR_ERROR_SCREEN_IMPORT"), LocalizationManager.GetString("STR_ERR_PATH_LENGTH_INFO"), base.Title, MessageBoxButtons.OK, MessageBoxImage.Hand, this, DefaultMessageBoxButton.Button2);
				observableCollection.Add(new ImportExportScreenStatus
				{
					Entity = theme.ThemeName,
					Status = ImportExport.Failed
				});
				continue;
			}
			// Duplicates are matched by name, not by ID. SingleOrDefault throws if the dictionary
			// already holds two themes with this name.
			ifFaceTheme = serializableDictionary.Values.Where((IfFaceTheme anothertheme) => theme.ThemeName == anothertheme.ThemeName).SingleOrDefault();
			if (ifFaceTheme != null)
			{
				string text2 = LocalizationManager.GetString("DUPLICATE_THEME_IMPORT_WARNING");
				text2 = string.Format(text2, theme.ThemeName);
				if (!replaceAllDuplicates)
				{
					// The Ignore All choice is offered only when several themes are being
					// imported.
					if (selectedThemes.Count > 1)
					{
						weldaTecMessageBoxResult = EMDPMessageBox.ShowMessage(text2, LocalizationManager.GetString("STR_WARNING_DUPLICATE_THEME"), base.Title, MessageBoxButtons.YesNoIgnoreAll, MessageBoxImage.Question, this, DefaultMessageBoxButton.Button1);
					}
					else
					{
						weldaTecMessageBoxResult = EMDPMessageBox.ShowMessage(text2, LocalizationManager.GetString("STR_WARNING_DUPLICATE_THEME"), base.Title, MessageBoxButtons.YesNo, MessageBoxImage.Question, this, DefaultMessageBoxButton.Button1);
					}
					// No means replace: it sets the replace-all flag and falls through to the
					// replacement code below.
					if (weldaTecMessageBoxResult == WELDATECMessageBoxResult.No)
					{
						if (!replaceAllDuplicates)
						{
							replaceAllDuplicates = true;
						}
					}
					// Ignore All marks this theme and every later one in the sorted list as
					// failed, then stops the loop.
					if (weldaTecMessageBoxResult == WELDATECMessageBoxResult.IgnoreAll)
					{
						for (int i = selectedThemes.IndexOf(theme); i < selectedThemes.Count; i++)
						{
							observableCollection.Add(new ImportExportScreenStatus
							{
								Entity = selectedThemes.ElementAt(i).ThemeName,
								Status = ImportExport.Failed
							});
						}
						break;
					}
					// Yes or OK keeps the existing theme and records this import as failed.
					if (weldaTecMessageBoxResult == WELDATECMessageBoxResult.Yes || weldaTecMessageBoxResult == WELDATECMessageBoxResult.OK)
					{
						observableCollection.Add(new ImportExportScreenStatus
						{
							Entity = theme.ThemeName,
							Status = ImportExport.Failed
						});
						continue;
					}
				}
				// Any answer other than Yes, OK or Ignore All reaches this point. The existing
				// theme's data folder and dictionary entry are removed before the new copy is
				// added.
				Directory.Delete(Path.Combine(extractDir, ifFaceTheme.ThemeID.ToString()), recursive: true);
				if (ifFaceTheme != null && serializableDictionary.ContainsKey(ifFaceTheme.ThemeID))
				{
					serializableDictionary.Remove(ifFaceTheme.ThemeID);
				}
			}
			// Every imported theme gets a new ID, even when nothing clashed, so it cannot collide
			// with IDs already in the package.
			long uniqueID = WELDATECUniqueIDGen.GetUniqueID();
			IfFaceTheme ifFaceTheme2 = theme.Clone() as IfFaceTheme;
			ifFaceTheme2.ThemeID = uniqueID;
			serializableDictionary.Add(ifFaceTheme2.ThemeID, ifFaceTheme2);
			// Points the target folder at the new ID. The earlier value, built from the old ID,
			// was only used for the length check.
			newThemeDataFolder = Path.Combine(extractDir, uniqueID.ToString());
			// Success is recorded before the copy below runs, so a failed copy surfaces as an
			// exception, not as a Failed entry.
			observableCollection.Add(new ImportExportScreenStatus
			{
				Entity = theme.ThemeName,
				Status = ImportExport.Success
			});
			MainWindow2.CopyDirectoryTree(text, newThemeDataFolder, true);
			string[] directories = Directory.GetDirectories(newThemeDataFolder);
			// Only the Common subfolder matters here. The loop stops after handling it, or as soon
			// as its parameter file has no record for this theme.
			for (int j = 0; j < directories.Length; j++)
			{
				if (Path.GetFileName(directories[j]) != "Common")
				{
					continue;
				}
				string text4 = Path.Combine(newThemeDataFolder, "Common\\params.cfg");
				// The theme's record in Common\params.cfg is the one whose parameter string begins
				// with the old ID and '@'.
				if (!(WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<int, GalneraThemeRecord>), text4) is SerializableDictionary<int, GalneraThemeRecord> dictionary) || !(dictionary.Values.FirstOrDefault((GalneraThemeRecord r) => r.GalneraParametersString.StartsWith($"{theme.ThemeID}@")) is GalneraThemeRecord galneraThemeRecord))
				{
					break;
				}
				string text5 = galneraThemeRecord.GalneraParametersString;
				string oldValue = theme.ThemeID.ToString();
				long themeID = ifFaceTheme2.ThemeID;
				// Every occurrence of the old ID in the string is replaced. For example, with old
				// ID 42 and new ID 9001, "42@abc" becomes "9001@abc".
				galneraThemeRecord.GalneraParametersString = text5.Replace(oldValue, themeID.ToString());
				dictionary[galneraThemeRecord.GalneraCode] = galneraThemeRecord;
				WELDATECSerializer.Serialize(dictionary, Path.Combine(newThemeDataFolder, "Common\\params.cfg"));
				break;
			}
			continue;
		}
		// The dictionary is saved and copied back whenever any status exists, even if every theme
		// failed.
		if (observableCollection.Count > 0)
		{
			WELDATECSerializer.Serialize(serializableDictionary, srcPath);
			try
			{
				WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
				// Blocks until the busy-message processor signals that its window is up, before
				// the long copy starts.
				WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
				base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
				{
					// Copies the whole working folder into the directory of the chosen package,
					// then reloads application resources so the imported themes take effect.
					MainWindow2.CopyDirectoryTree(extractDir, Path.GetDirectoryName(pathTextBox.Text), true);
					AppResourceInitializer.LoadAppResource();
				});
			}
			catch (Exception ex2)
			{
				PlatformDiagnosticLogger.Instance.Logger.Critical("ImportExportTheme.Window1.ImportDataFromPath()", EVRELIO.WELDATEC.Localization.Resources.UnknownException + ex2.Message, ex2.StackTrace);
			}
			finally
			{
				WELDATECBusyMessageProcessor.Instance.CloseWindow();
			}
			// Removes the temporary extraction folder once its contents have been copied back.
			MainWindow2.DeleteStaleDirectory(pathTextBox.Text, extractDir, "IMPORT_FOLDER_PLACEHOLDER");
		}
		return observableCollection;
	}

	/// <summary>
	/// selectedFile is the directory of the chosen package. Returns null when the path is too long
	/// or the import throws.
	/// </summary>
	private ObservableCollection<ImportExportScreenStatus> ImportFromFolder(string selectedFile)
	{
		string value = ConfigurationManager.AppSettings["max_import_export_app_screen_path"];
		int result = 0;
		int.TryParse(value, out result);
		ObservableCollection<ImportExportScreenStatus> result2 = null;
		// The package and its .iat companion share the chosen file's base name and sit in that
		// directory.
		string text = Path.Combine(selectedFile, Path.GetFileNameWithoutExtension(pathTextBox.Text) + ".app");
		string fileName = Path.GetFileNameWithoutExtension(text);
		fileName += ".iat";
		string text2 = Path.Combine(selectedFile, fileName);
		string destDirPath;
		// When an .iat file exists, it is unpacked and its updated path is used as the dictionary
		// path. Otherwise an extraction folder is prepared and the dictionary path is placed
		// inside it.
		if (File.Exists(text2))
		{
			destDirPath = MainWindow2.UnpackProjectFile(ref text2);
			text = text2;
		}
		else
		{
			destDirPath = MainWindow2.PrepareExtractionFolder(text);
			text = Path.Combine(destDirPath, Path.GetFileNameWithoutExtension(pathTextBox.Text) + ".app");
		}
		// A missing or non-numeric limit leaves result at 0, which always takes the path-length
		// error branch.
		if (text.Length < result)
		{
			try
			{
				new DirectoryInfo(destDirPath);
				result2 = ImportThemeFiles(text, destDirPath, themeDataFolder);
			}
			catch (UnauthorizedAccessException ex)
			{
				// The busy window may already be open when access fails, so it is closed before
				// the error message appears.
				WELDATECBusyMessageProcessor.Instance.CloseWindow();
				EMDPMessageBox.ShowMessage(LocalizationManager.GetString("STR_ERROR_APPLICATION_EXIST"), LocalizationManager.GetString(base.Title), MessageBoxButtons.OK, MessageBoxImage.Hand, this, DefaultMessageBoxButton.Button2);
				PlatformDiagnosticLogger.Instance.Logger.Critical("ImportExportTheme.Window1.ImportDataFromPath()", "UnauthorizedAccessException occured while file canceled import for applicaiton-" + ex.Message, ex.StackTrace);
			}
			catch (Exception ex2)
			{
				PlatformDiagnosticLogger.Instance.Logger.Critical("ImportExportTheme.Window1.ImportDataFromPath()", "UnauthorizedAccessException occured while file canceled import for applicaiton-" + ex2.Message, ex2.StackTrace);
				EMDPMessageBox.ShowMessage(LocalizationManager.GetString("STR_ERROR_APPLICATION_CREATION"), LocalizationManager.GetString("STR_ERROR"), MessageBoxButtons.OK, MessageBoxImage.Hand, this, DefaultMessageBoxButton.Button2);
			}
		}
		else
		{
			EMDPMessageBox.ShowMessage(LocalizationManager.GetString("MSG_ERR_MAX_PATH_LENGTH"), LocalizationManager.GetString("STR_ERROR_SCREEN_IMPORT"), LocalizationManager.GetString("STR_ERR_PATH_LENGTH_INFO"), base.Title, MessageBoxButtons.OK, MessageBoxImage.Hand, this, DefaultMessageBoxButton.Button2);
		}
		return result2;
	}

	/// <summary>
	/// Shows the statuses in a modal report owned by the main window, then clears them and closes
	/// this import window.
	/// </summary>
	private void ShowReport(ObservableCollection<ImportExportScreenStatus> ats)
	{
		ImportExportStatusWindow2 reportWindow = new ImportExportStatusWindow2(ats, "ImportExport_Screen");
		reportWindow.Owner = System.Windows.Application.Current.MainWindow;
		reportWindow.Title = LocalizationManager.GetString("ReportWndTitle");
		reportWindow.ShowDialog();
		ats.Clear();
		Close();
	}

	private IfFaceTheme GetThemeFromTag(object obj)
	{
		// A tag that does not parse leaves result at 0, and theme 0 is requested.
		long.TryParse(obj.ToString(), out var result);
		return ThemeManager.Instance.GetTheme(result);
	}

	private void ImportButton_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			if (selectedThemes.Count > 0)
			{
				// Sorting by name fixes the order of duplicate prompts, and with it which themes
				// Ignore All marks as failed.
				selectedThemes = selectedThemes.OrderBy((IfFaceTheme theme) => theme.ThemeName).ToList();
				Import();
			}
		}
		catch (Exception ex)
		{
			PlatformDiagnosticLogger.Instance.Logger.Critical("ImportExportTheme.Window1.ImportDataFromPath()", EVRELIO.WELDATEC.Localization.Resources.UnknownException + ex.Message, ex.StackTrace);
			EMDPException.ShowMessage(LocalizationManager.GetString("MSGERR001"), ex.Message, LocalizationManager.GetString("STR_ERROR_IMPORT_WIZARD"), MessageBoxButtons.OK, MessageBoxImage.Hand, System.Windows.Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
		}
	}

	private void Import()
	{
		// Only the folder of the chosen package is used here; its file name is read again later in
		// ImportFromFolder.
		string selectedFile = Path.GetDirectoryName(pathTextBox.Text);
		if (string.IsNullOrEmpty(selectedFile))
		{
			return;
		}
		ObservableCollection<ImportExportScreenStatus> ats = null;
		try
		{
			// Invoke runs the import synchronously. An exception it throws is caught below and
			// logged, and no report is shown.
			base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
			{
				ats = ImportFromFolder(selectedFile);
			});
		}
		catch (Exception ex)
		{
			PlatformDiagnosticLogger.Instance.Logger.Critical("ImportExportTheme.Window1.ImportDataFromPath()", EVRELIO.WELDATEC.Localization.Resources.UnknownException + ex.Message, ex.StackTrace);
		}
		if (ats != null && ats.Count != 0)
		{
			ShowReport(ats);
			ats.Clear();
		}
	}

	private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		base.DialogResult = false;
		Close();
	}

	private void BrowseButton_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
		saveFileDialog.DefaultExt = ".app";
		saveFileDialog.Filter = "Application package file|*.app";
		// Overwrite prompting is off because an existing package is expected to be chosen as the
		// import target.
		saveFileDialog.OverwritePrompt = false;
		Microsoft.Win32.SaveFileDialog saveFileDialog2 = saveFileDialog;
		bool? flag = saveFileDialog2.ShowDialog();
		bool valueOrDefault = true;
		if (valueOrDefault == flag.GetValueOrDefault() && flag.HasValue)
		{
			pathTextBox.Text = saveFileDialog2.FileName;
		}
	}

	private void ThemeCheckBox_Checked(object sender, System.Windows.RoutedEventArgs e)
	{
		bool valueOrDefault = true;
		bool? isChecked = (sender as CheckBox).IsChecked;
		if (valueOrDefault == isChecked.GetValueOrDefault() && isChecked.HasValue)
		{
			object tag = (sender as CheckBox).Tag;
			if (tag != null)
			{
				IfFaceTheme ifFaceTheme = GetThemeFromTag(tag);
				if (!selectedThemes.Contains(ifFaceTheme))
				{
					selectedThemes.Add(ifFaceTheme);
					// The button is enabled only when a package path has also been chosen.
					if (!importButton.IsEnabled && !string.IsNullOrEmpty(pathTextBox.Text))
					{
						importButton.IsEnabled = true;
					}
				}
			}
		}
	}

	private void ThemeCheckBox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
	{
		object tag = (sender as CheckBox).Tag;
		if (tag != null)
		{
			IfFaceTheme item = GetThemeFromTag(tag);
			if (selectedThemes.Contains(item))
			{
				selectedThemes.Remove(item);
			}
		}
		// Runs even when the tag is null, so the button turns off once nothing is selected.
		if (selectedThemes.Count == 0)
		{
			importButton.IsEnabled = false;
		}
	}

	private void PathTextBox_TextChanged(object sender, TextChangedEventArgs e)
	{
		// Enables the button from the selection alone; the path is not checked, so clearing the
		// text leaves it enabled.
		if (selectedThemes.Count > 0)
		{
			importButton.IsEnabled = true;
		}
		else
		{
			importButton.IsEnabled = false;
		}
	}

	private void HelpCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
	{
		WELDATECHelpProvider.ShowIfFaceTopic("Screen_Import_Export_Help");
	}

	private void ThemesDataGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
	{
		if (e.Key == System.Windows.Input.Key.Return)
		{
			// Pressing Enter on the last row moves focus out of the grid, down to the next
			// control, and marks the key handled.
			int num = themesDataGrid.Items.IndexOf(themesDataGrid.CurrentCell.Item);
			if (themesDataGrid.Items.Count == num + 1)
			{
				themesDataGrid.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down));
				e.Handled = true;
			}
		}
	}

	private void ThemeCell_GotFocus(object sender, System.Windows.RoutedEventArgs e)
	{
		// Puts a cell into edit mode as soon as it gets focus, without waiting for a second click.
		themesDataGrid.BeginEdit(e);
	}
}
