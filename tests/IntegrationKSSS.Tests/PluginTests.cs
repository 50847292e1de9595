/*
 * Creates and executes each plug-in's button the way a host does: it finds the plug-in's single
 * [CustomFunction] class, constructs it with an API over an in-memory connection, passes it a
 * selection, then inspects the result, the specification's fields and the JSON written under
 * Documents. xUnit builds a new instance for each test, so each test gets its own temporary HOME,
 * Documents folder and connection. Each test seeds on that connection the tables and relation rows
 * it needs.
 */
using System.Reflection;
using IntegrationKCCC.Models;
using IntegrationKSSS.Commands;
using IntegrationKSSS.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RnD.API;
using RnD.Attributes;
using RnD.Common.Enums;
using RnD.Common.Model.ActionBarButtons;
using RnD.CustomFunctionTypes;
using RnD.Model;
using RnD.Model.EF;
using Xunit;

namespace IntegrationKSSS.Tests
{
    /// <summary>
    /// The plug-ins' buttons, created and executed as the host does, with $HOME in a temporary folder.
    /// </summary>
    public class PluginTests : IDisposable
    {
        private static readonly Assembly KcccAssembly = typeof(KCCC).Assembly;
        private static readonly Assembly KsssAssembly = typeof(Ksss).Assembly;

        /// <summary>
        /// HOME/Documents, under which the assertions expect the JsonKCCCFiles and JsonKSSSFiles
        /// folders.
        /// </summary>
        private readonly string _documents;
        private readonly RnDConnection _connection = new RnDConnection();
        private readonly API _api;

        /// <summary>
        /// HOME is set before any button runs because the asserted save paths sit under
        /// HOME/Documents. A fresh temporary HOME has no Documents folder, so it is created here.
        /// </summary>
        public PluginTests()
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("HOME", home);
            _documents = Directory.CreateDirectory(Path.Combine(home, "Documents")).FullName;
            _api = new API(_connection);
        }

        /// <summary>
        /// Closes the in-memory SQLite databases, dropping every table the test created.
        /// </summary>
        public void Dispose() => _connection.Dispose();

        [Fact]
        public void KcccButton_WritesTheCardOfTheFirstSpecification()
        {
            // Only 42 is known to the API. The selection below also holds 43, and the test expects
            // a file for 42 alone.
            _api.Specification.Specifications.Add(new Specification { ID = 42, Version = 1 });
            var button = CreateButton(KcccAssembly);

            var result = Execute(button, new Specification { ID = 42, Version = 1 }, new Specification { ID = 43, Version = 1 });

            // The description, visibility and message are compared as exact strings, so rewording
            // the button's Russian texts breaks this test.
            Assert.Equal(("Передать ПК в КССС", ActionBarButtonVisibility.Details),
                (button.GetActionBarButtonMetadata().Description, button.GetActionBarButtonMetadata().IsVisibleWhen.Single()));
            Assert.Equal(("Успешно отправлено", MessageType.Success), (result.Message, result.MessageType));
            var kccc = JsonConvert.DeserializeObject<KCCC>(File.ReadAllText(Path.Combine(_documents, "JsonKCCCFiles", "KCCC_42.json")));
            Assert.Equal((123, "Тестовое значение", 123), (kccc.Ksss, kccc.KSSS_ProductNameRus, kccc.KSSS_ProductBrand));
            Assert.False(File.Exists(Path.Combine(_documents, "JsonKCCCFiles", "KCCC_43.json")));
        }

