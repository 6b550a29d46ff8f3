/*
 * Collects static helpers used across the core: time-based unique id strings, PNG encoding and
 * lossy resampling of bitmaps, local network lookup, JSON parsing and a failure message builder,
 * point and size strings, pixel comparison, unmanaged marshaling, Deflate compression, MD5
 * checksums and a memory trim. The id generator keeps state between calls in two static fields.
 * MakeJsonFailMsg builds the "msg" object that CommandEventArgs reads back from failed responses.
 * Several helpers log and swallow exceptions, returning null, an empty string or a 1x1 bitmap
 * instead.
 */
using CafeRemote.Core.Log;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Dorverix.Net.Json;

namespace CafeRemote.Core
{
    public class DataUtils
    {
        /// <summary>
        /// Last id returned by GetTimeBaseGUID, used to detect a repeat within the same
        /// millisecond.
        /// </summary>
        static string _pastGUID = string.Empty;
        /// <summary>
        /// Suffix appended to every id; it only grows and is never reset, so later ids keep the
        /// last value reached.
        /// </summary>
        static int _duplicateGUIDCount = 0;

        #region Memory Controller
        /// <summary>
        /// Win32 call; passing -1 for both sizes asks Windows to trim the process working set,
        /// which is how MemCollect uses it.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minimumWorkingSetSize, int maximumWorkingSetSize);
        #endregion

        /// <summary>
        /// 항상 Unique한 값을 생성하는 GUID
        /// </summary>
        /// <returns></returns>
        public static string GetTimeBaseGUID()
        {
            string strNew;
            DateTime now = DateTime.Now;
            // The id is the local time to the millisecond followed by the counter. Two calls in
            // the same millisecond with counter 0 both build stamp+"0", so the loop bumps the
            // counter and returns stamp+"1".
            strNew = now.ToString("yyyyMMddHHmmssfff") + _duplicateGUIDCount;
            // Only the immediately previous id is compared against, not any earlier ones.
            while (_pastGUID == strNew)
                strNew = DateTime.Now.ToString("yyyyMMddHHmmssfff") + (++_duplicateGUIDCount);

            _pastGUID = strNew;

            return strNew;
        }

        /// <summary>
        /// Encodes a copy of the bitmap as PNG into a byte array and returns null if encoding
        /// fails; the caller's bitmap itself is not passed to Save.
        /// </summary>
        public static byte[] BitmapToByteArray(Bitmap bmp)
        {
            byte[] returnArray = null;

            using (var stream = new MemoryStream())
            {
                try
                {
                    Bitmap newBmp = new Bitmap(bmp);

                    ImageCodecInfo myImageCodecInfo = GetEncoderInfo("image/png");

                    //Image.Save()를 사용할 때 압축 품질 등을 설정하는데 사용
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);                    
                    //Set qualify of image
                    EncoderParameter myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 50L);
                    myEncoderParameters.Param[0] = myEncoderParameter;

                    newBmp.Save(stream, myImageCodecInfo, myEncoderParameters);
                    newBmp.Dispose();

                    // ToArray returns exactly the written length, unlike GetBuffer, whose array
                    // may include unused capacity past the image data.
                    returnArray = stream.ToArray(); // 배열 직접 반환 방식 (길이를 정확하게 유지해야함)
                }
                catch (Exception e)
                {
                    LogUtil.Warning("[DataUtils.BitmapToByteArray] Image To Array Fail... {0}", e);
                }
            }

