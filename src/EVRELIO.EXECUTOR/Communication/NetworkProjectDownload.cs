using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using EVRELIO.EXECUTOR.Utilities;

namespace EVRELIO.EXECUTOR.Communication
{
    /// <summary>
    /// Client of the project download web service: posts to http://ip:port/&lt;operation&gt;/ and returns the answer;
    /// the compiled screens it returns are unpacked where the executor reads them.
    /// </summary>
    public static class NetworkProjectDownload
    {
        /// <param name="data">JSON array of the project identifiers whose compiled screens are wanted.</param>
        /// <returns>MemoryStream holding the zip of the compiled screens.</returns>
        public static Stream DownloadCompiledScreenFiles(string ipAddress, string portNumber, string data)
        {
            return Post(ipAddress, portNumber, "DownloadCompiledScreenFiles", "application/json", data);
        }

        /// <returns>MemoryStream holding the project configuration file.</returns>
        public static Stream DownloadProjectConfigurationFile(string ipAddress, string portNumber)
        {
            // no body: sent as raw bytes, which every web host accepts for an operation without parameters
            return Post(ipAddress, portNumber, "DownloadProjectConfigurationFile", "application/octet-stream", string.Empty);
        }

        /// <summary>
        /// Unpacks what DownloadCompiledScreenFiles returned for the project (Files/&lt;project id&gt;/..., its
        /// compiled screens folder as the designer compiled it) into the executor's compiled screens folder,
        /// replacing the project held before.
        /// </summary>
        public static void UnpackCompiledScreenFiles(Stream compiledScreenFiles, string projectId)
        {
            string target = ExecutorFilePathBuilder.CompiledScreensFolderFullPath;
            string download = target + ".download";
            if (Directory.Exists(download))
                Directory.Delete(download, true);
            using (ZipArchive zip = new ZipArchive(compiledScreenFiles))
                zip.ExtractToDirectory(download);
            if (Directory.Exists(target))
                Directory.Delete(target, true);
            Directory.Move(Path.Combine(download, "Files", projectId), target);
            Directory.Delete(download, true);
        }

        private static Stream Post(string ipAddress, string portNumber, string operation, string contentType, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + ipAddress + ":" + portNumber + "/" + operation + "/");
            request.Method = "POST";
            request.ContentType = contentType;
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            request.ContentLength = bytes.Length;
            using (Stream requestStream = request.GetRequestStream())
                requestStream.Write(bytes, 0, bytes.Length);

            MemoryStream result = new MemoryStream();
            using (WebResponse response = request.GetResponse())
            using (Stream responseStream = response.GetResponseStream())
                responseStream.CopyTo(result);
            result.Position = 0;
            return result;
        }
    }
}
