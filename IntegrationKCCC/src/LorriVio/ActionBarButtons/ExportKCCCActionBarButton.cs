/*
 * Takes the first specification from the selected customization objects and reloads it by ID and
 * version through the API. It then fills a KCCC record with fixed literal values and writes that
 * record as indented JSON. The file is named after the specification's ID and sits in a
 * JsonKCCCFiles folder under the user's Personal folder. GetActionBarButtonMetadata supplies the
 * button's label, icon and position, and lists only the Details view as where it is visible.
 */
using IntegrationKCCC.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RnD.API;
using RnD.Attributes;
using RnD.Common.Enums;
using RnD.Common.Model.ActionBarButtons;
using RnD.CustomFunctionTypes;
using RnD.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IntegrationKCCC.LorriVio.ActionBarButtons
{
    [CustomFunction("IntegrationKCCCCutomActionBar")]
    class ExportKCCCActionBarButton : AdvancedCustomFunction, ICustomActionBarButton
    {
        public ExportKCCCActionBarButton(IAPI aAPI) : base(aAPI)
        {
        }

        public ActionBarButtonResult Execute(List<ICustomizationObject> aCustomisationObject)
        {
            // Picks the first object implementing ISpecification and ignores the rest; an empty
            // list, or one holding no specification, yields null and the error result below.
            var spec = aCustomisationObject.FirstOrDefault(c => c is ISpecification) as ISpecification;
            if (spec == null)
            {
                return new ActionBarButtonResult { Message = "Объект не является спецификацией", MessageType = MessageType.Error };
            }

            // The reloaded specification's ID, not the passed-in object's, is what names the
            // output file.
            var reloadedSpec = API.Specification.GetSpecification(spec.ID, spec.Version);


            // Every field is set from constants and nothing is copied from the specification, so
            // each export writes the same content and only the file name differs.
            var kccc = new KCCC
            {
                KSSS_CargoCode = "Тестовое значение",
                KSSS_Comments = "Тестовое значение",
                KSSS_Denominator = "Тестовое значение",
                KSSS_DutyRate = "Тестовое значение",
                KSSS_GlobalCode = "Тестовое значение",
                KSSS_KKP = "Тестовое значение",
                KSSS_NormDoc = "Тестовое значение",
                KSSS_Numerator = "Тестовое значение",
                KSSS_OKPD2 = "Тестовое значение",
                KSSS_Pack = 123,
                KSSS_ProductBrand = 123,
                KSSS_ProductLine = 123,
                KSSS_ProductNameEng = "Тестовое значение",
                KSSS_ProductNameRus = "Тестовое значение",
                KSSS_Segment = 123,
                KSSS_ShortNameEn = "Тестовое значение",
                KSSS_ShortNameRu = "Тестовое значение",
                KSSS_SpecNameEng = "Тестовое значение",
                KSSS_SpecNameRus = "Тестовое значение",
                KSSS_TNVED = "Тестовое значение",
                KSSS_Volume = 123,
                Ksss = 123,
            };

            var folderDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/JsonKCCCFiles";

            // CreateDirectory would also create any missing parent folders; the check skips the
            // call when the folder already exists.
            if (!Directory.Exists(folderDir))
                Directory.CreateDirectory(folderDir);

            // For example, specification ID 42 gives .../JsonKCCCFiles/KCCC_42.json; exporting the
            // same ID again overwrites that file, because StreamWriter(path) truncates it.
            var path = string.Format("{0}/KCCC_{1}.json", folderDir, reloadedSpec.ID);


            JsonSerializer serializer = new JsonSerializer();

            
            // Null string properties are left out of the JSON instead of being written as null,
            // while int properties are always written, even when 0.
            serializer.NullValueHandling = NullValueHandling.Ignore;


            // Both writers are disposed at the end of the block, which flushes the JSON to disk
            // before the success result is returned.
            using (StreamWriter sw = new StreamWriter(path))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                writer.Formatting = Formatting.Indented;
                serializer.Serialize(writer, kccc);
            }

            return new ActionBarButtonResult { Message = "Успешно отправлено", MessageType = MessageType.Success };
        }

        public ActionBarButtonMetadata GetActionBarButtonMetadata()
        {
            return new ActionBarButtonMetadata
            {
                Description = "Передать ПК в КССС",
                Position = 1,
                IconClass = "icon-cmdJson24",
                DropdownIdentifier = "",
                IsVisibleWhen = new List<ActionBarButtonVisibility> { ActionBarButtonVisibility.Details },
            };
        }
    }
}
