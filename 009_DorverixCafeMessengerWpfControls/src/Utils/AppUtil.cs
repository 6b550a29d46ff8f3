/*
 * Process-wide helpers: one forces a garbage collection and asks Windows to trim the working set,
 * and the other turns a bitmap into a lowercase hex MD5 or SHA1 digest of its BMP encoding. Both
 * catch their own exceptions and write them to the console instead of throwing.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

using System.Security.Cryptography;

using Dorverix.CafeMessenger.WpfControls.Enums;

namespace Dorverix.CafeMessenger.WpfControls.Utils {
    class AppUtil {
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minimumWorkingSetSize, int maximumWorkingSetSize);
        /// <summary>
        /// Finalizers run after the first collection, so the process working set is trimmed only
        /// after the memory they free is released.
        /// </summary>
        public static void MemCollect() {
            try {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // Passing -1 for both sizes asks Windows to move as many of the process's pages as
                // it can out of the working set.
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            } catch (Exception ex) {
                Console.WriteLine("[ClientUtils.MemCollect] Memory Flushing Fail!! {0}", ex);
            }
        }
        
        public static String ChecksumGenerator(ChecksumAlgorithm genMode, Bitmap bitmap) {
            // A null bitmap or one with zero width or height gives an empty string, not a hash.
            if ((bitmap == null) || ((bitmap.Width == 0) || (bitmap.Height == 0)))
                return String.Empty;

            String hashstring = String.Empty;
            StringBuilder strHex = new StringBuilder();

            using (MemoryStream stream = new MemoryStream()) {
                // The hash covers the BMP encoding, so two bitmaps with the same size, pixel
                // format and pixels give the same digest.
                bitmap.Save(stream, ImageFormat.Bmp);
                // Save leaves the stream at its end, and without this rewind ComputeHash would
                // hash zero bytes.
                stream.Position = 0;

                // Any other enum value falls through the switch and returns an empty string.
                switch (genMode) {
                    case ChecksumAlgorithm.MD5:
                        try {
                            using (MD5 md5 = new MD5CryptoServiceProvider()) {
                                Byte[] bs = null;
                                // Hex is appended only after the hash is computed, so a failed
                                // hash leaves strHex empty. A good one gives 32 characters for MD5
                                // (16 bytes) or 40 for SHA1 (20 bytes).
                                bs = md5.ComputeHash(stream);
                                foreach (Byte b in bs)
                                    strHex.Append(b.ToString("x2"));
                            }
                        } catch (Exception ex) {
                            Console.WriteLine("[AppUtil.ChecksumGenerator] MD5 Checksum Generator Fail Exception {0} ", ex);
                        }
                        hashstring = strHex.ToString();
                        break;
                    case ChecksumAlgorithm.SHA1:
                        try {
                            using (SHA1 sha1 = new SHA1CryptoServiceProvider()) {
                                Byte[] bs = null;
                                bs = sha1.ComputeHash(stream);
                                foreach (Byte b in bs)
                                    strHex.Append(b.ToString("x2"));
                            }
                        } catch (Exception ex) {
                            Console.WriteLine("[AppUtil.ChecksumGenerator] SHA1 Checksum Generator Fail Exception {0} ", ex);
                        }
                        break;
                }
            }

            return strHex.ToString();
        }
        
    }
}
