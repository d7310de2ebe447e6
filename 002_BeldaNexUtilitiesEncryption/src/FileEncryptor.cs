/*
 * Implements ICryptor by handing each call unchanged to the static Files methods, adding
 * IsEncrypted, which the interface does not declare.
 */
namespace BeldaNex.Utilities.Encryption {
    public class FileEncryptor : ICryptor {
        public bool Encrypt(string filepath, string password) {
            return Files.Encrypt(filepath, password);
        }

        public bool Decrypt(string filepath, string password) {
            return Files.Decrypt(filepath, password);
        }

        public bool IsEncrypted(string filepath) {
            return Files.IsEncrypted(filepath);
        }
    }
}
