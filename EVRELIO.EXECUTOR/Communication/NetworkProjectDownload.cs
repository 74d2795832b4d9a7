using System.IO;
using System.Net;
using System.Text;

namespace EVRELIO.EXECUTOR.Communication
{
    /// <summary>
    /// Client of the project download web service: posts to http://ip:port/&lt;operation&gt;/ and returns the answer.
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