            return returnArray;
        }

        public static Bitmap ByteArrayToBitmap(byte[] byteArrBmp)
        {
            // Null or empty input yields null without touching GDI+; invalid image bytes throw
            // from Image.FromStream, because nothing in this method catches.
            if (byteArrBmp == null || byteArrBmp.Length == 0) return null;

            Bitmap bitmap = null;

             // GDI+ expects the stream to stay open for the bitmap's lifetime. The loaded image is
             // copied before the stream is disposed, so the returned bitmap does not depend on it.
             using (var stream = new MemoryStream(byteArrBmp))
            {
                using (var loaded = Image.FromStream(stream))
                    bitmap = new Bitmap(loaded);
            }
            
            return bitmap;
        }

        /// <summary>
        /// Both steps return a bitmap of the source size. The intermediate bitmap is disposed
        /// here.
        /// </summary>
        public static Bitmap CompressComplex(Bitmap dispBmp, float reSizeRatio, long encVal)
        {
            using (var newBmp = CompressImage(dispBmp, reSizeRatio))
                return CompressImageFormat(newBmp, encVal);
        }

        /// <summary>
        /// Downscales the bitmap by reSizeRatio and then scales it back up to the original size, so
        /// the result keeps its dimensions but loses detail. With a ratio of 0.5, a 1920x1080 image
        /// passes through 960x540. A ratio that truncates a side to 0 makes the Bitmap constructor
        /// throw.
        /// </summary>
        public static Bitmap CompressImage(Bitmap dispBmp, float reSizeRatio)
        {
            Bitmap resultBmp = null;

            // 변환할 이미지 크기
            Size newSize = new Size((int)(dispBmp.Width * reSizeRatio), (int)(dispBmp.Height * reSizeRatio));

            using (Bitmap temp = new Bitmap(newSize.Width, newSize.Height))
            {
                using (Graphics g = Graphics.FromImage(temp))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    Rectangle drawRect = new Rectangle(0, 0, newSize.Width, newSize.Height);
                    g.DrawImage(dispBmp, drawRect, 0, 0, dispBmp.Width, dispBmp.Height, GraphicsUnit.Pixel);

                }

                // 이미지 확대
                using (Bitmap reBmp = new Bitmap(dispBmp.Width, dispBmp.Height))
                {
                    using (Graphics g = Graphics.FromImage(reBmp))
                    {
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                        Rectangle drawRect = new Rectangle(0, 0, dispBmp.Width, dispBmp.Height);
                        g.DrawImage(temp, drawRect, 0, 0, temp.Width, temp.Height, GraphicsUnit.Pixel);
                    }

                    // reBmp is disposed when its using block ends, so the clone is what survives
                    // to be returned.
                    resultBmp = (Bitmap)reBmp.Clone();
                }
            }

            // 리사이즈 한 이미지 return
            return resultBmp;
        }
        /// <summary>
        /// Round-trips the bitmap through PNG using the given quality parameter and returns a new
        /// bitmap decoded from that data. On any failure it logs and returns a 1x1 bitmap rather
        /// than null.
        /// </summary>
        public static Bitmap CompressImageFormat(Bitmap dispBmp, long encVal)
        {
            using(var stream = new MemoryStream())
            {
                try
                {
                    Bitmap newBmp = new Bitmap(dispBmp);

                    ImageCodecInfo myImageCodecInfo = GetEncoderInfo("image/png");

                    //Image.Save()를 사용할 때 압축 품질 등을 설정하는데 사용
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);
                    //Set qualify of image
                    EncoderParameter myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, encVal);
                    myEncoderParameters.Param[0] = myEncoderParameter;

                    newBmp.Save(stream, myImageCodecInfo, myEncoderParameters);
                    newBmp.Dispose();

                    // The returned bitmap is copied from the stream before the using block disposes
                    // it when this method returns.
                    stream.Position = 0;
                    using (var loaded = new Bitmap(stream))
                        return new Bitmap(loaded);
                }
                catch (Exception e)
                {
                    LogUtil.Warning("[DataUtil.CompressImageFormat] Image To Array Fail... {0}", e);
                }

                // Reached only when the try block throws, because success returns from inside it.
                return new Bitmap(1, 1);
            }
        }

        /// <summary>
        /// Linear search of the installed GDI+ encoders by exact MIME string; returns null when
        /// none matches.
        /// </summary>
        public static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();

            for(int i=0;i< codecs.Length;i++)
            {
                if (codecs[i].MimeType == mimeType)
                    return codecs[i];
            }
            return null;
        }


        /// <summary>
        /// Outputs the MAC address and the first IPv4 address of an Ethernet interface that is up,
        /// or empty strings when none is found.
        /// </summary>
        public static void GetLocalNetworkInfo(out string macAddr, out string localIp)
        {
            macAddr = string.Empty;
            localIp = string.Empty;

            // Interfaces are visited in enumeration order, and macAddr is overwritten at each
            // Ethernet interface that is up. If none of them has an IPv4 address, the MAC of the
            // last one is kept while localIp stays empty.
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // 일단 Ethernet만
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet && ni.OperationalStatus == OperationalStatus.Up)
                {


                    PhysicalAddress pa = ni.GetPhysicalAddress();
                    macAddr = pa == null ? string.Empty : pa.ToString();
                    
                    foreach (UnicastIPAddressInformation ip in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            localIp = ip.Address.ToString();
                            // Returning here stops at the first IPv4 address, so the MAC and the
                            // IP come from the same interface.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses text into a JSON object collection. Malformed text, or a root that is not an
        /// object collection so that the cast throws, is logged together with the data and yields
        /// null.
        /// </summary>
        public static Dorverix.Net.Json.JsonObjectCollection JsonParser(string data, string location)
        {
            JsonTextParser parser = new JsonTextParser();            

            try
            {                
                JsonObject obj = parser.Parse(data);
                JsonObjectCollection collection = (JsonObjectCollection)obj;
                return collection;
            }
            catch (Exception ex)
            {
                LogUtil.Error("[DataUtils.JsonParser] DataUtils.Jsonparser data:{0} Ex:{1}", data, ex);
            }


            return null;
        }

        // JSON 변환 작업을 수정하면서 Fail 메시지도 별도 생성해 줍니다.
        public static object MakeJsonFailMsg(string msg)
        {
            // Builds an object with a single "msg" string member, which is the key
            // CommandEventArgs reads into Message for failed JSON responses.
            JsonObjectCollection json = new JsonObjectCollection();
            json.Add(new JsonStringValue("msg", msg));

            // This is a static setting of the JSON library, so turning indentation off here
            // applies to all later text generation, not only to this object.
            JsonUtility.GenerateIndentedJsonText = false;
            return json;
        }

        // 메모리 정리
        public static void MemCollect()
        {
            try
            {

                // Waiting for pending finalizers after the collection lets them run before the
                // working set is trimmed; any failure along the way is only logged.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            }
            catch (Exception ex)
            {
                LogUtil.Error("[ClientUtils.MemCollect] Memory Flushing Fail!! {0}", ex);
            }

        }

        /// <summary>
        /// Point를 "x,y" 형태의 string으로 반환합니다.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static string PointToString(Point p)
        {
            return string.Format("{0},{1}", p.X, p.Y);
        }

        /// <summary>
        /// Size를 "width,height" 형태의 string으로 반환합니다.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string SizeToString(Size s)
        {
            return string.Format("{0},{1}", s.Width, s.Height);
        }

        /// <summary>
        /// Inverse of PointToString. It splits on commas and drops empty parts, so "3,,4" still
        /// parses as (3,4), while "3" or "1,2,3" throw InvalidCastException. Non-numeric parts are
        /// logged and the parse exception is thrown on.
        /// </summary>
        public static Point StringToPoint(string point)
        {
            string[] xy = point.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (xy.Length != 2) throw new InvalidCastException("[DataUtils.StringToPoint] Can not cast to point data : " + point);

            int x = 0, y = 0;

            try
            {
                x = int.Parse(xy[0]);
                y = int.Parse(xy[1]);
            }
            catch (Exception ex)
            {
                LogUtil.Error("[DataUtils.StringToPoint] Parse Fail... X:{0} Y:{1}", xy[0], xy[1]);
                throw ex;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// 이미지 size는 동일한 시간에 생성한 image 이므로 모두 같아야 한다.
        /// </summary>
        /// <param name="bmp1"></param>
        /// <param name="bmp2"></param>
        /// <returns></returns>
        public static bool IsEqualImage(Bitmap bmp1, Bitmap bmp2)
        {
            // Null input or different sizes return false at once. Otherwise every pixel is
            // compared with GetPixel until the first difference, so equal images cost Width x
            // Height reads from each bitmap.
            if (bmp1 == null || bmp2 == null) return false;

            if (bmp1.Size != bmp2.Size) return false;

            for (int i = 0; i < bmp1.Width; i++)
            {
                for (int j = 0; j < bmp1.Height; j++)
                {
                    if (bmp1.GetPixel(i, j) != bmp2.GetPixel(i, j))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Pointer for ResponseData.Data
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static IntPtr StructToPtr(object obj)
        {
            // Allocates unmanaged memory of the marshaled size and copies the structure into it;
            // the caller owns the pointer and must release it with Marshal.FreeHGlobal. Passing
            // false skips destroying old contents because the block is freshly allocated.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(obj));
            Marshal.StructureToPtr(obj, ptr, false);

            return ptr;
        }
        #region ## Data Compression Area

        /// <summary>
        /// DeflateStream >> 압축 알고리즘 (지원 .NetFrameWork 2.0 이상)
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static byte[] Compress(byte[] src)
        {
            // Produces raw Deflate data with no zlib or gzip header; Decompress reverses it.
            byte[] compressData = new byte[0];
            using (MemoryStream memStrm = new MemoryStream())
            {
                using (DeflateStream compStrm = new DeflateStream(memStrm, CompressionMode.Compress))
                {
                    compStrm.Write(src, 0, src.Length);
                }
                // The DeflateStream must be disposed before ToArray, because disposal writes the
                // final compressed block; reading the buffer earlier would return truncated data.
                compressData = memStrm.ToArray();
            }
            return compressData;
        }

        /// <summary>
        /// Returns the same array it is given, with no compression applied, so the result shares
        /// storage with the input.
        /// </summary>
        public static byte[] DynamicCompress(byte[] src)
        {
            return src;
        }

        /// <summary>
        /// DeflateStream >> 압축해제 알고리즘 (지원 .NetFrameWork 2.0 이상)
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static byte[] Decompress(byte[] src)
        {
            byte[] decomressData = null;

            using (MemoryStream memStrm = new MemoryStream(src))
            {
                using (DeflateStream compStrm = new DeflateStream(memStrm, CompressionMode.Decompress))
                {
                    using (MemoryStream tmpStrm = new MemoryStream())
                    {
                        int readByte = 0;

                        byte[] buffer = new byte[30000];

                        // Decompressed bytes are read in 30000-byte chunks until Read returns 0
                        // and collected in tmpStrm, so the output size need not be known in
                        // advance.
                        while ((readByte = compStrm.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            tmpStrm.Write(buffer, 0, readByte);
                        }

                        decomressData = tmpStrm.ToArray();
                    }
                }
            }

            return decomressData;
        }

        /// <summary>
        /// Returns the same array it is given, unchanged, mirroring DynamicCompress.
        /// </summary>
        public static byte[] DynamicDecompress(byte[] src)
        {
            return src;
        }
        #endregion

        #region ## Checksum
        /// <summary>
        /// Returns the MD5 of the bytes as 32 lowercase hex digits, two per byte via "x2"; any
        /// failure, including a null array, is logged and yields an empty string.
        /// </summary>
        public static string GenMD5ChecksumCode(byte[] src)
        {            
            StringBuilder sb = new StringBuilder();

            try
            {
                using (var md5 = new MD5CryptoServiceProvider())
                {
                    byte[] hashArr = null;

                    using (var stream = new MemoryStream(src))
                    {
                        hashArr = md5.ComputeHash(stream);
                    }

                    foreach (var ch in hashArr)
                    {
                        sb.Append(ch.ToString("x2"));
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("[DataUtil.GenMD5ChecksumCode] MD5 Checksum Generator Fail Exception {0} ", ex);
            }

            return sb.ToString();
        }
        #endregion
        

        /// <summary>
        /// 시간을 밀리세컨드로 반환합니다.
        /// </summary>
        /// <returns></returns>
        internal static long GetCurrentMilisecond()
        {
            // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds since the start
            // of year 1 in local time; results jump if the system clock is changed.
            return DateTime.Now.Ticks / 10000;
        }
    }
}
