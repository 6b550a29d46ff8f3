using System;
using System.Data;

namespace Dorverix.CafeMessenger.Data
{
	/// <summary>
	/// One entry per user when ordering a contact list; Sequence ranks the user among sibling
	/// groups.
	/// </summary>
	public class UserSortData
	{
		#region [Property]
		/// <summary>
		/// 사용자 아이디
		/// </summary>
		public string UserID
		{
			get;
			set;
		}

		/// <summary>
		/// 사용자와 동등한 위치의 그룹 순서 값 
		/// </summary>
		public Int32 Sequence
		{
			get;
			set;
		}

		/// <summary>
		/// 사용자와 일치하는 DataTable Row
		/// </summary>
		public DataRow UserRow
		{
			get;
			set;
		}
		#endregion
	}
}
