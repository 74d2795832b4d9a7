/*
 * Declares a WCF web contract with two POST endpoints, each answering with a Stream: one takes no
 * input, and the other reads a JSON list of project identifiers from the request body.
 */
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace EVRELIO.WELDATEC.BririRio.PL.Interfaces
{
    [ServiceContract]
    public interface IFileTransferService
    {
        /// <summary>
        /// With no parameters, any POST body sent to this route goes unread.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            UriTemplate = "/DownloadProjectConfigurationFile/",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        Stream DownloadProjectConfigurationFile();

        /// <summary>
        /// The JSON request body is bound to this list of identifiers.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            UriTemplate = "/DownloadCompiledScreenFiles/",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        Stream DownloadCompiledScreenFiles(
            List<string> projectIdentifiers);
    }
}
