/*
 * Loads, caches and draws the messenger's small UI images. Status, phone-status and folder-status
 * images are loaded on first use into static dictionaries, keyed by code name plus a size postfix.
 * Getters return clones, so the cached originals stay alive and each caller disposes its own copy.
 * The rest are stateless helpers. They compose a 16x16 tray icon from a status and a phone image,
 * draw nine-slice frames, digit strips and progress bars, and crop and scale pictures from a file
 * or a bitmap. They also map a file extension to a shell icon through a table filled by the static
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger.Drawing
{
	internal sealed class ImagePaint
	{
		/// <summary>
		/// Immutable pair of an extension without its dot and a category index. Extensions that
		/// share an index fall in the same group.
		/// </summary>
		private struct ExtImage
		{
			private readonly string _ext;
			private readonly int _index;

			public string Ext
			{
				get { return _ext; }
			}

			public int Index
			{
				get { return _index; }
			}

			public ExtImage(string ext, int idx)
			{
				_ext = ext;
				_index = idx;
			}
		}

		/// <summary>
		/// Postfixes appended to a code name to form cache keys. Any requested size other than 16
		/// selects the "_24" entry. "_ico" marks the separately loaded icon variant.
		/// </summary>
		private const string PostfixNormal = "_16";
		private const string PostfixSilver = "_24";
		private const string PostfixIcon = "_ico";
		private static Dictionary<string, Image> dicStatusImage = new Dictionary<string, Image>();
		private static Dictionary<string, Image> dicPhoneImage = new Dictionary<string, Image>();
		/// <summary>
		/// Stays null until LoadFolderStatusImage replaces it with a dictionary.
		/// GetFolderStatusImage tests for null instead of Count, so an empty folder cache is never
		/// reloaded.
		/// </summary>
		private static Dictionary<string, Image> dicFolderImage = null;

		/// <summary>
		/// Maps a dotted extension such as ".txt" to a string handed to ExtractIconFromFile. The
		/// static constructor makes sure it is never null, so GetFileExtImage can call ContainsKey
		/// without a check.
		/// </summary>
		private static Hashtable iconList;

		/// <summary>
		/// Groups each lowercase extension under a numeric index. For example, zip, rar and 7z all
		/// share 12, and mp3 and wav share 3. Every entry is distinct.
		/// </summary>
		private static readonly ExtImage[] fileImageKey = new ExtImage[]
		{			
			new ExtImage("exe", 1),
			new ExtImage("dll", 1),
			new ExtImage("bat", 1),
			new ExtImage("gom", 2),
			new ExtImage("avi", 2),
			new ExtImage("svi", 2),
			new ExtImage("divx", 2),
			new ExtImage("asx", 2),
			new ExtImage("asf", 2),
			new ExtImage("wmx", 2),
			new ExtImage("wmv", 2),
			new ExtImage("wvx", 2),
			new ExtImage("wm", 2),
			new ExtImage("wmp", 2),
			new ExtImage("mpg", 2),
			new ExtImage("mpe", 2),
			new ExtImage("mpeg", 2),
			new ExtImage("dat", 2),
			new ExtImage("ifo", 2),
			new ExtImage("vob", 2),
			new ExtImage("m1v", 2),
			new ExtImage("m2v", 2),
			new ExtImage("tp", 2),
			new ExtImage("ts", 2),
			new ExtImage("trp", 2),
			new ExtImage("mts", 2),
			new ExtImage("m2ts", 2),
			new ExtImage("m2t", 2),
			new ExtImage("dmb", 2),
			new ExtImage("mp4", 2),
			new ExtImage("m4v", 2),
			new ExtImage("k3g", 2),
			new ExtImage("3gp", 2),
			new ExtImage("skm", 2),
			new ExtImage("dmskm", 2),
			new ExtImage("lmp4", 2),
			new ExtImage("rm", 2),
			new ExtImage("rmvb", 2),
			new ExtImage("mkv", 2),
			new ExtImage("ogm", 2),
			new ExtImage("ogv", 2),
			new ExtImage("swf", 2),
			new ExtImage("flv", 2),
			new ExtImage("mqv", 2),
			new ExtImage("mov", 2),
			new ExtImage("mp3", 3),
			new ExtImage("mpga", 3),
			new ExtImage("ogg", 3),
			new ExtImage("wav", 3),
			new ExtImage("wma", 3),
			new ExtImage("ape", 3),
			new ExtImage("flac", 3),
			new ExtImage("ani", 4),
			new ExtImage("bmp", 4),
			new ExtImage("cal", 4),
			new ExtImage("fax", 4),
			new ExtImage("gif", 4),
			new ExtImage("hdp", 4),
			new ExtImage("img", 4),
			new ExtImage("jpe", 4),
			new ExtImage("jpeg", 4),
			new ExtImage("jpg", 4),
			new ExtImage("mac", 4),
			new ExtImage("pbm", 4),
			new ExtImage("pcd", 4),
			new ExtImage("pct", 4),
			new ExtImage("pcx", 4),
			new ExtImage("pgm", 4),
			new ExtImage("png", 4),
			new ExtImage("ppm", 4),
			new ExtImage("psd", 4),
			new ExtImage("ras", 4),
			new ExtImage("tga", 4),
			new ExtImage("tif", 4),
			new ExtImage("wmf", 4),
			new ExtImage("doc", 5),
			new ExtImage("docx", 5),
			new ExtImage("dotx", 5),
			new ExtImage("dot", 5),
			new ExtImage("dotm", 5),
			new ExtImage("rtf", 5),
			new ExtImage("xps", 5),
			new ExtImage("txt", 5),
			new ExtImage("pptx", 6),
			new ExtImage("ppt", 6),
			new ExtImage("pptm", 6),
			new ExtImage("potx", 6),
			new ExtImage("potm", 6),
			new ExtImage("pot", 6),
			new ExtImage("ppsx", 6),
			new ExtImage("ppsm", 6),
			new ExtImage("pps", 6),
			new ExtImage("ppam", 6),
			new ExtImage("ppa", 6),
			new ExtImage("xlsx", 7),
			new ExtImage("xlsm", 7),
			new ExtImage("xlsb", 7),
			new ExtImage("xls", 7),
			new ExtImage("xltx", 7),
			new ExtImage("xltm", 7),
			new ExtImage("xlt", 7),
			new ExtImage("csv", 7),
			new ExtImage("xlam", 7),
			new ExtImage("xla", 7),
			new ExtImage("mdb", 8),
			new ExtImage("hwp", 10),
			new ExtImage("pdf", 11),
			new ExtImage("alz", 12),
			new ExtImage("ace", 12),
			new ExtImage("arc", 12),
			new ExtImage("arj", 12),
			new ExtImage("b64", 12),
			new ExtImage("bh", 12),
			new ExtImage("bhx", 12),
			new ExtImage("bin", 12),
			new ExtImage("bz2", 12),
			new ExtImage("cab", 12),
			new ExtImage("ear", 12),
			new ExtImage("egg", 12),
			new ExtImage("enc", 12),
			new ExtImage("gz", 12),
			new ExtImage("ha", 12),
			new ExtImage("hqx", 12),
			new ExtImage("ice", 12),
			new ExtImage("iso", 12),
			new ExtImage("jar", 12),
			new ExtImage("lcd", 12),
			new ExtImage("lha", 12),
			new ExtImage("lzh", 12),
			new ExtImage("mim", 12),
			new ExtImage("pak", 12),
			new ExtImage("rar", 12),
			new ExtImage("tar", 12),
			new ExtImage("tgz", 12),
			new ExtImage("uue", 12),
			new ExtImage("uu", 12),
			new ExtImage("war", 12),
			new ExtImage("xxe", 12),
			new ExtImage("z", 12),
			new ExtImage("zip", 12),
			new ExtImage("zoo", 12),
			new ExtImage("001", 12),
			new ExtImage("7z", 12),
		};

		static ImagePaint()
		{
			// 클립의 시스템 파일 타입 할당
			iconList = Dorverix.Windows.Win32.GetFileTypeAndIcon();

			// 할당된 아이콘이 없을경우에 객체 할당
			if (iconList == null)
			{
				iconList = new System.Collections.Hashtable();
			}
		}

		/// <summary>
		/// Picks 24 px in silver mode and 16 px otherwise, then goes through the sized overload.
		/// </summary>
		public static Image GetStatusImage(StatusType status)
		{
			return GetStatusImage(status, UIUtils.IsSilverMode ? 24 : 16);
		}

		/// <summary>
		/// Loads the cache the first time it is found empty. If every load yields no images, every
		/// call reloads. Example: a status whose CodeName is "away" asked at size 20 looks up
		/// "away_24", because only exactly 16 selects "_16". A missing key or a stored null is
		/// logged, and null is returned.
		/// </summary>
		public static Image GetStatusImage(StatusType status, int size)
		{
			if (dicStatusImage.Count == 0)
				LoadStatusImage();

			string key = ClientUtils.GetStatusInfo(status).CodeName + (size == 16 ? PostfixNormal : PostfixSilver);
			Image img;
			if (dicStatusImage.TryGetValue(key, out img))
			{
				if (img != null)
					return (Image)img.Clone();
				else
				{
					LogUtil.ERROR(string.Format("{0} Image is NULL/ Name: {1}, IconSize: {2}", "ImagePaint.GetStatusImage", status, size));
					return null;
				}
			}
			else
			{
				LogUtil.ERROR(string.Format("{0} Image Not found/ Name: {1}, IconSize: {2}", "ImagePaint.GetStatusImage", status, size));
				return null;
			}
		}

		/// <summary>
		/// Looks up the "_ico" variant by code-name string rather than StatusType. A stored null
		/// logs twice, once as null and once as not found, before returning null.
		/// </summary>
		public static Image GetStatusIconImage(string status)
		{
			if (dicStatusImage.Count == 0)
				LoadStatusImage();

			// trayicon
			if (string.Compare("logout", status, true) == 0)
				status = "offline";

			status += PostfixIcon;
			Image img;
			if (dicStatusImage.TryGetValue(status, out img))
			{
				if (img != null)
					return (Image)img.Clone();
				else
					LogUtil.ERROR(string.Format("{0} Image is NULL/ Name: {1}", "ImagePaint.GetStatusIcon", status));
			}
			LogUtil.ERROR(string.Format("{0} Image Not found/ Name: {1}", "ImagePaint.GetStatusIcon", status));
			return null;
		}

		/// <summary>
		/// Builds a 16x16 bitmap: the status icon image is drawn first, then the phone-status icon
		/// image on top. The bitmap is turned into an Icon. Returns null if either image cannot be
		/// found.
		/// </summary>
		public static Icon GetStatusIcon(string status, string phoneStatus)
		{
			var destBitmap	= new Bitmap(16, 16);
        	var destRect	= new Rectangle(0, 0, 16, 16);
        	var gc			= Graphics.FromImage(destBitmap);

			var img			= GetStatusIconImage(status);
			if (img == null)
			{
				LogUtil.ERROR(string.Format("{0}: Status Image Not Found Name: {1}", "ImagePaint.GetStatusIcon", status));
				return null;
			}
			gc.DrawImage(img, destRect, new Rectangle(0, 0, 16, 16), GraphicsUnit.Pixel);
			img.Dispose();

			// With the 16x16 target this works out to (16-16, 0+16-16, 16, 16) = (0, 0, 16, 16),
			// so the phone image covers the whole icon.
			var phonedestRect = new Rectangle(destRect.Right - 16, 
											  destRect.Y + destRect.Height - 16, 
											  16, 
											  16);
			Image phoneImg	= GetPhoneStatusIconImage(phoneStatus);
			if (phoneImg == null)
			{
				LogUtil.ERROR(string.Format("{0}: PhoneStatus Image Not Found Name: {1}", "ImagePaint.GetStatusIcon", phoneStatus));
				return null;
			}
			var imgAttributes = new ImageAttributes();
			// Equal low and high keys make exactly the magenta pixels transparent. This lets the
			// status image show through wherever the phone image is magenta.
			imgAttributes.SetColorKey(Color.Magenta, Color.Magenta);
			gc.DrawImage(phoneImg, phonedestRect, 0, 0, 16, 16, GraphicsUnit.Pixel, imgAttributes);
			phoneImg.Dispose();

			imgAttributes.Dispose();
	        gc.Dispose();

	        // GetHicon copies the pixels into a separate icon handle, so the bitmap can be
	        // disposed right after Icon.FromHandle.
	        IntPtr intPtr	= destBitmap.GetHicon();
	        Icon	icon	= Icon.FromHandle(intPtr);
	        destBitmap.Dispose();

			return icon;
		}

		/// <summary>
		/// Adds three entries per status: CodeName+"_16", "_24" and "_ico". A null image adds
		/// nothing and logs a warning. A duplicate CodeName makes Dictionary.Add throw; that throw
		/// is logged, and the first image stays. The "sta_" key appears only in log messages.
		/// </summary>
		private static void LoadStatusImage()
		{
			var list = ClientUtils.StatusList;
			lock (dicStatusImage)
			{
				foreach(var stat in list)
				{
					var key = string.Format("sta_{0}", stat.CodeName);

					var img16 = Localizer.GetStatusImage(stat.Code, 16);
					var img24 = Localizer.GetStatusImage(stat.Code, 24);
					var imgIco = Localizer.GetStatusImageEx(stat.Code, 16);

					if (img16 != null)
					{
						try
						{
							dicStatusImage.Add(stat.CodeName + PostfixNormal, img16);
						}
						catch (Exception ex)
						{
							LogUtil.WARN(string.Format("{0} Exception Name: {1}, Size: Normal\r\n{2}", "ImagePaint.LoadStatusImage", key, ex));
						}
					}
					else
						LogUtil.WARN(string.Format("{0} Image is NULL, Name: {1}, Size: Normal", "ImagePaint.LoadStatusImage", key));

					if (img24 != null)
					{
						try
						{
							dicStatusImage.Add(stat.CodeName + PostfixSilver, img24);
						}
						catch (Exception ex)
						{
							LogUtil.WARN(string.Format("{0} Exception Name: {1}, Size: Silver\r\n{2}", "ImagePaint.LoadStatusImage", key, ex));
						}
					}
					else
						LogUtil.WARN(string.Format("{0} Image is NULL, Name: {1}, Size: Silver", "ImagePaint.LoadStatusImage", key));

					if (imgIco != null)
					{
						try
						{
							dicStatusImage.Add(stat.CodeName + PostfixIcon, imgIco);
						}
						catch (Exception ex)
						{
							LogUtil.WARN(string.Format("{0} Exception Name: {1}, Size: Icon\r\n{2}", "ImagePaint.LoadStatusImage", key, ex));
						}
					}
					else
						LogUtil.WARN(string.Format("{0} Image is NULL, Name: {1}, Size: Icon", "ImagePaint.LoadStatusImage", key));
				}
			}
		}

		public static Image GetPhoneStatusImage(PhoneStatusType status)
		{
			return GetPhoneStatusImage(status, UIUtils.IsSilverMode ? 24 : 16);
		}

		/// <summary>
		/// Loads lazily like GetStatusImage, then looks up under the same lock that
		/// LoadPhoneStatusImage holds while filling. A lookup therefore waits for a running load.
		/// Any size other than 16 maps to the "_24" key.
		/// </summary>
		public static Image GetPhoneStatusImage(PhoneStatusType status, int size)
		{
			if (dicPhoneImage.Count == 0)
				LoadPhoneStatusImage();

			// Example: a phone status whose CodeName is "busy" at size 16 gives the key "busy_16".
			string key = ClientUtils.GetPhoneStatusInfo(status).CodeName + (size == 16 ? PostfixNormal : PostfixSilver);
			Image img;
			lock (dicPhoneImage)
			{
				if (dicPhoneImage.TryGetValue(key, out img))
				{
					if (img != null)
						return (Image)img.Clone();
					else
					{
						LogUtil.ERROR(string.Format("{0} Image is NULL/ Name: {1}, IconSize: {2}", "ImagePaint.GetPhoneStatusImage", status, size));
						return null;
					}
				}
			}
			LogUtil.ERROR(string.Format("{0} Image Not Found/ Name: {1}, IconSize: {2}", "ImagePaint.GetPhoneStatusImage", status, size));
			return null;
		}

		/// <summary>
		/// Appends "_ico" to the given string as is. Unlike GetStatusIconImage, it has no "logout"
		/// remapping.
		/// </summary>
		public static Image GetPhoneStatusIconImage(string status)
		{
			if (dicPhoneImage.Count == 0)
				LoadPhoneStatusImage();

			status += PostfixIcon;
			Image img;
			lock (dicPhoneImage)
			{
				if (dicPhoneImage.TryGetValue(status, out img))
				{
					if (img != null)
						return (Image)img.Clone();
					else
					{
						LogUtil.DLog.ERROR(string.Format("{0} Image is NULL/ Name: {1}", "ImagePaint.GetPhoneStatusIconImage", status));
						return null;
					}
				}
			}
			LogUtil.DLog.ERROR(string.Format("{0} Image Not Found/ Name: {1}", "ImagePaint.GetPhoneStatusIconImage", status));
			return null;
		}

		/// <summary>
		/// Same three-keys-per-entry scheme as LoadStatusImage. The dictionary is emptied first, so
		/// entries from an earlier load are dropped and cannot collide on Add. Warnings name the
		/// plain CodeName.
		/// </summary>
		private static void LoadPhoneStatusImage()
		{
			var list = ClientUtils.PhoneStatusList;
			dicPhoneImage.Clear();
			lock (dicPhoneImage)
			{
				foreach (var stat in list)
				{
					var img16 = Localizer.GetPhoneStatusImage(stat.Code, 16);
					var img24 = Localizer.GetPhoneStatusImage(stat.Code, 24);
					var imgIco = Localizer.GetPhoneStatusImageEx(stat.Code, 16);

					if (img16 != null)
					{
						try
						{
							dicPhoneImage.Add(stat.CodeName + PostfixNormal, img16);
						}
						catch (Exception ex)
						{
							LogUtil.WARN(string.Format("{0} Exception Name: {1}, Size: Normal\r\n{2}", "ImagePaint.LoadPhoneStatusImage", stat.CodeName, ex));
						}
					}
					else
						LogUtil.WARN(string.Format("{0} Image is NULL, Name: {1}, Size: Normal", "ImagePaint.LoadPhoneStatusImage", stat.CodeName));

					if (img24 != null)
					{
						try
						{
							dicPhoneImage.Add(stat.CodeName + PostfixSilver, img24);
						}
						catch (Exception ex)
						{
							LogUtil.WARN(string.Format("{0} Exception Name: {1}, Size: Silver\r\n{2}", "ImagePaint.LoadPhoneStatusImage", stat.CodeName, ex));
						}
					}
					else
						LogUtil.WARN(string.Format("{0} Image is NULL, Name: {1}, Size: Silver", "ImagePaint.LoadPhoneStatusImage", stat.CodeName));

					if (imgIco != null)
					{
						try
						{
							dicPhoneImage.Add(stat.CodeName + PostfixIcon, imgIco);
						}
						catch (Exception ex)
						{
							LogUtil.WARN(string.Format("{0} Exception Name: {1}, Size: Icon\r\n{2}", "ImagePaint.LoadPhoneStatusImage", stat.CodeName, ex));
						}
					}
					else
						LogUtil.WARN(string.Format("{0} Image is NULL, Name: {1}, Size: Icon", "ImagePaint.LoadPhoneStatusImage", stat.CodeName));
				}
			}
		}

		/// <summary>
		/// Status Image를 그리는 함수
		/// </summary>
		/// <param name="gc">그릴 Graphic 객체</param>
		/// <param name="destRect">그려질 Rectangle 객체</param>
		/// <param name="status">Message Server에서 제공되는 Status Type</param>
		public static void DrawStatusImage(Graphics gc, Rectangle destRect, StatusType status, PhoneStatusType phoneStatus)
		{
			// A null Graphics draws nothing.
			if (gc == null)
				return;

			Rectangle dRect = new Rectangle(destRect.X, destRect.Y, destRect.Width, destRect.Height);

			// The same size picks the cache key and the source and target squares. The image is
			// drawn 1:1 at destRect's X and Y; the rectangle's width and height do not affect the
			// drawing.
			int iconSize = UIUtils.GetIconSize();
			int iconWdSize = iconSize;

			Image img = GetStatusImage(status, iconSize);
			if (img == null)
			{
				LogUtil.ERROR("{0}: Status Image Not Found Name: {1}", new object[] { "ImagePaint.DrawStatusImage", status });
				return;
			}

			gc.DrawImage(img,
						 new Rectangle(dRect.X, dRect.Y, iconSize, iconWdSize),
						 new Rectangle(0, 0, iconSize, iconWdSize), GraphicsUnit.Pixel);
			img.Dispose();
		}

		public static Image GetFolderStatusImage(FolderStatus status)
		{
			// The lowercased enum name matches the keys LoadFolderStatusImage builds. For example,
			// a value named Open becomes "open".
			return GetFolderStatusImage(status.ToString().ToLower());
		}

		public static Image GetFolderStatusImage(string status)
		{
			return GetFolderStatusImage(status, UIUtils.IsSilverMode ? IconSize.Size24 : IconSize.Size16);
		}

		public static Image GetFolderStatusImage(string status, IconSize size)
		{
			if (dicFolderImage == null)
				LoadFolderStatusImage();

			// Size16 selects "_16"; every other IconSize selects "_24".
			status += size == IconSize.Size16 ? PostfixNormal : PostfixSilver;
			Image img;
			if (dicFolderImage.TryGetValue(status, out img))
			{
				if (img != null)
					return (Image)img.Clone();
				else
				{
					LogUtil.DLog.ERROR(string.Format("{0} Image is NULL/ Name: {1}, IconSize: {2}", "ImagePaint.GetFolderStatusImage", status, size));
					return null;
				}
			}
			else
			{
				LogUtil.DLog.ERROR(string.Format("{0} Image Not Found/ Name: {1}, IconSize: {2}", "ImagePaint.GetFolderStatusImage", status, size));
				return null;
			}
		}

		/// <summary>
		/// Reads resource "grp_" + lowercased name at 16 and 24 px for every FolderStatus value. It
		/// stores them under the lowercased name plus postfix. Null images are skipped with a
		/// warning, and a duplicate key keeps the first image.
		/// </summary>
		private static void LoadFolderStatusImage()
		{
			dicFolderImage = new Dictionary<string, Image>();
			foreach (FolderStatus val in Enum.GetValues(typeof(FolderStatus)))
			{
				string key = val.ToString().ToLower();
				string imagename = string.Format("grp_{0}", val.ToString().ToLower());
				Image img16 = ResManager.GetIconImage(imagename, IconSize.Size16);
				Image img24 = ResManager.GetIconImage(imagename, IconSize.Size24);

				if (img16 != null)
				{
					try
					{
						dicFolderImage.Add(key + PostfixNormal, img16);
					}
					catch (Exception ex)
					{
						LogUtil.DLog.WARN(string.Format("{0} Exception Name: {1}, Size: Normal\r\n{2}", "ImagePaint.LoadFolderStatusImage", key, ex));
					}
				}
				else
					LogUtil.DLog.WARN(string.Format("{0} Image is NULL, Name: {1}, Size: Normal", "ImagePaint.LoadFolderStatusImage", key));

				if (img24 != null)
				{
					try
					{
						dicFolderImage.Add(key + PostfixSilver, img24);
					}
					catch (Exception ex)
					{
						LogUtil.DLog.WARN(string.Format("{0} Exception Name: {1}, Size: Silver\r\n{2}", "ImagePaint.LoadFolderStatusImage", key, ex));
					}
				}
				else
					LogUtil.DLog.WARN(string.Format("{0} Image is NULL, Name: {1}, Size: Silver", "ImagePaint.LoadFolderStatusImage", key));
			}
		}

		/// <summary>
		/// Nine-slice stretch. The source frame sits in srcImg starting at x = sl, iw wide and ih
		/// tall, with margins mt, mr, mb and ml. Corners copy at their own size, edges stretch
		/// along one axis, and the centre stretches both ways. Only rectangle's Width and Height
		/// are used, so drawing always starts at (0,0) of gc. Example: iw 30, ih 20, all margins 5,
		/// target 100x40. The centre copies source (sl+5, 5, 20, 10) into (5, 5, 90, 30). The
		/// target must be at least ml+mr wide and mt+mb tall.
		/// </summary>
		internal static void DrawToFit(Graphics gc, Image srcImg, Rectangle rectangle, int iw, int ih, int sl, int mt, int mr, int mb, int ml, ImageAttributes imgAttr)
		{
			gc.DrawImage(srcImg, new Rectangle(0, 0, ml, mt),
				sl, 0, ml, mt,
				GraphicsUnit.Pixel, imgAttr);
			gc.DrawImage(srcImg, new Rectangle(ml, 0, rectangle.Width - (ml + mr), mt),
				(sl + ml), 0, iw - (ml + mr), mt,
				GraphicsUnit.Pixel, imgAttr);
			gc.DrawImage(srcImg, new Rectangle(rectangle.Width - mr, 0, mr, mt),
				(sl + iw - mr), 0, mr, mt,
				GraphicsUnit.Pixel, imgAttr);
			gc.DrawImage(srcImg, new Rectangle(0, mt, ml, rectangle.Height - (mt + mb)),
				sl, mt, ml, ih - (mt + mb),
				GraphicsUnit.Pixel, imgAttr);
			gc.DrawImage(srcImg, new Rectangle(ml, mt, rectangle.Width - (ml + mr), rectangle.Height - (mt + mb)),
				(sl + ml), mt, iw - (ml + mr), ih - (mt + mb),
				GraphicsUnit.Pixel, imgAttr);
			gc.DrawImage(srcImg, new Rectangle(rectangle.Width - mr, mt, mr, rectangle.Height - (mt + mb)),
				(sl + iw - mr), mt, mr, ih - (mt + mb),
				GraphicsUnit.Pixel, imgAttr);
			gc.DrawImage(srcImg, new Rectangle(0, rectangle.Height - mb, ml, mb),
				sl, ih - mb, ml, mb,
				GraphicsUnit.Pixel, imgAttr);
			gc.DrawImage(srcImg, new Rectangle(ml, rectangle.Height - mb, rectangle.Width - (ml + mr), mb),
				(sl + ml), ih - mb, iw - (ml + mr), mb,
				GraphicsUnit.Pixel, imgAttr);
			gc.DrawImage(srcImg, new Rectangle(rectangle.Width - mr, rectangle.Height - mb, mr, mb),
				(sl + iw - mr), ih - mb, mr, mb,
				GraphicsUnit.Pixel, imgAttr);
		}

		/// <summary>
		/// numberImage is read as ten equal-width glyphs, 0 to 9, left to right. Example: a 70 px
		/// strip gives 7 px cells, so '3' copies source x 21..27, then x advances by 7. Spaces and
		/// characters missing from charImage are skipped without advancing. Symbols found in
		/// charImage draw at their own size and advance by their width.
		/// </summary>
		internal static void DrawNumber(Graphics gc, Point startPoint, Image numberImage, Dictionary<char, Image> charImage, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;

			char[] ct = text.ToCharArray();
			int x = startPoint.X;
			int y = startPoint.Y;
			int charWdSize = 0;
			int charHtSize = 0;
			Image symbol = null;

			if(numberImage == null)
				return;

			charWdSize = numberImage.Width / 10;
			charHtSize = numberImage.Height;
			foreach (char cr in ct)
			{
				if (cr == ' ')
					continue;

				if (cr >= '0' && cr <= '9')
				{
					gc.DrawImage(numberImage,
								 new Rectangle(x, y, charWdSize, charHtSize),
								 new Rectangle(charWdSize * (cr - '0'), 0, charWdSize, charHtSize), GraphicsUnit.Pixel);
					x = x + charWdSize;
				}
				else if (charImage != null && charImage.ContainsKey(cr))
				{
					symbol = charImage[cr];
					if (symbol != null)
					{
						gc.DrawImage(symbol,
									new Rectangle(x, y, symbol.Width, symbol.Height),
									0, 0, symbol.Width, symbol.Height, GraphicsUnit.Pixel);
						x = x + symbol.Width;
					}
				}
			}
		}

		/// <summary>
		/// Copies the file into srcImage, which stays with the caller. It then returns a width x
		/// height bitmap cleared to backColor with a centred crop of the source scaled into it. A
		/// missing file returns null. Any exception in the try is swallowed and destImage is
		/// returned as it stands. An invalid width or height throws to the caller, since destImage
		/// is created before the try.
		/// </summary>
		internal static Bitmap GetPicture(string path, int width, int height,
			Color backColor, bool isMaxBase, out Bitmap srcImage)
		{
			srcImage = null;
			Bitmap destImage = new Bitmap(width, height);
			try
			{
				FileInfo finfo = new FileInfo(path);
				if (finfo.Exists)
				{
					FileStream fsrcImg = null;
					bool fileBusy = false;
					int tries = 0;
					// Retries every 10 ms while opening throws IOException, and gives up after 100
					// tries. A missing file and other exceptions go to the outer catch.
					while (true)
					{
						try
						{
							fsrcImg = finfo.OpenRead();
						}
						catch (FileNotFoundException)
						{
							throw;
						}
						catch (DirectoryNotFoundException)
						{
							throw;
						}
						catch (IOException)
						{
							if (++tries >= 100)
								throw;
							fileBusy = true;
						}
						if (!fileBusy)
							break;
						else
							Thread.Sleep(10);

						fileBusy = false;
					}

					// A GDI+ bitmap built on a stream needs that stream open. The copy made here
					// keeps no link to the stream, so fsrcImg can be closed.
					using (Bitmap streamImage = new Bitmap(fsrcImg))
					{
						srcImage = new Bitmap(streamImage);
					}
					fsrcImg.Close();
				}

				if (srcImage == null)
					return null;
				
				Graphics gc = Graphics.FromImage(destImage);
				gc.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				gc.Clear(backColor);

				/*
				 * 가로, 세로 중에 가장 큰 부분을 구한다.
				 */
				SizeF srcImgSize = new SizeF(srcImage.Width, srcImage.Height);
				SizeF resImgSize = new SizeF(width, height);
				float srcUnit = 0;
				float dstUnit = 0;
				bool isMaxLayout = false;

				float srcX = 0;
				float srcY = 0;
				float srcCropWidth = 0;
				float srcCropHeight = 0;

				// Source pixels per target pixel, horizontally and vertically. The layout flag
				// below decides which axis keeps the whole source extent.
				srcUnit = srcImgSize.Width / resImgSize.Width;
				dstUnit = srcImgSize.Height / resImgSize.Height;

				// Example: an 800x600 source into 100x100 gives units 8 and 6. With isMaxBase
				// false, the crop is a centred 600x600 square at srcX 100, which fills the target.
				// With isMaxBase true, the crop is 800x800 at srcY -100, so the full width is kept
				// and the crop runs past the source top and bottom.
				if (isMaxBase)
					isMaxLayout = srcUnit < dstUnit;
				else
					isMaxLayout = !(srcUnit < dstUnit);

				
				srcCropWidth = isMaxLayout ? (srcImgSize.Height / resImgSize.Height) * resImgSize.Width : srcImgSize.Width;
				srcCropHeight = isMaxLayout ? srcImgSize.Height : (srcImgSize.Width / resImgSize.Width) * resImgSize.Height;
				srcX = isMaxLayout ? ((srcImgSize.Width - srcCropWidth) / 2) : 0;
				srcY = isMaxLayout ? 0 : ((srcImgSize.Height - srcCropHeight)/2);

				gc.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
				RectangleF cropArea = new RectangleF(srcX, srcY , srcCropWidth, srcCropHeight);
				gc.DrawImage(srcImage, new RectangleF(0, 0, width, height), cropArea, GraphicsUnit.Pixel);
				gc.Dispose();
			}
			catch (Exception)
			{
			}

			return destImage;
		}

		/// <summary>
		/// Same crop and scale as the file-based GetPicture, but with three ways to read the
		/// source. A ".ucx" extension is read through PictureManager's stream; the comparison is
		/// case-sensitive. Other recognised image files load directly. Anything else falls back to
		/// the localized "photo_none" image. It has no open-retry loop.
		/// </summary>
		internal static Bitmap GetDorverixPicture(string path, int width, int height,
			Color backColor, bool isMaxBase, out Bitmap srcImage)
		{
			srcImage = null;
			Bitmap destImage = new Bitmap(width, height);
			try
			{
				FileInfo finfo = new FileInfo(path);
				if (finfo.Exists)
				{
                    if (finfo.Extension == ".ucx")
					{
						// Both the stream and the temporary bitmap are disposed here, so srcImage
						// must be a copy.
						using (var stream = PictureManager.DorverixImageStream(path))
						using (Bitmap streamImage = new Bitmap(stream))
						{
							srcImage = new Bitmap(streamImage);
						}
					}
					else
					{
						if (ImageUtils.IsImageFile(finfo.FullName))
							srcImage = new Bitmap(finfo.FullName);
						else
							srcImage = (Bitmap)Localizer.Active.GetImage("photo_none");
					}
				}

				if (srcImage == null)
					return null;
				
				Graphics gc = Graphics.FromImage(destImage);
				gc.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				gc.Clear(backColor);

				/*
				 * 가로, 세로 중에 가장 큰 부분을 구한다.
				 */
				SizeF srcImgSize = new SizeF(srcImage.Width, srcImage.Height);
				SizeF resImgSize = new SizeF(width, height);
				float srcUnit = 0;
				float dstUnit = 0;
				bool isMaxLayout = false;

				float srcX = 0;
				float srcY = 0;
				float srcCropWidth = 0;
				float srcCropHeight = 0;

				srcUnit = srcImgSize.Width / resImgSize.Width;
				dstUnit = srcImgSize.Height / resImgSize.Height;

				if (isMaxBase)
					isMaxLayout = srcUnit < dstUnit;
				else
					isMaxLayout = !(srcUnit < dstUnit);

				
				srcCropWidth = isMaxLayout ? (srcImgSize.Height / resImgSize.Height) * resImgSize.Width : srcImgSize.Width;
				srcCropHeight = isMaxLayout ? srcImgSize.Height : (srcImgSize.Width / resImgSize.Width) * resImgSize.Height;
				srcX = isMaxLayout ? ((srcImgSize.Width - srcCropWidth) / 2) : 0;
				srcY = isMaxLayout ? 0 : ((srcImgSize.Height - srcCropHeight)/2);

				gc.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
				RectangleF cropArea = new RectangleF(srcX, srcY , srcCropWidth, srcCropHeight);
				gc.DrawImage(srcImage, new RectangleF(0, 0, width, height), cropArea, GraphicsUnit.Pixel);
				gc.Dispose();
			}
			catch (Exception)
			{
			}

			return destImage;
		}

		/// <summary>
		/// Crops and scales an in-memory bitmap with the same rules as GetPicture. It uses the
		/// default interpolation mode rather than HighQualityBicubic. A null source returns null,
		/// and srcImage is left for the caller to dispose.
		/// </summary>
		internal static Bitmap GetPicture(int width, int height, Color backColor, bool isMaxBase, Bitmap srcImage)
		{
			Bitmap destImage = new Bitmap(width, height);
			try
			{
				if (srcImage == null)
					return null;
				
				Graphics gc = Graphics.FromImage(destImage);
				gc.Clear(backColor);

				/*
				 * 가로, 세로 중에 가장 큰 부분을 구한다.
				 */
				SizeF srcImgSize = new SizeF(srcImage.Width, srcImage.Height);
				SizeF resImgSize = new SizeF(width, height);
				float srcUnit = 0;
				float dstUnit = 0;
				bool isMaxLayout = false;

				float srcX = 0;
				float srcY = 0;
				float srcCropWidth = 0;
				float srcCropHeight = 0;

				srcUnit = srcImgSize.Width / resImgSize.Width;
				dstUnit = srcImgSize.Height / resImgSize.Height;

				if (isMaxBase)
					isMaxLayout = srcUnit < dstUnit;
				else
					isMaxLayout = !(srcUnit < dstUnit);

				
				srcCropWidth = isMaxLayout ? (srcImgSize.Height / resImgSize.Height) * resImgSize.Width : srcImgSize.Width;
				srcCropHeight = isMaxLayout ? srcImgSize.Height : (srcImgSize.Width / resImgSize.Width) * resImgSize.Height;
				srcX = isMaxLayout ? ((srcImgSize.Width - srcCropWidth) / 2) : 0;
				srcY = isMaxLayout ? 0 : ((srcImgSize.Height - srcCropHeight)/2);

				gc.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
				RectangleF cropArea = new RectangleF(srcX, srcY , srcCropWidth, srcCropHeight);
				gc.DrawImage(srcImage, new RectangleF(0, 0, width, height), cropArea, GraphicsUnit.Pixel);
				gc.Dispose();
			}
			catch (Exception)
			{
			}

			return destImage;
		}

        /// <summary>
        /// Returns a blank bitmap of the current icon size unless the extension resolves to an
        /// icon. A null ext throws on ToLower inside the try and is logged, and the blank bitmap is
        /// returned.
        /// </summary>
        internal static Bitmap GetFileExtImage(string ext)
        {
            Bitmap result = new Bitmap(UIUtils.GetIconSize(), UIUtils.GetIconSize());

            try
            {
                // Lowercased and dotted to match the table's keys. For example, "PDF" becomes
                // ".pdf".
                ext = "." + ext.ToLower();

                if (!iconList.ContainsKey(ext))
                    return result;

                string keyStr = iconList[ext].ToString();

                if (string.IsNullOrEmpty(keyStr))
                    return result;

                bool isSilver = UIUtils.IsSilverMode;
                Icon icon = null;

                // The silver-mode flag is passed through to the icon extraction. A null icon
                // leaves the blank bitmap as the result.
                icon = Dorverix.Windows.Win32.ExtractIconFromFile(keyStr, isSilver);
                if (icon != null)
                {
                    result = icon.ToBitmap();
                    icon.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogUtil.ERROR(ex.ToString());
            }

            return result;
        }

		/// <summary>
		/// Progress Bar를 그리는 함수
		/// </summary>
		/// <param name="gc">그릴 Graphic 객체</param>
		/// <param name="bounds">그려질 Rectangle 객체</param>
		/// <param name="value">위치</param>
		public static void DrawProgressBar(Graphics gc, Rectangle bounds, int max, int value)
		{
			Rectangle region = bounds;
			Color bgcolor, brdLtcolor, brdTcolor, brdRcolor, brdBcolor, pbarColor;
			// Both branches read the same SkinColors entries, so the theme does not change the
			// colours drawn.
			switch (SkinUtil.MainTheme)
			{
				case MainTheme.Silver_White:
					bgcolor = SkinUtil.SkinColors.ActiveProgressBarBack;
					brdLtcolor = SkinUtil.SkinColors.ActiveProgressBarBorder;
					brdTcolor = SkinUtil.SkinColors.ActiveProgressBarBorder;
					brdRcolor = SkinUtil.SkinColors.ActiveProgressBarBorder;
					brdBcolor = SkinUtil.SkinColors.ActiveProgressBarBorder;
					pbarColor = SkinUtil.SkinColors.ActiveProgressBar;
					break;
				case MainTheme.Default:
				case MainTheme.Black:
				default:
					bgcolor = SkinUtil.SkinColors.ActiveProgressBarBack;
					brdLtcolor = SkinUtil.SkinColors.ActiveProgressBarBorder;
					brdTcolor = SkinUtil.SkinColors.ActiveProgressBarBorder;
					brdRcolor = SkinUtil.SkinColors.ActiveProgressBarBorder;
					brdBcolor = SkinUtil.SkinColors.ActiveProgressBarBorder;
					pbarColor = SkinUtil.SkinColors.ActiveProgressBar;
					break;
			}

			SolidBrush sBrush = new SolidBrush(bgcolor);
			using(sBrush)
			{
				gc.FillRectangle(sBrush, bounds);
			}

			// Right and Bottom are exclusive, so Right - 1 and Bottom - 1 are the last pixel
			// column and row. These lines therefore sit on the edge of bounds.
			Pen pen = new Pen(brdLtcolor);
			gc.DrawLine(pen, region.X, region.Y, region.Right - 1, region.Y);
			pen.Dispose();
			pen = new Pen(brdRcolor);
			gc.DrawLine(pen, region.Right - 1, region.Y, region.Right - 1, region.Bottom - 1);
			pen.Dispose();
			pen = new Pen(brdBcolor);
			gc.DrawLine(pen, region.X, region.Bottom - 1, region.Right - 1, region.Bottom - 1);
			pen.Dispose();
			pen = new Pen(brdTcolor);
			gc.DrawLine(pen, region.X, region.Y, region.X, region.Bottom - 1);
			pen.Dispose();

			// value 0 skips the division, so max may be 0 only when value is 0. value * (Width -
			// 2) is taken in long. Example: max 200, value 50 and a 102 px bar fill 50 * 100 /
			// 200 = 25 px.
			int length = value == 0 ? 0 : (int)((long)value * (region.Width - 2) / max);

			// Insets by one pixel on each side so the fill stays inside the border. This matches
			// the Width - 2 used for length.
			region.X += 1;
			region.Y += 1;
			region.Width -= 2;
			region.Height -= 2;
			sBrush = new SolidBrush(pbarColor);
			using (sBrush)
			{
				gc.FillRectangle(sBrush, region.X, region.Y, length, region.Height);
			}
		}
	}
}
