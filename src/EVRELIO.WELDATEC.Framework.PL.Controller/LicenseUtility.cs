using System;
using System.Text;

namespace EVRELIO.WELDATEC.Framework.PL.Controller
{
    /// <summary>
    /// Builds the product key (the request code the user sends to get a licence key) from the
    /// installation's identity and the wanted product and version. It carries no secret and passes no check:
    /// LicenseManager.ValidateRegistrationKey refuses every key.
    /// </summary>
    public static class LicenseUtility
    {
        public static string EncryptProductKey(string uniqueId, string productEdition, string productVersion, string productName, string newProductVersion)
        {
            string request = string.Join("|", uniqueId, productEdition, productVersion, productName, newProductVersion);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(request));
        }
    }
}
