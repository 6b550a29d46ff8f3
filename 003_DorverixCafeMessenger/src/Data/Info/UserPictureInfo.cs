/*
 * Parses and formats a user picture descriptor of the form "file,size,date". It also derives a
 * local file name with the .ucx extension, prefixed by the update date. ToString writes the same
 * three fields in the order the constructor reads them.
 */
using System;
using System.IO;
using Dorverix.CafeMessenger.Core.Net;

namespace Dorverix.CafeMessenger.Data.Info
{
	public class UserPictureInfo
	{
		public const string DorverixExtension = ".ucx";

		public string FileName
		{
			get;
			private set;
		}

		public string UpdateDate
		{
			get;
			private set;
		}

		public int Size
		{
			get;
			private set;
		}

		/// <summary>
		/// The extension is replaced, or added if there is none, and the update date is put in
		/// front. FileName "me.png" with UpdateDate "v1" gives "v1_me.ucx".
		/// </summary>
		public string UCPictureName
		{
			get
			{
				if (string.IsNullOrEmpty(FileName))
					return string.Empty;

				string temp = FileName;
				if (temp.LastIndexOf('.') != -1)
					temp = temp.Substring(0, temp.LastIndexOf('.')) + DorverixExtension;
				else
					temp += DorverixExtension;

				return string.Format("{0}_{1}", UpdateDate, temp);
			}
		}

		public bool IsLocalPicture
		{
			get
			{
				if (string.IsNullOrEmpty(FileName) == false && File.Exists(FileName))
					return true;

				return false;
			}
		}

		/// <summary>
		/// Missing fields stay null. A size that does not parse is ignored and leaves Size at 0.
		/// </summary>
		public UserPictureInfo(string picStr)
		{
			if (string.IsNullOrEmpty(picStr) == false)
			{
				String[] str = picStr.Split(',');
				if (str.Length > 0)
					FileName = str[0];
				if (str.Length > 1)
				{
					try
					{
						Size = Int32.Parse(str[1]);
					}
					catch
					{ }
				}
				if (str.Length > 2)
					UpdateDate = str[2];
			}
		}

		/// <summary>
		/// This checks the path passed in, not this object's FileName. It is true only when the
		/// first comma field starts with "http:" or "https:", in any letter case.
		/// </summary>
		public bool IsURLPicture(string picPath)
		{
			if (string.IsNullOrEmpty(picPath))
				return false;

			string[] pathInfo = picPath.Split(',');
			if (pathInfo.Length == 0)
				return false;

			if (string.IsNullOrEmpty(pathInfo[0]) == false)
			{
				if (((pathInfo[0].ToUpper().StartsWith("HTTP:") || pathInfo[0].ToUpper().StartsWith("HTTPS:")) == true))
					return true;
			}
			return false;
		}

		public override string ToString()
		{
			return string.Format("{0},{1},{2}", FileName, Size, UpdateDate);
		}
	}
}
