namespace IntegrationKSSS.WebService.Infrastructure.Cryptography;

public static class AesConfiguration
{
    public const string Key = "REPLACE_WITH_32_CHAR_SECRET_KEY!";

    public static byte[] IV;
}