        [Theory]
        [InlineData("", "", "CREATE", "KSSS_KSSS=;KSSS_ProductBrand=7;KSSS_ProductNameRus=;KSSS_Pack=Bottle")]
        [InlineData("5001", "1", "CHANGE", "KSSS_KSSS=5001;KSSS_ProductBrand=7;KSSS_ProductNameRus=;KSSS_Pack=Bottle")]
        [InlineData("5001", "0", "UNLOAD", "KSSS_KSSS=5001")]
        public void KsssButton_WritesTheActionAndItsFields(string ksss, string insert, string action, string fields)
        {
            // Brands lives in the attached RndSuite database, with Lorri as row 7. The expected
            // KSSS_ProductBrand=7 shows that the card's text value is sent as that Id.
            _connection.Database.ExecuteSqlCommand("CREATE TABLE RndSuite.Brands (Id INTEGER, Name TEXT)");
            _connection.Database.ExecuteSqlCommand("INSERT INTO RndSuite.Brands VALUES (6, 'Other'), (7, 'Lorri')");
            // Only Brands exists as a table, so getting 7 depends on the VERSION 2 relation row
            // for field 15 being used rather than OldBrands.
            _connection.RndvIpIeAu.Add(new RndvIpIeAu { IE = 15, VERSION = 2, VALUE = "Brands" });
            _connection.RndvIpIeAu.Add(new RndvIpIeAu { IE = 15, VERSION = 1, VALUE = "OldBrands" });
            // Since Bottle is still expected for field 18, a value with no matching directory row
            // is sent unchanged.
            _connection.RndvIpIeAu.Add(new RndvIpIeAu { IE = 18, VERSION = 1, VALUE = "Brands" }); // no row holds its value
            var status = new InfoField { ID = 13, ShortDescription = "KSSS_Status" };
            // The KSSS_Data card comes first, so the button must pick its card by the
            // ShortDescription KSSS. The expected fields follow card order, send the valueless
            // KSSS_ProductNameRus as empty, and leave out KSSS_Insert, KSSS_Status, KSSS_Density
            // and Comment.
            AddSpecification(new InfoCard { ShortDescription = "KSSS_Data" }, new InfoCard
            {
                ShortDescription = "KSSS",
                InfoFields = new List<IInfoField>
                {
                    new InfoField { ID = 11, ShortDescription = "KSSS_KSSS", InfoFieldValue = ksss },
                    new InfoField { ID = 12, ShortDescription = "KSSS_Insert", InfoFieldValue = insert },
                    status,
                    new InfoField { ID = 14, ShortDescription = "KSSS_Density", InfoFieldValue = "0.85" },
                    new InfoField { ID = 15, ShortDescription = "KSSS_ProductBrand", InfoFieldValue = "Lorri" },
                    new InfoField { ID = 16, ShortDescription = "KSSS_ProductNameRus" },
                    new InfoField { ID = 17, ShortDescription = "Comment", InfoFieldValue = "not sent" },
                    new InfoField { ID = 18, ShortDescription = "KSSS_Pack", InfoFieldValue = "Bottle" }
                }
            });

            var result = Execute(CreateButton(KsssAssembly), new Specification { ID = 42, Version = 1 });

            Assert.Equal(("Файл успешно сохранен", MessageType.Done), (result.Message, result.MessageType));
            Assert.Equal("Success", status.InfoFieldValue);
            var sent = JsonConvert.DeserializeObject<Dictionary<string, string>>(
                File.ReadAllText(Path.Combine(_documents, "JsonKSSSFiles", "KSSS_42.json")));
            // SP, Guid and ACTION must be the first three keys. The rest is then compared as one
            // Key=Value string, so both order and content of the sent fields matter.
            Assert.Equal(new[] { "SP", "Guid", "ACTION" }, sent.Keys.Take(3));
            Assert.True(Guid.TryParse(sent["Guid"], out _));
            Assert.Equal(("42", action), (sent["SP"], sent["ACTION"]));
            Assert.Equal(fields, string.Join(";", sent.Skip(3).Select(field => $"{field.Key}={field.Value}")));
        }

