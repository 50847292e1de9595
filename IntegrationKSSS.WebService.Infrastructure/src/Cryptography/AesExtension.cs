using System.Security.Cryptography;
using System.Text;

namespace IntegrationKSSS.WebService.Infrastructure.Cryptography
{
    //Расширение способа расшифровки ASE алгоритмом
    public static class AesExtension
    {
        //Расширение метода расшифровки ASE алгоритмом
        public static string DecryptString(this string cipherText, string key, byte[] IV)
        {
            //iv - инициализирующий вектор размерностью 16. Должен быть у шифрования, расшифровки, key

            // Подготовка Cipher Текст  к расшифровке
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            // Создание дескриптора для AES алгоритма, установка полученного ключа(key) и временного вектора (iv)
            using Aes aesAlg = Aes.Create();
            aesAlg.Key = Encoding.UTF8.GetBytes(key);
            aesAlg.IV = IV;

            // Создание дескриптора расшифровывания
            using ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

            // Создание потока для расшифровки последовательного потока
            using MemoryStream msDecrypt = new MemoryStream(cipherBytes);
            using CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
            using StreamReader srDecrypt = new StreamReader(csDecrypt);

            // Чтение всех данных
            return srDecrypt.ReadToEnd();
        }      
    }
}
