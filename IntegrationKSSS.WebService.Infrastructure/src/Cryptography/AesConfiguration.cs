using Microsoft.Extensions.Configuration;
using System.Text;

namespace IntegrationKSSS.WebService.Infrastructure.Cryptography
{
    public static class AesConfiguration
    {
        /// <summary>
        /// Ключ AES. 16,24,32 байта длиной. Задаётся в appsettings.json (Aes:Key).
        /// </summary>
        public static readonly string Key = new ConfigurationBuilder()
            .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
            .Build()["Aes:Key"];
        /// <summary>
        /// Вектор инициализации для AES. Фиксированный для того чтоб расшифровывать в клиенте
        /// </summary>
        public static byte[] IV = Encoding.ASCII.GetBytes("Encryp16Encryp16");

    }
}
