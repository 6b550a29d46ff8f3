/*
 * Typed list of TinyFileInfo items kept in CollectionBase's InnerList, plus helpers that turn the
 * items into comma-joined or short summary text. Items are stored as given and duplicates are
 * allowed.
 */
using System;
using System.Collections;

using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.FileInfo;

namespace Dorverix.CafeMessenger.Data
{
	public sealed class TinyFileInfoCollection : CollectionBase
	{
		public TinyFileInfoCollection()
		{
		}
		public TinyFileInfo Add(TinyFileInfo item)
		{
			InnerList.Add(item);
			return item;
		}
		public void AddRange(TinyFileInfo[] items)
		{
			InnerList.AddRange(items);
		}
		public void Remove(TinyFileInfo item)
		{
			InnerList.Remove(item);
		}
		public bool Contains(TinyFileInfo item)
		{
			return InnerList.Contains(item);
		}
		public TinyFileInfo this[int i]
		{
			get
			{
				return (TinyFileInfo)InnerList[i];
			}
			set
			{
				InnerList[i] = value;
			}
		}
		/// <summary>
		/// Copies the items into a new array, so changes to that array do not reach the collection.
		/// </summary>
		public TinyFileInfo[] GetValues()
		{
			TinyFileInfo[] temp = new TinyFileInfo[InnerList.Count];
			InnerList.CopyTo(0, temp, 0, InnerList.Count);
			return temp;
		}
		public int IndexOf(object value)
		{
			return InnerList.IndexOf(value);
		}

		/// <summary>
		/// Joins each item's ToString with commas and no spaces; an empty collection gives an empty
		/// string.
		/// </summary>
		public override string ToString()
		{
			string[] strFileInfoArray = new string[this.Count];
			int i = 0;
			foreach (TinyFileInfo item in InnerList)
			{
				strFileInfoArray[i++] = item.ToString();
			}
			return string.Join(",", strFileInfoArray);
		}

		/// <summary>
		/// Three files whose first attachment name is "a.txt" give "a.txt 외 2개"; one file gives
		/// just its name, and none gives an empty string.
		/// </summary>
		public string GetFileName()
		{
			string fileDescription = string.Empty;
			if (this.Count > 1)
			{
				fileDescription = string.Format("{0} 외 {1}개", CoreUtils.GetAttachFileName(this[0].Name), this.Count - 1);
			}
			else if (this.Count == 1)
			{
				fileDescription = CoreUtils.GetAttachFileName(this[0].Name);
			}

			return fileDescription;
		}
		/// <summary>
		/// Uses the raw Name of each item, without the CoreUtils.GetAttachFileName step that
		/// GetFileName applies.
		/// </summary>
		public string GetAllFileName()
		{
			string[] strFileInfoArray = new string[this.Count];
			int i = 0;
			foreach (TinyFileInfo item in InnerList)
			{
				strFileInfoArray[i++] = item.Name;
			}
			return string.Join(",", strFileInfoArray);
		}
	}
}
