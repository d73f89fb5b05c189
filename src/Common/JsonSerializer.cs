using System;
using System.IO;
using Newtonsoft.Json;

namespace InstallDesigner.Common
{
    /// <summary>
    /// Json Serializer
    /// </summary>
    public static class JsonSerializer
    {
        /// <summary>
        /// Write object to JSON file
        /// </summary>
        /// <typeparam name="T">Generic type</typeparam>
        /// <param name="filePath">File path</param>
        /// <param name="objectToWrite">Object to write</param>
        /// <param name="append">File append</param>
        /// <returns>Successfully written object</returns>
        public static bool WriteToJsonFile<T>(
            string filePath, T objectToWrite, bool append = false) where T : new()
        {
            TextWriter txtWriter = null;
            try
            {
                var serverConfigJsonSettings = new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented
                };
                var contentsToWriteToFile = JsonConvert.SerializeObject(
                    objectToWrite, serverConfigJsonSettings);

                // With append true, a second JSON document is added after the first, and the file
                // will no longer deserialize as one object.
                txtWriter = new StreamWriter(filePath, append);
                txtWriter.Write(contentsToWriteToFile);

                return true;
            }
            catch (Exception)
            {
            }
            finally
            {
                // Close runs on failure as well, so the file handle is released even when
                // serialization or writing throws.
                if (txtWriter != null)
                    txtWriter.Close();
            }

            return false;
        }

        /// <summary>
        /// Read object from JSON file
        /// </summary>
        /// <typeparam name="T">Generic type</typeparam>
        /// <param name="filePath">File path</param>
        /// <returns>Object if it was successfully read</returns>
        public static T ReadFromJsonFile<T>(string filePath) where T : new()
        {
            TextReader txtReader = null;
            try
            {
                var serverConfigJsonSettings = new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented,
                };

                txtReader = new StreamReader(filePath);

                // Formatting only affects writing; it has no effect on deserialization.
                return JsonConvert.DeserializeObject<T>(
                    txtReader.ReadToEnd(), serverConfigJsonSettings);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (txtReader != null)
                    txtReader.Close();
            }

            // Any read or parse failure gives default(T), which is null for classes. Callers have
            // to handle null.
            return default(T);
        }
    }
}
