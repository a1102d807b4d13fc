using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Minotec.BenchmarkUtility
{
    /// <summary>
    /// Identities of the installation and the run. The key and the install id are kept in a
    /// folder of the application's own under the user's local application data, so they outlive
    /// the process; set ApplicationId before reading them.
    /// </summary>
    public static class Identifier
    {
        private const string c_KeyFile = "key";
        private const string c_InstallIdFile = "install_id";

        public static string ApplicationId { get; set; } = "BenchmarkUtility";

        public static string ActivationID { get; set; } = "";

        /// <summary>
        /// The stored licence key; "" when there is none.
        /// </summary>
        public static string Key
        {
            get { return Read(c_KeyFile) ?? ""; }
            set { Write(c_KeyFile, value ?? ""); }
        }

        /// <summary>
        /// Base64 of the SHA-512 of the key; "" when there is no key.
        /// </summary>
        public static string KeyHash
        {
            get
            {
                string key = Key;
                if (key == "")
                {
                    return "";
                }
                using (SHA512 sha = SHA512.Create())
                {
                    return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(key)));
                }
            }
        }

        /// <summary>
        /// Made once for this installation and kept from then on.
        /// </summary>
        public static string InstallId
        {
            get
            {
                string id = Read(c_InstallIdFile);
                if (string.IsNullOrEmpty(id))
                {
                    id = RandomId;
                    Write(c_InstallIdFile, id);
                }
                return id;
            }
        }

        /// <summary>
        /// A new id on every read.
        /// </summary>
        public static string RandomId
        {
            get { return Guid.NewGuid().ToString(); }
        }

        private static string StorePath(string name)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Minotec", ApplicationId);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        private static string Read(string name)
        {
            string path = StorePath(name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        private static void Write(string name, string value)
        {
            File.WriteAllText(StorePath(name), value);
        }
    }
}
