using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace WMS6.Common
{
    /// <summary>
    /// Encrypts and decrypts strings (AES) with a key derived from the key text it is given.
    /// </summary>
    public class EnDeCrypt
    {
        private const string defaultKey = "WMS6";
        private readonly byte[] key;
        private readonly byte[] iv;

        public EnDeCrypt() : this(defaultKey) { }

        public EnDeCrypt(string keyText)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(keyText ?? string.Empty);
            key = SHA256.HashData(keyBytes);
            iv = MD5.HashData(keyBytes);
        }

        /// <summary>
        /// Returns the Base64 text of the encrypted string.
        /// </summary>
        public string EnCrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText ?? string.Empty), iv));
            }
        }

        /// <summary>
        /// Decrypts Base64 text that EnCrypt made with the same key; throws on any other text.
        /// </summary>
        public string DeCrypt(string cipherText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText ?? string.Empty), iv));
            }
        }

        /// <summary>
        /// The MAC address of this machine's network interface that holds the given IP address,
        /// else of its first working interface that is not a loopback.
        /// </summary>
        public static string GetMacAddress(string serverIP)
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0)
                .ToArray();
            IPAddress ip;
            NetworkInterface nic = null;
            if (IPAddress.TryParse(serverIP, out ip))
            {
                nic = nics.FirstOrDefault(n => n.GetIPProperties().UnicastAddresses.Any(a => a.Address.Equals(ip)));
            }
            nic = nic ?? nics.FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up) ?? nics.FirstOrDefault();
            return nic == null ? string.Empty : string.Join("-", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
        }
    }
}
