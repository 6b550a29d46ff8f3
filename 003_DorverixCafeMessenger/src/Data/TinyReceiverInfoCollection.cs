/*
 * Typed list of TinyReceiverInfo items kept in CollectionBase's InnerList, with helpers that
 * summarise message recipients. GetIsRead collapses the recipients' read flags into one status
 * code. GetReceiverName gives a short "first name and N others" text, and GetAllReceiverName lists
 * every recipient joined by commas, optionally with their positions. Duplicates are allowed.
 */
using System;
using System.Collections;

using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Data
{
	public sealed class TinyReceiverInfoCollection : CollectionBase
	{
		public TinyReceiverInfoCollection()
		{
		}

		public TinyReceiverInfo Add(TinyReceiverInfo item)
		{
			InnerList.Add(item);
			return item;
		}
		public void AddRange(TinyReceiverInfo[] items)
		{
			InnerList.AddRange(items);
		}
		public void Remove(TinyReceiverInfo item)
		{
			InnerList.Remove(item);
		}
		public bool Contains(TinyReceiverInfo item)
		{
			return InnerList.Contains(item);
		}
		public TinyReceiverInfo this[int i]
		{
			get
			{
				return (TinyReceiverInfo)InnerList[i];
			}
			set
			{
				InnerList[i] = value;
			}
		}
		/// <summary>
		/// Copies the items into a new array, so changes to that array do not reach the collection.
		/// </summary>
		public TinyReceiverInfo[] GetValues()
		{
			TinyReceiverInfo[] temp = new TinyReceiverInfo[InnerList.Count];
			InnerList.CopyTo(0, temp, 0, InnerList.Count);
			return temp;
		}
		public int IndexOf(object value)
		{
			return InnerList.IndexOf(value);
		}

		/// <summary>
		/// Joins each item's ToString with commas and no spaces.
		/// </summary>
		public override string ToString()
		{
			string[] strReceiverInfoArray = new string[this.Count];
			int i = 0;
			foreach (TinyReceiverInfo item in InnerList)
			{
				strReceiverInfoArray[i++] = item.ToString();
			}
			return string.Join(",", strReceiverInfoArray);
		}

		/// <summary>
		/// Returns 1 if every recipient has read, 0 if none has, and 2 if some have; with 3
		/// recipients and 1 read the result is 2. An empty collection gives 0 == 0, so it returns
		/// 1.
		/// </summary>
		public int GetIsRead()
		{
			int isRead = 0;
			int reservedCount = this.Count;
			int confirmedCount = 0;
			foreach (TinyReceiverInfo item in InnerList)
			{
				confirmedCount += item.IsRead ? 1 : 0;
			}
			isRead = (reservedCount == confirmedCount) ? 1 : (confirmedCount == 0) ? 0 : 2;
			return isRead;
		}

		/// <summary>
		/// With three recipients, first "Lee" with position "Manager", withPoz gives "Lee Manager 외
		/// 2명" and without it "Lee 외 2명"; one recipient gives just the name, and an empty
		/// collection gives an empty string.
		/// </summary>
		public string GetReceiverName(bool withPoz)
		{
			string receiverName = string.Empty;
			if (this.Count > 1)
			{
				receiverName = (withPoz) ? string.Format("{0} {1} 외 {2}명", this[0].Name, this[0].Position, this.Count-1)
					: string.Format("{0} 외 {1}명", this[0].Name, this.Count - 1);
			}
			else if (this.Count == 1)
			{
				receiverName = (withPoz) ? this[0].Name + " " + this[0].Position : this[0].Name;
			}
			return receiverName;
		}
		/// <summary>
		/// Every recipient's name, with its position after a space when withPoz is true, joined by
		/// commas.
		/// </summary>
		public string GetAllReceiverName(bool withPoz)
		{
			string[] strReceiverInfoArray = new string[this.Count];
			int i = 0;
			foreach (TinyReceiverInfo item in InnerList)
			{
				strReceiverInfoArray[i++] = (withPoz) ?  string.Format("{0} {1}", item.Name, item.Position) : item.Name;
			}
			return string.Join(",", strReceiverInfoArray);
		}

	}
}
