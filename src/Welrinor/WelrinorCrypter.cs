/*
 * Encrypts and decrypts strings and byte arrays with Rijndael using a static key and IV. The
 * string forms encode text as UTF-8 and wrap the cipher bytes in Base64, so Decrypt(string) only
 * accepts output shaped like Encrypt(string). Every public entry point calls Check, which runs
 * Initialize on first use so the key bytes it sets are in place before any transform.
 */
namespace Welrinor{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;
	using UnityEngine;
	
	public class WelrinorCrypter {

		private static UTF8Encoding encoder;
        private static byte[] key = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
        private static byte[] vector = { 0xb0, 0x9b, 0xc2, 0xf0, 0x3e, 0xe1, 0xaf, 0xf9, 0x7e, 0xb3, 0x60, 0x79, 0x72, 0x94, 0x12, 0x63 };

        private static bool isInitialized = false;
        static object _lock = new object();

		public static void Initialize(){
			WelrinorLog.Dbg("Initializing the crypter");
            // Initialize can be called directly or through Check; repeated calls write the same
            // bytes and replace the encoder.
            key[11] = 44;
            key[22] = 181;
            key[19] = 122;
			encoder = new UTF8Encoding();
			isInitialized = true;
		}
		static ICryptoTransform GetCrypter(bool isEncrypting){
            // A new RijndaelManaged is built per call, so no cipher state carries over between
            // transforms, and its default mode and padding apply.
            RijndaelManaged rm = new RijndaelManaged();
			if(isEncrypting){
				return rm.CreateEncryptor(key, vector);
            }
			else{
				return rm.CreateDecryptor(key, vector);
            }
		}

		public static string Encrypt(string unencrypted)
        {
			Check();
			return Convert.ToBase64String(Encrypt(encoder.GetBytes(unencrypted)) );
		}
		public static string Decrypt(string encrypted)
        {
			Check();
			return encoder.GetString(Decrypt(Convert.FromBase64String(encrypted)));
		}

		public static byte[] Encrypt(byte[] buffer)
        {
			Check();
			return Transform (buffer, true);
		}
		
		public static byte[] Decrypt(byte[] buffer)
        {
			Check();
			return Transform (buffer, false);
		}

        private static void Check()
        {
            if (!isInitialized)
            {
                Initialize();
            }
        }

		protected static byte[] Transform (byte [] buffer, bool encrypt){
            // The lock serializes all transforms through one shared path.
            lock (_lock)
            {
                ICryptoTransform transform = GetCrypter(encrypt);
                MemoryStream stream = new MemoryStream();
                using (CryptoStream cs = new CryptoStream (stream, transform, CryptoStreamMode.Write)) {

                    cs.Write (buffer, 0, buffer.Length);
                    // FlushFinalBlock writes the last padded block; without it the output would be
                    // missing its final block.
                    cs.FlushFinalBlock();
                    cs.Close();

                }

                // ToArray still works after the CryptoStream has closed the underlying
                // MemoryStream.
                return stream.ToArray ();
            }
		}
		protected static byte[] Transform2(byte[] buffer, ICryptoTransform transform){
			MemoryStream stream = new MemoryStream ();
			CryptoStream csT = new CryptoStream(stream, transform, CryptoStreamMode.Write);
			
			csT.Write(buffer, 0, buffer.Length);
			csT.FlushFinalBlock();
			
			stream.Position = 0;
			byte [] result= new byte[stream.Length];
			stream.Read(result, 0, result.Length);
			csT.Close();
			stream.Close();
			return result;
		}		
	}
}