        [Fact]
        public void KsssButton_WithoutStatusField_StillWritesTheFileAndAnswersSuccess()
        {
            // No status field exists here, yet the button must still write the file and answer
            // Done.
            AddSpecification(new InfoCard
            {
                ShortDescription = "KSSS",
                InfoFields = new List<IInfoField> { new InfoField { ID = 11, ShortDescription = "KSSS_KSSS", InfoFieldValue = "5001" } }
            });

            var result = Execute(CreateButton(KsssAssembly), new Specification { ID = 42, Version = 1 });

            Assert.Equal(("Файл успешно сохранен", MessageType.Done), (result.Message, result.MessageType));
            Assert.True(File.Exists(Path.Combine(_documents, "JsonKSSSFiles", "KSSS_42.json")));
        }

        [Fact]
        public void KsssButton_WithoutKsssCard_AnswersError()
        {
            // Only a card with another ShortDescription is present, and the error must come before
            // any output folder is made.
            AddSpecification(new InfoCard { ShortDescription = "KSSS_Data" });

            var result = Execute(CreateButton(KsssAssembly), new Specification { ID = 42, Version = 1 });

            Assert.Equal(("Отсутствует KSSS инфокарта", MessageType.Error), (result.Message, result.MessageType));
            Assert.False(Directory.Exists(Path.Combine(_documents, "JsonKSSSFiles")));
        }

        [Theory]
        [InlineData("IntegrationKCCC")]
        [InlineData("IntegrationKSSS")]
        public void Button_WithoutSpecification_AnswersErrorAndWritesNothing(string plugin)
        {
            // With an empty selection, both plug-ins must give the same error and leave Documents
            // empty.
            var result = Execute(CreateButton(plugin == "IntegrationKCCC" ? KcccAssembly : KsssAssembly));

            Assert.Equal(("Объект не является спецификацией", MessageType.Error), (result.Message, result.MessageType));
            Assert.Empty(Directory.GetFileSystemEntries(_documents));
        }

        [Fact]
        public void KsssCommands_SerializeToTheSaveFilePath()
        {
            var path = KsssCommands.GetSaveFilePath(42);
            Assert.Equal(Path.Combine(_documents, "JsonKSSSFiles", "KSSS_42.json"), Path.GetFullPath(path));

            // KSSS_Comments is left null and must be missing from the JSON rather than written as
            // null.
            KsssCommands.Serialization(new Ksss { SP = 42, KSSS_KSSS = 5001, KSSS_ProductNameRus = "Масло" }, path);
            var json = JObject.Parse(File.ReadAllText(path));
            Assert.Equal((42, 5001, "Масло"), ((int)json["SP"], (int)json["KSSS_KSSS"], (string)json["KSSS_ProductNameRus"]));
            Assert.Null(json["KSSS_Comments"]);

            // The dictionary overload overwrites the same path and returns the file, which must
            // hold exactly the two pairs in insertion order.
            var file = KsssCommands.Serialization(new Dictionary<string, string> { ["SP"] = "42", ["ACTION"] = "UNLOAD" }, path);
            Assert.Equal("{\"SP\":\"42\",\"ACTION\":\"UNLOAD\"}", JObject.Parse(File.ReadAllText(file.FullName)).ToString(Formatting.None));
        }

        private ICustomActionBarButton CreateButton(Assembly plugin)
        {
            // Single fails the test if a plug-in has no [CustomFunction] class or more than one.
            // The instance gets _api as its only constructor argument.
            var type = plugin.GetTypes().Single(t => t.GetCustomAttribute<CustomFunctionAttribute>() != null);
            return (ICustomActionBarButton)Activator.CreateInstance(type, _api);
        }

        private static ActionBarButtonResult Execute(ICustomActionBarButton button, params ICustomizationObject[] selection)
            => button.Execute(selection.ToList());

        /// <summary>
        /// Always ID 42, Version 1, matching the specification objects the tests put in the
        /// selection.
        /// </summary>
        private void AddSpecification(params IInfoCard[] infoCards)
            => _api.Specification.Specifications.Add(new Specification { ID = 42, Version = 1, InfoCards = infoCards });
    }
}
