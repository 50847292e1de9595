// The host's part and no more: load the two plug-ins, create each [CustomFunction] class with the
// stand-in API and connection, print its metadata, execute it on a specification that the host
// hands in, and print the result and the file written.
using System.Reflection;
using RnD.API;
using RnD.Attributes;
using RnD.CustomFunctionTypes;
using RnD.Model;
using RnD.Model.EF;

using var connection = new RnDConnection();
connection.Database.ExecuteSqlCommand("CREATE TABLE RndSuite.Brands (Id INTEGER, Name TEXT)");
connection.Database.ExecuteSqlCommand("INSERT INTO RndSuite.Brands VALUES (7, 'Lorri')");
connection.RndvIpIeAu.Add(new RndvIpIeAu { IE = 15, VERSION = 1, VALUE = "Brands" });

var api = new API(connection);
var specification = new Specification
{
    ID = 42,
    Version = 1,
    InfoCards = new List<IInfoCard>
    {
        new InfoCard
        {
            ShortDescription = "KSSS",
            InfoFields = new List<IInfoField>
            {
                new InfoField { ID = 11, ShortDescription = "KSSS_KSSS", InfoFieldValue = "" },
                new InfoField { ID = 12, ShortDescription = "KSSS_Insert", InfoFieldValue = "" },
                new InfoField { ID = 13, ShortDescription = "KSSS_Status", InfoFieldValue = "" },
                new InfoField { ID = 14, ShortDescription = "KSSS_ProductNameRus", InfoFieldValue = "Масло моторное" },
                new InfoField { ID = 15, ShortDescription = "KSSS_ProductBrand", InfoFieldValue = "Lorri" }
            }
        }
    }
};
api.Specification.Specifications.Add(specification);

// On Linux the Documents folder may be missing; a host on Windows always has one.
var documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
foreach (var name in new[] { "IntegrationKCCC.dll", "IntegrationKSSS.dll" })
{
    var assembly = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, name));
    foreach (var type in assembly.GetTypes().Where(t => t.GetCustomAttribute<CustomFunctionAttribute>() != null))
    {
        var button = (ICustomActionBarButton)Activator.CreateInstance(type, api);
        var metadata = button.GetActionBarButtonMetadata();
        Console.WriteLine($"{type.GetCustomAttribute<CustomFunctionAttribute>().Name}: \"{metadata.Description}\", "
            + $"position {metadata.Position}, icon {metadata.IconClass}, visible when {string.Join(", ", metadata.IsVisibleWhen)}");

        var result = button.Execute(new List<ICustomizationObject> { specification });
        Console.WriteLine($"  {result.MessageType}: {result.Message}");

        var file = Directory.GetDirectories(documents, "Json*Files")
            .SelectMany(directory => Directory.GetFiles(directory, $"*_{specification.ID}.json"))
            .OrderBy(File.GetLastWriteTimeUtc)
            .Last();
        Console.WriteLine($"  {file}:{Environment.NewLine}{File.ReadAllText(file)}");
    }
}
