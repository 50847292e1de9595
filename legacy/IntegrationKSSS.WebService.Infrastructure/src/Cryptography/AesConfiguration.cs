using Microsoft.Extensions.Configuration;

namespace IntegrationKSSS.WebService.Infrastructure.Cryptography;

public static class AesConfiguration
{
    /// <summary>
    /// Read once from appsettings.json in the base directory, under "Aes:Key".
    /// </summary>
    public static readonly string Key = new ConfigurationBuilder()
        .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
        .Build()["Aes:Key"];

    public static byte[] IV;
}
