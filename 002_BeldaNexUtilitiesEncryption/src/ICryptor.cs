/*
 * Declares password-based file encryption and decryption, each reporting success as a bool.
 */
namespace BeldaNex.Utilities.Encryption {
    public interface ICryptor {
       bool Encrypt(string input, string password);
       bool Decrypt(string input, string password);
    }
}
