/*
 * Turns registration key metadata into an opaque string and back. On the way out, the object is
 * serialized to JSON, encrypted with Triple DES in CBC mode under an MD5 hash of
 * Constants.LOCAL_KEY, and returned as Base64, and decoding runs those steps in reverse. Project
 * unique ids go through the same cipher without the JSON step. Both cipher helpers catch every
 * exception, log it as Critical and return null, so callers see a failure as a null result.
 */
using Newtonsoft.Json;
using System;
using System.Security.Cryptography;
using System.Text;
using EVRELIO.WELDATEC.Platform.Common.Entities;

namespace EVRELIO.WELDATEC.Platform.Common
{
    public class LicenceKeyManager
    {
         #region Fields

        #region Static Field
        static LicenceKeyManager _Instance;

        #endregion

        #endregion

        #region Constructor  
        private LicenceKeyManager()
        {

        }
        #endregion

        #region Instance
        public static LicenceKeyManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new LicenceKeyManager();
                }
                return _Instance;
            }
        }
        #endregion

        #region Methods

        #region Private Methods
        /// <summary>
        /// Encrypts the UTF-8 bytes of message and returns Base64 text. A null message, or a key
        /// whose bytes are not a valid Triple DES length when hashing is off, ends in the catch and
        /// yields null.
        /// </summary>
        private string Encrypt(string message, bool useHashing, string key)
        {
            try
            {
                byte[] keyArray;
                byte[] messagetoCrypt = Encoding.UTF8.GetBytes(message);
                String encriptKey = key;


                // An MD5 hash is always 16 bytes, which Triple DES accepts as a two-part key, so
                // any key text works on this path. On the other path the raw UTF-8 bytes must come
                // to exactly 16 or 24 bytes.
                if (useHashing)
                {
                    MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
                    keyArray = mD5CryptoServiceProvider.ComputeHash(Encoding.UTF8.GetBytes(encriptKey));
                    mD5CryptoServiceProvider.Clear();
                }
                else
                {
                    keyArray = Encoding.UTF8.GetBytes(encriptKey);
                }

                TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider { Key = keyArray };
                // The IV is zero-filled and one block long (64 bits, so 8 bytes). Decrypt builds
                // the same IV, and the two must match for the first block to come back intact.
                tripleDESCryptoServiceProvider.IV = new byte[tripleDESCryptoServiceProvider.BlockSize / 8];

                tripleDESCryptoServiceProvider.Mode = CipherMode.CBC;
                tripleDESCryptoServiceProvider.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = tripleDESCryptoServiceProvider.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(messagetoCrypt, 0, messagetoCrypt.Length);
                tripleDESCryptoServiceProvider.Clear();

                return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical(this.GetType().Assembly.GetName().FullName, ex.Message.ToString(), ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Reverses Encrypt when given the same key and useHashing flag. Text that is not Base64
        /// fails at FromBase64String, and a wrong key usually fails the PKCS7 padding check, so
        /// both reach the catch and yield null.
        /// </summary>
        private string Decrypt(string encryptedMessage, bool useHashing, string key)
        {
            try
            {
                byte[] keyArray;
                byte[] toEncryptArray = System.Convert.FromBase64String(encryptedMessage);
                String encriptKey = key;

                if (useHashing)
                {
                    MD5CryptoServiceProvider untisMd5Object = new MD5CryptoServiceProvider();
                    keyArray = untisMd5Object.ComputeHash(Encoding.UTF8.GetBytes(encriptKey));
                    untisMd5Object.Clear();
                }
                else
                {
                    keyArray = Encoding.UTF8.GetBytes(encriptKey);
                }

                TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider { Key = keyArray };
                tripleDESCryptoServiceProvider.IV = new byte[tripleDESCryptoServiceProvider.BlockSize / 8];
                tripleDESCryptoServiceProvider.Mode = CipherMode.CBC;
                tripleDESCryptoServiceProvider.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = tripleDESCryptoServiceProvider.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

                tripleDESCryptoServiceProvider.Clear();

                // The bytes are read as UTF-8, the same encoding Encrypt used on the way in.
                return ASCIIEncoding.UTF8.GetString(resultArray);
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical(this.GetType().Assembly.GetName().FullName, ex.Message.ToString(), ex.StackTrace);
                return null;
            }
        }


        /// <summary>
        /// Only serializes to JSON; EncryptRegistrationKeyData then applies the cipher to the
        /// result.
        /// </summary>
        private string Encrypt(RegistrationKeyMetadata registrationKeyMetadata)
        {
            return JsonConvert.SerializeObject(registrationKeyMetadata);
        }

        public RegistrationKeyMetadata DecryptRegistrationKeyData(string encryptedRegistrationKey)
        {
            // A null or empty result means decryption failed or the plaintext was empty, and null
            // is returned without trying JSON. Malformed JSON inside a successful decryption is
            // not caught here and reaches the caller.
            string decryptedKey = Decrypt(encryptedRegistrationKey, true, Constants.LOCAL_KEY);
            if (string.IsNullOrEmpty(decryptedKey) == false)
            {
                return Decrypt(decryptedKey);
            }
            else
            {
                return null;
            }

        }

        private RegistrationKeyMetadata Decrypt(string encryptedString)
        {
            return JsonConvert.DeserializeObject<RegistrationKeyMetadata>(encryptedString);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Serializes before encrypting, so DecryptRegistrationKeyData must decrypt before it
        /// deserializes.
        /// </summary>
        public string EncryptRegistrationKeyData(RegistrationKeyMetadata registrationKeyMetadata)
        {
            string encryptedString = Encrypt(registrationKeyMetadata);

            return Encrypt(encryptedString, true, Constants.LOCAL_KEY);
        }
        /// <summary>
        /// Returns Base64 ciphertext, or null on failure, and DecryptProjectUniqueId reverses it
        /// with the same key and hashing flag.
        /// </summary>
        public string EncrypyProjectUniqueId(string projectUniqueID)
        {
            return Encrypt(projectUniqueID, true, Constants.LOCAL_KEY);
        }

        public string DecryptProjectUniqueId(string projectUniqueID)
        {
            return Decrypt(projectUniqueID, true, Constants.LOCAL_KEY);
        }
        #endregion

        #endregion
    }
}
