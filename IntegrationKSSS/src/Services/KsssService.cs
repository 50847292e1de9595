/*
 * Builds a JSON export of a specification's KSSS card and records the outcome on that card.
 * ExportKsss stores the database connection in a static field, finds the card, and picks the
 * CREATE, CHANGE or UNLOAD action from the KSSS code and Insert fields. It then fills a string
 * dictionary, either with every KSSS field through FillKsss or with the code alone. FillKsss calls
 * GetRelationId, which reads the stored connection, so ExportKsss must run first. The dictionary
 * is written as indented JSON to a per-specification file.
 */
using Newtonsoft.Json;
using NLog;
using RnD.Common.Enums;
using RnD.Common.Model;
using RnD.Common.Model.ActionBarButtons;
using IntegrationKSSS.Models;
using RnD.Model;
using RnD.Model.EF;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace IntegrationKSSS.Services
{
    /// <summary>
    /// Сервис выгрузки данных КССС спецификации.
    /// </summary>
    public static class KsssService
    {
        /// <summary>
        /// Параметр отправки изделия
        /// </summary>
        private const string _trueValue = "1";
        /// <summary>
        /// Ключ спецификации в справочнике
        /// </summary>
        private const string _spKey = "SP";
        /// <summary>
        /// Ключ дейсвия для обработки в КССС документе
        /// </summary>
        private const string _actionKey = "ACTION";
        /// <summary>
        /// ГУИД строки для поиска в КССС
        /// </summary>
        private const string _guidKey = "Guid";

        private const string _ksssPrefix = "KSSS";
        private const string _ksssDataInfoCard = "KSSS_Data";
        private const string _ksssInsertInfoField = "KSSS_Insert";
        private const string  _ksssServiceInfoField = "KSSS_KSSS";
        private const string _ksssStatusInfoField = "KSSS_Status";

        /// <summary>
        /// Set on each ExportKsss call and read by GetRelationId; the last caller's connection is
        /// the one in use.
        /// </summary>
        private static RnDConnection _dbConnection;

        internal static ActionBarButtonResult ExportKsss(ISpecification specification, RnDConnection dbConnection)
        {
            _dbConnection = dbConnection;
            var logger = LogManager.GetCurrentClassLogger();
            // Takes the first card whose short description contains "KSSS", skipping the
            // "KSSS_Data" card.
            var ksssInfoCard = specification.InfoCards.FirstOrDefault(c => c.ShortDescription.Contains(_ksssPrefix) && c.ShortDescription != _ksssDataInfoCard);
            // The null-conditional gives null here when no card is found, so the missing-card
            // branch below cannot mark a status.
            var ksssStatusInfoField = ksssInfoCard?.InfoFields.FirstOrDefault(c => c.ShortDescription == _ksssStatusInfoField);
            
            if (ksssInfoCard is null)
            {
                logger.Error(MessageList.KsssInfoCardMissing.Eng);
                if (ksssStatusInfoField != null)
                {
                    ksssStatusInfoField.InfoFieldValue = "Failed";
                }
                return new()
                {
                    Message = MessageList.KsssInfoCardMissing.Rus,
                    MessageType = MessageList.KsssInfoCardMissing.Type
                };
            }

            var ksssInsertInfoField = ksssInfoCard.InfoFields.FirstOrDefault(c => c.ShortDescription == _ksssInsertInfoField);
            var ksssServiceInfoField = ksssInfoCard.InfoFields.FirstOrDefault(c => c.ShortDescription == _ksssServiceInfoField);
            var isKsssServiceEmpty = string.IsNullOrEmpty(ksssServiceInfoField?.InfoFieldValue);
            var ksssInsert = ksssInsertInfoField?.InfoFieldValue == _trueValue;

            // Example: a code of "123" with Insert "1" gives CHANGE, while "123" with Insert "0"
            // gives UNLOAD.
            var ksssActionValue = GetKsssActionValue(isKsssServiceEmpty, ksssInsert);

            var ksssDictionary = new Dictionary<string, string>
            {
                { _spKey, $"{specification.ID}" },
                { _guidKey, $"{Guid.NewGuid()}" },
                { _actionKey, ksssActionValue }
            };

            // CREATE and CHANGE both send all KSSS fields. UNLOAD sends only the KSSS code field,
            // whose value is non-empty on this path.
            if (isKsssServiceEmpty)
            {
                FillKsss(ksssInfoCard, ref ksssDictionary);
            } 
            else if (!ksssInsert)
            {
                ksssDictionary.Add(ksssServiceInfoField.ShortDescription, ksssServiceInfoField.InfoFieldValue);
            }
            else 
            {
                FillKsss(ksssInfoCard, ref ksssDictionary);
            }

            // Writing after the dictionary is complete means a failed lookup leaves no file and no
            // "Success" status.
            var saveFilePath = GetSaveFilePath(specification.ID);
            Serialization(ksssDictionary, saveFilePath);

            logger.Info(MessageList.KsssSaved.Eng);
            if (ksssStatusInfoField != null)
            {
                ksssStatusInfoField.InfoFieldValue = "Success";
            }
            return new()
            {
                Message = MessageList.KsssSaved.Rus,
                MessageType = MessageList.KsssSaved.Type
            };
        }

        /// <summary>
        /// None of the fixed keys SP, Guid and ACTION contain "KSSS", so they do not clash here.
        /// Two fields with the same short description would make Dictionary.Add throw.
        /// </summary>
        private static void FillKsss(IInfoCard infoCardKsss, ref Dictionary<string, string> ksssDictionary)
        {
            var excludedInfoFields = new List<string>
            {
                _ksssInsertInfoField,
                _ksssStatusInfoField,
                "KSSS_Density"
            };

            // The "== true" comparison skips fields with a null short description.
            var infoFields = infoCardKsss.InfoFields.Where(c => c.ShortDescription?.Contains(_ksssPrefix) == true && !excludedInfoFields.Contains(c.ShortDescription));
            foreach (var infoField in infoFields)
            {
                // A null value is sent as an empty string, so no entry is ever null.
                var infoFieldValue = infoField.InfoFieldValue ?? string.Empty;

                // A field tied to a reference table is sent as the row's id instead of its text.
                // Example: text "Steel" matched to id 42 is written as "42".
                var id = GetRelationId(infoField);
                if (id.HasValue)
                {
                    ksssDictionary.Add(infoField.ShortDescription, $"{id}");
                }
                else
                {
                    ksssDictionary.Add(infoField.ShortDescription, infoFieldValue);
                }
            }
        }

        /// <summary>
        /// KSSS document logic:
        /// 1) If KSSS code is empty then go to CREATE mode (send all KSSS fields).
        /// 2) If KSSS code is not empty then check "Insert" field value:
        ///     - If "Insert" field = true then go to CHANGE mode (send all KSSS fields).
        ///     - Otherwise go to UNLOAD mode (send only the KSSS code).
        /// </summary>
        private static string GetKsssActionValue(bool isKsssServiceEmpty, bool ksssInsert)
        {
            if (isKsssServiceEmpty)
            {
                return "CREATE";
            }
            else if (!isKsssServiceEmpty && ksssInsert)
            {
                return "CHANGE";
            }
            else if (!isKsssServiceEmpty && !ksssInsert)
            {
                return "UNLOAD";
            }
            else
            {
                return "UNDEFINED";
            }
        }

        /// <summary>
        /// File with KSSS data location.
        /// </summary>
        private static string GetSaveFilePath(decimal? specificationId)
        {
            // Files are kept under the user's Personal folder, in a "JsonKSSSFiles" subfolder that
            // is created if it is missing.
            var directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/JsonKSSSFiles";
            if (!Directory.Exists(directoryPath)) Directory.CreateDirectory(directoryPath);

            // Example: specification 15 gives ".../JsonKSSSFiles/KSSS_15.json". A null id gives
            // "KSSS_.json".
            return $"{directoryPath}/KSSS_{specificationId}.json";
        }

        /// <summary>
        /// Process of creating and saving KSSS file.
        /// </summary>
        private static FileInfo Serialization(Dictionary<string, string> ksss, string saveFilePath)
        {
            var serializer = new JsonSerializer()
            {
                NullValueHandling = NullValueHandling.Ignore,
            };

            // StreamWriter replaces any existing file, so a new export of the same specification
            // overwrites the old one.
            using (var sw = new StreamWriter(saveFilePath))
            using (var jsonWriter = new JsonTextWriter(sw) { Formatting = Formatting.Indented })
            {
                serializer.Serialize(jsonWriter, ksss);
            }

            return new FileInfo(saveFilePath);
        }

        /// <summary>
        /// Get relation element id from standart directory RndVIpIeAu.
        /// </summary>
        private static int? GetRelationId(IInfoField infoField)
        {
            int? result = default;

            // The newest relation version for this field is used, so a later VERSION replaces an
            // earlier table mapping.
            var newestTypeRelation = _dbConnection.RndvIpIeAu.Where(c => c.IE == infoField.ID).OrderByDescending(c => c.VERSION).FirstOrDefault();
            // VALUE holds a table name in the RndSuite schema.
            var typeRelation = newestTypeRelation?.VALUE;            

            var value = infoField.InfoFieldValue;

            // Either one empty means no lookup, and the caller sends the raw text.
            if (!string.IsNullOrEmpty(typeRelation) && !string.IsNullOrEmpty(value))
            {
                // The table name cannot be passed as a parameter, so it is inserted into the SQL
                // text. Any "]" in it is doubled to keep it inside the bracketed identifier. The
                // name itself is passed as @Name.
                var sqlText = $"SELECT Id FROM [RndSuite].[{typeRelation.Replace("]", "]]")}] WHERE [Name] = @Name";
                var sqlParameters = new SqlParameter("@Name", value);

                // With no matching row the result stays null and the caller writes the raw text.
                result = _dbConnection.Database.SqlQuery<int?>(sqlText, sqlParameters).FirstOrDefault();
            }

            return result;
        }
    }
}
