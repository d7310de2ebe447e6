/*
 * Encrypts and decrypts whole files in place with AES, marking encrypted files with a trailer of
 * 16 bytes, the MD5 hash of a fixed string. Encrypt and Decrypt ask IsEncrypted whether the file
 * ends in that trailer, transform the whole content in memory, then write a .tmp file beside the
 * original and swap it in with File.Replace. No errors are caught, so they reach the caller as
 * exceptions.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BeldaNex.Utilities.Encryption {
    public static class Files {

        #region helper functions


        /// <summary>
        /// Serves as the IV in both directions; changing it leaves files encrypted earlier
        /// undecryptable.
        /// </summary>
        private static byte[] enc_IV =
        {
            0x0c,0x38,0x7a,0x34,0x58,0x61,0xdc,0x6f,0xde,0x3f,0x2d,0x7c,0x90,0x57,0x7b,0x7b
        };

        /// <summary>
        /// Only its MD5 hash reaches the files, as the trailer IsEncrypted looks for.
        /// </summary>
        private const string encSignature = "beldanex-encrypted";
        #endregion

        #region encryption methods

        /// <summary>
        /// Encrypts given file with the incoming encryption key
        /// and appends data signature at the end of the file
        /// </summary>
        public static bool Encrypt(string filepath, string key)
        {
            bool success = true;
            // A file already marked is left as it is and still reports true, so repeated calls
            // never encrypt twice.
            if (!IsEncrypted(filepath))
            {
                byte[] content = File.ReadAllBytes(filepath);
                byte[] encrypted = EncBytes(content, key);
                success = EncryptWithSignature(encrypted, filepath);
            }
            return success;
        }

        /// <summary>
        /// Dencrypts given file with the incoming decryption key.
        /// Verifies that the signature exists before decrypting
        /// </summary>
        public static bool Decrypt(string filepath, string key)
        {
            bool success = true;
            // An unmarked file is left as it is and reports true.
            if (IsEncrypted(filepath))
            {
                byte[] content = File.ReadAllBytes(filepath);
                byte[] decrypted = DecBytes(content, key);
                success = RecoverFile(decrypted, filepath);
            }
            return success;
        }
        #endregion

        #region other file methods

        /// <summary>
        /// Checks if signature exists in the file
        /// </summary>
        public static bool IsEncrypted(string filepath)
        {
            bool hasSignature = false;
            byte[] sig = Create16BitArray(encSignature);
            byte[] content = File.ReadAllBytes(filepath);
            // Files shorter than the trailer, empty ones included, count as plain; any file ending
            // in those 16 bytes counts as encrypted, whatever wrote it.
            if (content.Length < sig.Length)
                return false;
            byte[] checkSig = ParseSignatureBytes(content, sig.Length);
            hasSignature = CompareBytes(sig, checkSig);
            return hasSignature;
        }

        private static bool RecoverFile(byte[] content, string filepath)
        {
            FileStream fs = null;
            bool success = false;
            try
            {
                // FileMode.Create overwrites any .tmp file left behind by an earlier call.
                fs = new FileStream(filepath + ".tmp", FileMode.Create);
                fs.Write(content, 0, content.Length);
                fs.Flush();
                // success only reports that the original path exists after the write.
                success = File.Exists(filepath);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            fs = null;
            // Only a complete write replaces the file, so a failed one leaves it as it was.
            File.Replace(filepath + ".tmp", filepath, null);
            return success;
        }

        private static bool EncryptWithSignature(byte[] content, string filepath)
        {
            FileStream fs = null;
            BinaryWriter bw = null;
            bool success = false;
            try
            {
                byte[] sig = Create16BitArray(encSignature);
                fs = new FileStream(filepath + ".tmp", FileMode.Create);
                bw = new BinaryWriter(fs);
                // Write(byte[]) emits raw bytes without a length prefix, so the file is ciphertext
                // followed directly by the trailer.
                bw.Write(content);
                bw.Write(sig);
                bw.Flush();
                success = File.Exists(filepath);
            }
            finally
            {
                // Closing the BinaryWriter also closes its FileStream, releasing the .tmp file
                // before File.Replace.
                if (bw != null)
                    bw.Close();
            }
            // Only a complete write replaces the file, so a failed one leaves it as it was.
            File.Replace(filepath + ".tmp", filepath, null);
            return success;
        }

        private static byte[] ParseSignatureBytes(byte[] content, int length)
        {
            byte[] sig = new byte[length];
            // For 40 bytes of content and length 16, i runs from 24 to 39 into sig[0] to sig[15];
            // callers ensure content holds at least length bytes.
            int s = content.Length - length;
            for (int i = s, j = 0; !(i > content.Length - 1); i++, j++)
            {
                sig[j] = content[i];
            }
            return sig;
        }

        private static byte[] StripSignature(byte[] encrypted, int sigLength)
        {
            // A 48-byte file with sigLength 16 keeps its first 32 bytes.
            byte[] stripped = new byte[encrypted.Length - sigLength];
            for (int i = 0; i < stripped.Length; i++)
            {
                stripped[i] = encrypted[i];
            }
            return stripped;
        }

        private static bool CompareBytes(byte[] b1, byte[] b2)
        {
            if (b1.Length != b2.Length)
                return false;
            if (object.ReferenceEquals(b1, b2))
                return true;

            bool ret = true;
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i])
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }

        #endregion

        #region encryption internals
        private static byte[] Create16BitArray(string plainText)
        {
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
            return EncodeMD5(plainBytes);
        }

        private static string Create32BitString(string plainText)
        {
            byte[] plainBytes = Create16BitArray(plainText);
            string result;
            // BitConverter writes uppercase hex pairs joined by dashes, so {0x0A, 0xFF} gives
            // "0A-FF" and then "0AFF"; 16 hash bytes become 32 characters.
            result = BitConverter.ToString(plainBytes);
            return result.Replace("-", "");
        }

        private static byte[] EncodeMD5(byte[] plainBytes)
        {
            byte[] output = plainBytes;
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                output = md5.ComputeHash(plainBytes);
            }
            return output;
        }

        /// <summary>
        /// Encrypts given byte array with a following encryption key
        /// </summary>
        private static byte[] EncBytes(byte[] toEncrypt, string key)
        {
            // Those 32 characters become 32 UTF-8 bytes, an AES-256 key; the cipher otherwise
            // keeps its defaults of CBC mode and PKCS7 padding.
            byte[] key256 = Encoding.UTF8.GetBytes(Create32BitString(key));
            RijndaelManaged AES = new RijndaelManaged();

            // PKCS7 pads to the next multiple of 16 and always adds at least one byte, so an empty
            // file encrypts to 16 bytes.
            return Transform(toEncrypt, AES.CreateEncryptor(key256, enc_IV));
        }


        /// <summary>
        /// Decrypts given byte array with a following encryption key
        /// </summary>
        private static byte[] DecBytes(byte[] toDecrypt, string key)
        {
            byte[] key256 = Encoding.UTF8.GetBytes(Create32BitString(key));
            // 16 matches the MD5 trailer length; decryption needs the same password as encryption.
            byte[] encBytes = StripSignature(toDecrypt, 16);
            RijndaelManaged AES = new RijndaelManaged();
            return Transform(encBytes, AES.CreateDecryptor(key256, enc_IV));
        }

        /// <summary>
        /// Uses given cryptotransform to encrypt the input bytes
        /// </summary>
        private static byte[] Transform(byte[] input, ICryptoTransform transform)
        {
            byte[] output = input;
            using (MemoryStream memStream = new MemoryStream())
            {
                using (CryptoStream cryptStream = new CryptoStream(memStream, transform, CryptoStreamMode.Write))
                {
                    cryptStream.Write(input, 0, input.Length);
                }
                // Read only after the CryptoStream is disposed, since disposal writes the final
                // padded block; ToArray still works on the closed MemoryStream.
                output = memStream.ToArray();
            }
            return output;
        }
        #endregion



    }
}
