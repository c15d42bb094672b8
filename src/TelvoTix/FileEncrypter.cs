namespace TelvoTix
{
    /// <summary>
    /// Encrypted project files. No decryption key is configured, so text that holds an
    /// encrypted element is refused and the caller falls back to a plain read.
    /// </summary>
    static class FileEncrypter
    {
        public static string Decrypt(string text, string elementName)
        {
            if (!text.Contains("<" + elementName))
                return null;

            throw new System.NotSupportedException("No decryption key is configured.");
        }
    }
}
