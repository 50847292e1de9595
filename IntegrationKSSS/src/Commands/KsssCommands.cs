/*
 * Builds a per-specification JSON file path under the user's personal folder and writes either a
 * string dictionary or a Ksss object there as indented JSON. GetSaveFilePath creates the folder
 * when it is missing, which the writers need because StreamWriter does not create directories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IntegrationKSSS.Models;
using Newtonsoft.Json;

namespace IntegrationKSSS.Commands
{
    public static class KsssCommands
    {
        /// <summary>
        /// Возвращает путь для сохранения файла
        /// </summary>
        public static string GetSaveFilePath(decimal? specificationId)
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/JsonKSSSFiles";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // Specification 42 gives "KSSS_42.json"; a null id interpolates as empty, giving
            // "KSSS_.json".
            return $"{folderPath}/KSSS_{specificationId}.json";
        }

        /// <summary>
        /// Сериализация данных КССС
        /// </summary>
        public static FileInfo Serialization(Dictionary<string, string> ksss, string saveFilePath)
        {
            JsonSerializer serializer = new JsonSerializer();
            serializer.NullValueHandling = NullValueHandling.Ignore;

            // An existing file at this path is overwritten, not appended to.
            using (StreamWriter sw = new StreamWriter(saveFilePath))
            {
                using (JsonWriter writer = new JsonTextWriter(sw) { Formatting = Formatting.Indented })
                {
                    serializer.Serialize(writer, ksss);
                }
            }
            // Built after both writers are disposed, so the file is flushed and closed.
            return new FileInfo(saveFilePath);
        }

        public static void Serialization(Ksss ksss, string saveFilePath)
        {
            JsonSerializer serializer = new JsonSerializer();
            // Ksss properties that are null are left out of the JSON.
            serializer.NullValueHandling = NullValueHandling.Ignore;

            using (StreamWriter sw = new StreamWriter(saveFilePath))
            {
                using (JsonWriter writer = new JsonTextWriter(sw) { Formatting = Formatting.Indented })
                {
                    serializer.Serialize(writer, ksss);
                }
            }
        }
    }
}
