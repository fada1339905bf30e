/*
 * Converts strings to DES ciphertext and back, and to MD5 hashes, with text always carried as
 * UTF-8 bytes and binary results always returned as Base64. DESEncrypt and DESDecrypt let an empty
 * string pass through unchanged and send everything else through CheckDESParameters. Each call
 * then builds its own provider and transform, so calls share no cryptographic state. Both MD5Hash
 * overloads validate their inputs first and return the Base64 form of the 16-byte digest. Bad
 * input is reported through nested exception types whose messages come from the project's resource
 * strings.
 */
using System;
using System.Text;
using System.Security.Cryptography;


using CredentialSetManager;
using CredentialSetManager.CryptoModule;

namespace CredentialSetManager.CryptoModule
{
    /// <summary>
    /// This is a class for encrypting data using DES algorithm.
    /// </summary>
    class CryptoServices
    {
        #region Custom Exception Classes common for DES
        /// <summary>
        /// Message is overridden to return a resource string, so these exceptions never take a
        /// constructor message and their text is looked up each time Message is read.
        /// </summary>
        public class DESKeyInvalidLengthException : System.Exception
        {
            public override string Message
            {
                get { return Properties.Resources.DesKeyMismatch; }
            }
        }

        /// <summary>
        /// Thrown by CheckDESParameters when the vector is null or is not exactly 8 characters
        /// long.
        /// </summary>
        public class DESInitVectorLengthMismatchException : System.Exception
        {
            public override string Message
            {
                get { return Properties.Resources.DesInitializationVectorMismatch; }
            }
        }

        /// <summary>
        /// Thrown for null or empty text, but an empty string only reaches this check through a
        /// direct call, because both DES methods return empty input before validating.
        /// </summary>
        public class DESInvalidInputTextException : System.Exception
        {
            public override string Message
            {
                get { return Properties.Resources.TextIsNullOrEmpty; }
            }
        }
        #endregion

        #region Custom Exception Classes for MD5 

        public class MD5InvalidStringToHashException : System.Exception
        {
            public override string Message
            {
                get { return Properties.Resources.HashIsNullOrEmpty; }
            }
        }

        /// <summary>
        /// Thrown only by the two-argument MD5Hash, when the second string is null or empty.
        /// </summary>
        public class MD5InvalidDigestException : System.Exception
        {
            public override string Message
            {
                get { return Properties.Resources.DigestIsNullOrEmpty; }
            }
        }

        #endregion

        /// <summary>
        /// Utility functions to convert string to byte[].
        /// </summary>
        /// <param name="ToSplit">To split.</param>
        /// <returns></returns>
        private static byte[] Split(string ToSplit)
        {
            // UTF-8 turns each ASCII character into one byte, so an 8-character ASCII key or
            // vector gives the 8 bytes DES needs, while a non-ASCII character takes two to four
            // bytes.
            System.Text.UTF8Encoding encode = new UTF8Encoding();
            return encode.GetBytes(ToSplit);
        }

        /// <summary>
        /// Utility functions to convert byte[] to string.
        /// </summary>
        /// <param name="Bytes">The bytes.</param>
        /// <returns></returns>
        private static string Join(byte[] Bytes)
        {
            // A default UTF8Encoding replaces invalid byte sequences with U+FFFD instead of
            // throwing.
            System.Text.UTF8Encoding encode = new UTF8Encoding();
            return encode.GetString(Bytes);
        }

        #region DES Handling functions

        /// <summary>
        /// Checks function parameter validity.
        /// </summary>
        /// <param name="InputText">Input text.</param>
        /// <param name="Key">DES key.</param>
        /// <param name="InitVector">Initialization vector.</param>
        private static void CheckDESParameters(string InputText, string Key, string InitVector)
        {
            //If key is not valid, then throw an exception
            if (Key == null || Key.Length != 8)
                throw new DESKeyInvalidLengthException();

            //If initialization vector is not valid, then throw an exception
            if (InitVector == null || InitVector.Length != 8)
                throw new DESInitVectorLengthMismatchException();

            //If string to encrypt is not valid, then throw an exception
            if (InputText == null || (InputText == string.Empty))
                throw new DESInvalidInputTextException();
        }

