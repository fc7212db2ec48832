using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using log4net;
using System.Reflection;

namespace  Siemens.Automation.PMC.Base.Util
{
    public class SerializerHelpers
    {
        /// <summary>
        /// Builds an XmlSerializer for objectType and reads the UTF-8 bytes of xmlString from a
        /// memory stream; malformed XML makes Deserialize throw, which is logged and rethrown.
        /// </summary>
        public static object DeserializeObjectFromXML(Type objectType, string xmlString)
        {
            object ret = null;
            try
            {
                XmlSerializer deserializer = new XmlSerializer(objectType);
                MemoryStream bufferStream = new MemoryStream(StringToUTF8ByteArray(xmlString));
                XmlTextWriter bufferWriter = new XmlTextWriter(bufferStream, Encoding.UTF8);
                ret = deserializer.Deserialize(bufferStream);
            }
            catch (Exception ex)
            {
                ret = null;
                logger.Error("Object couldn't be deserialized", ex);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Serializes into a memory stream through a UTF-8 XmlTextWriter and decodes the collected
        /// bytes back to a string with UTF-8; a null obj fails at GetType and is logged and
        /// rethrown.
        /// </summary>
        public static string SerializeObjectToXML(object obj)
        {
            string ret = null;
            try
            {
                MemoryStream bufferStream = new MemoryStream();
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                XmlTextWriter bufferWriter = new XmlTextWriter(bufferStream, Encoding.UTF8);
                serializer.Serialize(bufferWriter, obj);
                bufferStream = (MemoryStream)bufferWriter.BaseStream;
                ret = UTF8ByteArrayToString(bufferStream.ToArray());
            }
            catch (Exception ex)
            {
                ret = string.Empty;
                logger.Error("Object couldn't be serialized", ex);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// The finally block closes the read-only file whether deserialization succeeds or throws;
        /// errors such as a missing file are logged and rethrown.
        /// </summary>
        public static object DeserializeObjectFromBin(string fileNameWidthPath)
        {
            object ret = null;
            Stream stream = null;

            try
            {
                stream = File.Open(fileNameWidthPath, FileMode.Open, FileAccess.Read);
                BinaryFormatter formatter = new BinaryFormatter();
                ret = formatter.Deserialize(stream);
            }
            catch (Exception ex)
            {
                ret = null;
                logger.Error("Object couldn't be deserialized", ex);
                throw ex;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return ret;
        }

        public static void SerializeObjectToBin(object obj, string fileNameWidthPath)
        {
            Stream stream = null;

            try
            {
                // FileMode.Create replaces any existing file at this path before the object is
                // written.
                stream = File.Open(fileNameWidthPath, FileMode.Create, FileAccess.ReadWrite);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
            }
            catch (Exception ex)
            {
                logger.Error("Object couldn't be serialized", ex);
                throw ex;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Produces the Base64 form that DeserializeObjectFromString reads; BinaryFormatter errors,
        /// such as for a type not marked serializable, reach the caller unlogged.
        /// </summary>
        public static string SerializeObjectToString(object obj)
        {
            string result = "";
            MemoryStream stream = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(stream, obj);
            stream.Position = 0;
            result = Convert.ToBase64String(stream.ToArray());
            stream.Close();
            return result;
        }

        public static string GetExecutingAssemblyVersion()
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            Version version = myAssembly.GetName().Version;
            return version.Major + "." + version.Minor + "." + version.Build + "." + version.Revision;
        }

        public static object DeserializeObjectFromString(string strObject)
        {
            object result = null;
            byte[] byteArray = Convert.FromBase64String(strObject);
            // all version-numbers who did not match are changed to version of the current application hence we must find all strings of verision
            // numbers

            byte equalSign = Convert.ToByte('=');
            int startIndex = 0;
            int equalIndex = Array.IndexOf(byteArray, equalSign, startIndex);

            while (equalIndex > 0)
            {
                equalIndex = equalIndex + 1;
                byteArray = ChangeOldVersionName(byteArray, equalIndex, "1.0.0.0");
                startIndex = equalIndex;
                equalIndex = Array.IndexOf(byteArray, equalSign, startIndex);
            }

            // Patching never changes the array length, so the whole array is written and the
            // stream rewound before deserializing.
            MemoryStream stream = new MemoryStream();
            stream.Write(byteArray, 0, byteArray.Length);
            stream.Position = 0;
            BinaryFormatter bf = new BinaryFormatter();
            result = bf.Deserialize(stream);
            stream.Close();
            return result;
        }

        /// <summary>
        /// This function searches the oldFileVersion in the byteArray starting on specified index. If found it is replaced by actual assembly version
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="index"></param>
        /// <param name="oldFileVersion"></param>
        /// <returns></returns>
        public static byte[] ChangeOldVersionName(byte[] byteArray, int index, string oldFileVersion)
        {
            // Compares byte by byte from index and fails on the first mismatch or when the pattern
            // would run past the end of byteArray.
            bool compareSucceeded = true;
            byte[] oldArray = Encoding.Default.GetBytes(oldFileVersion);
            for (int i = 0; i < oldArray.Length && true == compareSucceeded; i++)
            {
                if (index + i >= byteArray.Length || byteArray[index + i] != oldArray[i])
                {
                    compareSucceeded = false;
                    break;
                }
            }

            if (compareSucceeded == true)
            {
                byte[] newArray = Encoding.Default.GetBytes(GetExecutingAssemblyVersion());
                if (newArray.Length == oldArray.Length)
                    Array.Copy(newArray, 0, byteArray, index, newArray.Length);
            }
            return byteArray;
        }

        public static string UTF8ByteArrayToString(Byte[] characters)
        {

            UTF8Encoding encoding = new UTF8Encoding();
            String constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        public static Byte[] StringToUTF8ByteArray(String xmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(xmlString);
        }

        /// <summary>
        /// Maps each byte from start onward to the char with the same code (0 to 255), so
        /// StringToByteArray can restore the exact bytes.
        /// </summary>
        public static string ByteArrayToString(byte[] b, int start)
        {
            string str = "";
            for (int i = start; i < b.Length; i++)
            {
                str += (char)b[i];
            }
            return str;
        }

        /// <summary>
        /// Keeps only the low byte of each char; paired with ByteArrayToString this round-trips
        /// bytes, e.g. 0xE9 becomes U+00E9 and back 0xE9.
        /// </summary>
        public static void StringToByteArray(out byte[] b, string str)
        {
            b = new byte[str.Length];
            for (int i = 0; i < str.Length; i++) 
            {
                b[i] = (byte)str[i];
            }
        }

        /// <summary>
        /// Reads the whole file, opened without sharing, into memory and returns a patched memory
        /// stream positioned at 0 for the caller to deserialize and dispose.
        /// </summary>
        public static MemoryStream GetStreamFromOldVersionedProject(string storageName, string storagePath)
        { 
            try
            {
                byte[] result;
                Stream data = File.Open(Path.Combine(storagePath, storageName), FileMode.Open, FileAccess.Read, FileShare.None);
                result = new byte[data.Length];
                data.Read(result, 0, result.Length);
                data.Close();
                string tmpStr = ByteArrayToString(result, 0);
                string currentVersion = GetExecutingAssemblyVersion();
                // Replacing only a seven-character version keeps the stream's length and offsets
                // unchanged; otherwise the bytes pass through as read.
                if (currentVersion.Length == "1.0.0.0".Length)
                    tmpStr = tmpStr.Replace("Version=1.0.0.0,", "Version=" + currentVersion + ",");
                StringToByteArray(out result, tmpStr);
                MemoryStream stream = new MemoryStream();
                stream.Write(result, 0, result.Length);
                stream.Position = 0;
                return stream;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing or locked file, is reported as null rather than
                // thrown.
                logger.Error("BinarySerializer : Failed to open project. Reason: " + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Reads data-contract XML for objectType from the UTF-8 bytes of the string; parse or
        /// contract errors are logged and rethrown.
        /// </summary>
        public static object DeserializeObjectFromDataContract(Type objectType, string stringToBeDeserialized)
        {
            object ret = null;
            try
            {
                DataContractSerializer deserializer = new DataContractSerializer(objectType);
                MemoryStream bufferStream = new MemoryStream(StringToUTF8ByteArray(stringToBeDeserialized));
                ret = deserializer.ReadObject(bufferStream);
            }
            catch (Exception ex)
            {
                ret = null;
                logger.Error("Object couldn't be deserialized", ex);
                throw ex;
            }

            return ret;
        }

        public static string SerializeObjectToDataContract(object obj)
        {
            string ret = null;
            try
            {
                MemoryStream bufferStream = new MemoryStream();
                DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
                // WriteObject on a stream emits UTF-8 XML, which is why the bytes are decoded with
                // UTF-8 below.
                serializer.WriteObject(bufferStream, obj);
                ret = UTF8ByteArrayToString(bufferStream.ToArray());
            }
            catch (Exception ex)
            {
                ret = string.Empty;
                logger.Error("Object couldn't be serialized", ex);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Logger named after SerializerHelpers, shared by every method here that logs failures.
        /// </summary>
        private static readonly ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
