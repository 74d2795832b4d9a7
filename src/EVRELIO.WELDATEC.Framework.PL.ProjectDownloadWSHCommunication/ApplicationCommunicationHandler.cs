/*
 * Serves compiled screen files and a common project configuration file over an HTTP web service.
 * FileTransferService copies each requested project's compiled screens folder into a uniquely
 * named temp folder, zips it and returns a read stream on the zip.
 * ProjectDownloadWSHCommunicationHandler is a lazily created single instance that holds the IP
 * address and port as change-notifying properties. OpenWebServiceHostForProjectDownload builds an
 * http base address from those two values and hosts FileTransferService there, replacing or
 * aborting any earlier host. The properties must be set before opening, and CloseWebServiceHost
 * shuts down a host that is open.
 */
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace EVRELIO.WELDATEC.Framework.PL.ProjectDownloadWSHCommunication
{
    public class FileTransferService : EVRELIO.WELDATEC.BririRio.PL.Interfaces.IFileTransferService
    {
        public FileTransferService()
        {
        }

        public Stream DownloadCompiledScreenFiles(List<string> projectIdentifiers)
        {
            Stream stream = null;
            bool isDirCopyToTmpSuccessfull = false;
            // The "N" format gives 32 hex digits without hyphens, and both the work folder and the
            // zip share it, so concurrent downloads never collide on names.
            string uniqueSuffix = Guid.NewGuid().ToString("N");
            // Path.GetTempPath already ends with a separator, so this yields a folder directly
            // inside the temp directory.
            string targetTempWorkPath = Path.GetTempPath() + @"temp" + uniqueSuffix;
            string zipToSendPath = Path.GetTempPath() + @"downloadTemp" + uniqueSuffix + @".zip";

            //copy all compiled files for the given projects into the temp folder first
            foreach (string projectIdentifier in projectIdentifiers)
            {
                // Skipped identifiers add nothing to the zip; since path separators count as
                // invalid file-name characters, an accepted name can't make Path.Combine resolve
                // outside the Files folder.
                if (!IsSingleFolderName(projectIdentifier))
                {
                    continue;
                }
                string source = WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(projectIdentifier);
                // For project "ProjA" this gives <temp>temp<guid>\Files\ProjA\ on Windows, so the
                // zip's root holds a Files folder with one subfolder per project.
                string target = Path.Combine(targetTempWorkPath, "Files", projectIdentifier) + Path.DirectorySeparatorChar;
                // CopyDirectory is called before the OR so every project is still copied after one
                // has succeeded; the flag ends true if any project had content.
                isDirCopyToTmpSuccessfull =  CopyDirectory(target, source) || isDirCopyToTmpSuccessfull;
            }
         
            //if copy is successful then create the zip file
            if (isDirCopyToTmpSuccessfull)
            {
                ZipFile.CreateFromDirectory(targetTempWorkPath, zipToSendPath);
                // DeleteOnClose removes the zip when the caller disposes the stream, and
                // FileShare.Delete lets that deletion proceed while the handle is shared.
                stream = new FileStream(zipToSendPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete, 4096, FileOptions.DeleteOnClose);
            }
            // The unzipped copy is removed whether or not a zip was made; null is returned for an
            // empty list, all-rejected names or projects with no content.
            if (Directory.Exists(targetTempWorkPath))
            {
                Directory.Delete(targetTempWorkPath, recursive: true);
            }
            //Then send this stream to the client
            return stream;
        }

        /// <summary>
        /// True only for a non-empty name that is not "." or ".." and has no invalid file-name
        /// characters.
        /// </summary>
        private static bool IsSingleFolderName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name != "."
                && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Creates a deep duplicate of the directory mentioned as second parameter
        /// </summary>
        /// <param name="target"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        private bool CopyDirectory(string target, string source)
        {
            
            bool isSuccessfull = false;
            var subDirectories = Directory.GetDirectories(source, "*.*", SearchOption.AllDirectories);
            // A source with neither subdirectories nor files returns false and creates no target
            // folder.
            if (subDirectories.Length > 0 || Directory.GetFiles(source, "*.*", SearchOption.AllDirectories).Length > 0)
            {
                Directory.CreateDirectory(target);
                foreach (string dirPath in subDirectories)
                {
                    // Each source path is mapped to its target by replacing every occurrence of
                    // the source text, so the relative layout, including empty subfolders, is
                    // rebuilt.
                    Directory.CreateDirectory(dirPath.Replace(source, target));
                }
                //Get sub directories until the lowest level and then get only the files and copy them
                string[] files = Directory.GetFiles(source, "*.*", SearchOption.AllDirectories);
                if(files.Length > 0)
                {
                    foreach (string file in files)
                    {
                        // Overwrite is enabled because a project identifier that repeats in the
                        // list copies to the same target twice.
                        File.Copy(file, file.Replace(source, target), overwrite: true);
                    }
                }
                // Success also holds when the source contains only empty subdirectories.
                isSuccessfull = true;
            }
            return isSuccessfull;
        }

        public Stream DownloadProjectConfigurationFile()
        {
            // The caller owns the returned stream and must dispose it to release the file.
            return File.OpenRead(WELDATECApplicationSettings.GetCommonProjectConfigFileName());
        }
    }


    /// <summary>
    /// Singleton that hosts the project download web service.
    /// </summary>
    public class ProjectDownloadWSHCommunicationHandler : INotifyPropertyChanged
    {
        /// <summary>
        /// The current host, or null after it was closed or discarded as not opened.
        /// </summary>
        private WebServiceHost host;
        private string wHSIPAddress = string.Empty;
        private string wHSPortNumber = string.Empty;

        private static ProjectDownloadWSHCommunicationHandler instance;

        private ProjectDownloadWSHCommunicationHandler() { }

        #region property changed declarations
        public event PropertyChangedEventHandler PropertyChanged;

        public string WHSIPAddress
        {
            get { return wHSIPAddress; }
            set {
                OnPropertyChanged<string>(ref wHSIPAddress, value);
            }
        }

        public string WHSPortNumber
        {
            get { return wHSPortNumber; }
            set {
                OnPropertyChanged<string>(ref wHSPortNumber, value);
            }
        }

        #endregion property changed declarations

        public static ProjectDownloadWSHCommunicationHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProjectDownloadWSHCommunicationHandler();
                }
                return instance;
            }
        }

        public void OpenWebServiceHostForProjectDownload()
        {
            //This is to create an endpoint to communicate
            if (!AreHostPropertiesSetProperly())
            {
                //Already configured web service host needs to be closed
                if (host != null)
                {
                    host.Abort();
                }
                return;
            }
            var baseAddress =
              new Uri("http://" + wHSIPAddress + ":" + wHSPortNumber);
            if (host != null)
            {
                // The open host is closed before a new one is created, so the old address is
                // released first.
                host.Close();
            }
            host = new WebServiceHost(typeof(FileTransferService), baseAddress);
            try
            {
                host.Open();
            }
            catch (CommunicationException ce)
            {
                // The aborted host stays in the field; the next open call sees it is not opened
                // and discards it.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ce.Message, ce.StackTrace);
                host.Abort();
            }
        }

        /// <summary>
        /// Besides validating, this drops any existing host whose state is not Opened.
        /// </summary>
        private bool AreHostPropertiesSetProperly()
        {
            bool properPropertiesSet = true;
            //Check the state of an existing host
            if (host != null)
            {
                if (host.State != CommunicationState.Opened)
                {
                    host.Abort();
                    host = null;
                }
            }

            //check other properties
            if (wHSIPAddress == string.Empty || wHSIPAddress == null)
            {
                properPropertiesSet = false;
            }

            if (wHSPortNumber == string.Empty || wHSPortNumber == null)
            {
                properPropertiesSet = false;
            }
            return properPropertiesSet;
        }

        public void CloseWebServiceHost()
        {
            // A host in any other state is left for AreHostPropertiesSetProperly to abort on the
            // next open.
            if (host != null && host.State == CommunicationState.Opened)
            {
                host.Close();
                host = null;
            }
        }

        /// <summary>
        /// Method to propagate any change in PropertyChanged to any other
        /// subscribers
        /// </summary>
        # region private methods
        private void OnPropertyChanged<T>(ref T backingField, T value, [CallerMemberName] string name = null)
        {
            //if the backing field value and the new suggested value is not equal (proper update) then only update or else ignore
            if (!object.Equals(backingField, value))
            {
                // Setting a value equal to the current one raises no event, so subscribers see
                // only real changes.
                backingField = value;
                //raise the property changed event by invoking the delegate set.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion private methods
    }
}