        /// <summary>
        /// Returns the provided data encrypted with DES algorithm.
        /// </summary>
        /// <param name="PlainText">The plain text.</param>
        /// <param name="Key">The key.</param>
        /// <param name="InitVector">The init vector.</param>
        /// <returns></returns>
        public static string DESEncrypt(string PlainText, string Key, string InitVector)
        {
            // String.Equals separates null from empty: only an empty string skips the work, while
            // null goes on to the checks, which test the key and then the vector before the text,
            // so a bad key is reported even when the text is null.
            if (!String.Equals(PlainText, string.Empty))
            {
                CheckDESParameters(PlainText, Key, InitVector);
                byte[] input = Split(PlainText);

                // The provider's defaults are CBC mode with PKCS7 padding, so the output always
                // fills whole 8-byte blocks: "hello" (5 bytes) becomes 8 bytes and 12 Base64
                // characters, and an 8-byte text gains a full padding block, giving 16 bytes and
                // 24 characters.
                using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
                using (ICryptoTransform transform = provider.CreateEncryptor(Split(Key), Split(InitVector)))
                    return Convert.ToBase64String(transform.TransformFinalBlock(input, 0, input.Length));
            }

            // Reached only for an empty string, which comes back as-is, and DESDecrypt also
            // returns empty input unchanged, so empty values survive a round trip.
            return PlainText;
        }

        /// <summary>
        /// Returns the provided data decrypted with DES algorithm.
        /// </summary>
        /// <param name="CryptedText">The crypted text.</param>
        /// <param name="Key">The key.</param>
        /// <param name="InitVector">The init vector.</param>
        /// <returns></returns>
        public static string DESDecrypt(string CryptedText, string Key, string InitVector)
        {

            if (!String.Equals(CryptedText, string.Empty))
            {
                CheckDESParameters(CryptedText, Key, InitVector);

                // Input must be Base64 as produced by DESEncrypt, and any other text makes
                // FromBase64String throw a FormatException that is not caught here.
                byte[] input = Convert.FromBase64String(CryptedText);

                // The key and vector must match those used for encryption, and a mismatch usually
                // raises a CryptographicException when the padding is removed, before Join runs.
                using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
                using (ICryptoTransform transform = provider.CreateDecryptor(Split(Key), Split(InitVector)))
                    return Join(transform.TransformFinalBlock(input, 0, input.Length));
            }
            return CryptedText;
        }

        #endregion

        #region MD5 algorithm
        /// <summary>
        /// Checks the MD5 string to hash.
        /// </summary>
        /// <param name="StringToHash">The string to hash.</param>
        private static void CheckMD5StringToHash(string StringToHash)
        {
            if (StringToHash == null || (StringToHash == string.Empty))
                throw new MD5InvalidStringToHashException();
        }

        /// <summary>
        /// Checks the MD5 digest.
        /// </summary>
        /// <param name="Digest">The digest.</param>
        private static void CheckMD5Digest(string Digest)
        {
            //If digest is not valid, then throw an exception
            if (Digest == null || (Digest == string.Empty))
                throw new MD5InvalidDigestException();
        }

        /// <summary>
        /// Returns the hash code of a given string.
        /// </summary>
        /// <param name="StringToHash">The string to hash.</param>
        /// <returns>String representation of hash code.</returns>
        public static string MD5Hash(string StringToHash)
        {
            CheckMD5StringToHash(StringToHash);

            MD5CryptoServiceProvider HMAC = new MD5CryptoServiceProvider();

            HMAC.ComputeHash(Split(StringToHash));

            // Hash holds the 16-byte digest once ComputeHash has run, and 16 bytes always encode
            // to 24 Base64 characters ending in "==".
            return Convert.ToBase64String(HMAC.Hash);
        }

        /// <summary>
        /// Returns the hash code of a given string followed by the digest.
        /// </summary>
        /// <param name="StringToHash">The string to hash.</param>
        /// <param name="Digest">The digest.</param>
        /// <returns>String representation of hash code.</returns>
        public static string MD5Hash(string StringToHash, string Digest)
        {
            CheckMD5StringToHash(StringToHash);
            CheckMD5Digest(Digest);

            //Transform Strings to byte arrays
            byte[] StringToHashArray = Split(StringToHash);
            byte[] DigestArray = Split(Digest);

            //Compute the HashCode
            MD5CryptoServiceProvider HMAC = new MD5CryptoServiceProvider();
            // The text bytes and then the digest bytes go into one running hash, which equals
            // hashing both arrays joined end to end, so ("ab", "c") hashes like "abc".
            HMAC.TransformBlock(StringToHashArray, 0, StringToHashArray.Length, StringToHashArray, 0);
            // TransformFinalBlock closes the running hash, and Hash can only be read after this
            // call.
            HMAC.TransformFinalBlock(DigestArray, 0, DigestArray.Length);

            return Convert.ToBase64String(HMAC.Hash);
        }
        #endregion
    }
}
