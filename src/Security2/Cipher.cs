using App.Diagnostics2;

namespace Security2
{
    /// <summary>
    /// The component data files' field cipher: each byte XOR TraceLogger.KeyMaterial, the key
    /// repeating.
    /// </summary>
    public static class Cipher
    {
        public static byte[] Decrypt(byte[] data)
        {
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = (byte)(data[i] ^ TraceLogger.KeyMaterial[i % TraceLogger.KeyMaterial.Length]);
            }
            return result;
        }

        public static byte[] DecryptName(byte[] data)
        {
            return Decrypt(data);
        }

        /// <summary>
        /// A restricted field (another unit's record) gives null, so its row is left out.
        /// </summary>
        public static byte[] DecryptBlock(byte[] data, bool restricted)
        {
            if (restricted)
            {
                return null;
            }
            return Decrypt(data);
        }
    }
}
