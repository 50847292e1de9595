using System.Security.Cryptography;
using System.Text;

namespace IntegrationKSSS.WebService.Infrastructure.Cryptography;

public static class AesExtension
{
    public static string DecryptString(this string cipherText, string key, byte[] IV)
    {
        // Instantiate a new Aes object to perform string symmetric decryption
        using Aes aes = Aes.Create();

        aes.Mode = CipherMode.CBC;

        // Set key and IV
        byte[] aesKey = new byte[32];
        Array.Copy(Encoding.ASCII.GetBytes(key), 0, aesKey, 0, 32);
        aes.Key = aesKey;
        aes.IV = IV;

        // Instantiate a new MemoryStream object to contain the decrypted bytes
        MemoryStream memoryStream = new MemoryStream();

        // Instantiate a new decryptor from our Aes object
        using ICryptoTransform aesDecryptor = aes.CreateDecryptor();

        // Instantiate a new CryptoStream object to process the data and write it to the 
        // memory stream
        CryptoStream cryptoStream = new CryptoStream(memoryStream, aesDecryptor, CryptoStreamMode.Write);

        // Will contain decrypted plaintext
        string plainText = String.Empty;

        try
        {
            // Convert the ciphertext string into a byte array
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            // Decrypt the input ciphertext string
            cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);

            // Complete the decryption process
            cryptoStream.FlushFinalBlock();

            // Convert the decrypted data from a MemoryStream to a byte array
            byte[] plainBytes = memoryStream.ToArray();

            // Convert the decrypted byte array to an ASCII string
            plainText = Encoding.ASCII.GetString(plainBytes, 0, plainBytes.Length);
        }
        finally
        {
            // Close both of the MemoryStream and the CryptoStream
            memoryStream.Dispose();
            cryptoStream.Dispose();
        }

        // Return the decrypted data as a string
        return plainText;
    }
}
