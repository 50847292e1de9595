using System.Text;

namespace IntegrationKSSS.WebService.Infrastructure.Cryptography
{
    public static class AesConfiguration
    {
        /// <summary>
        /// Ключ AES. 16,24,32 байта длиной.
        /// </summary>
        public const string Key = "REPLACE_WITH_32_CHAR_SECRET_KEY!";
        /// <summary>
        /// Вектор инициализации для AES. Фиксированный для того чтоб расшифровывать в клиенте
        /// </summary>
        public static byte[] IV = Encoding.ASCII.GetBytes("Encryp16Encryp16");

    }
}
