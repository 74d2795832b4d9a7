/*
 * Each writer pairs with one reader: a file from Serialize can only be read by DeSerialize given
 * the same type, and a file from BinarySerialize only by BinaryDeserialize, which needs no type
 * because BinaryFormatter writes type names into the stream.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.Serializer
{
    /// <summary>
    /// Writes objects to files and reads them back, as XML (XmlSerializer) or binary
    /// (BinaryFormatter). Writing creates the file's folder when it is missing.
    /// </summary>
    public static class WELDATECSerializer
    {
        public static void Serialize(object obj, string filePath)
        {
            CreateFolder(filePath);
            // The serializer is built from obj.GetType(), so a null obj throws here, but only
            // after CreateFolder has already made the folder.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(stream, obj);
            }
        }

        public static object DeSerialize(Type type, string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return serializer.Deserialize(stream);
            }
        }

        public static void BinarySerialize(string filePath, object obj)
        {
            CreateFolder(filePath);
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                formatter.Serialize(stream, obj);
            }
        }

        public static object BinaryDeserialize(string filePath)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return formatter.Deserialize(stream);
            }
        }

        private static void CreateFolder(string filePath)
        {
            string folder = Path.GetDirectoryName(filePath);
            // A bare file name such as "data.xml" gives an empty folder part, and
            // Directory.CreateDirectory would throw ArgumentException on it, so the call is
            // skipped.
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }
    }
}
