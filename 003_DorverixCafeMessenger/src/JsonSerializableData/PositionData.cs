using System.Collections.Generic;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	/// <summary>
	/// 직급별 불특정 사용자들의 간략한 정보
	/// </summary>
	public class PositionData
	{
		public string userId { get; set; }
		public string userName { get; set; }
		public string poz { get; set; }
		public string deptName { get; set; }
		public string tel { get; set; }
		public string mail { get; set; }
		public string biz { get; set; }

		/// <summary>
		/// Set only on entries inside PositionDataRapper.additionalPosition, pointing at the owning
		/// user.
		/// </summary>
		public string masterUserId { get; set; }	// PositionData.additionalPosition 을 구성하는 개체에 대해서만 설정...
		/// <summary>
		/// Zero when the connection name does not match the tree root.
		/// </summary>
		public int topGroupId { get; set; }			// Server.DataHelper.TreeRootId 와 동일한 접속 이름에 대해서 설정...
	}

	/// <summary>
	/// PositionData 래핑 전용 클래스
	/// </summary>
	public class PositionDataRapper
	{
		public List<PositionData> additionalPosition { get; set; }

		/// <summary>
		/// The list is created up front so an empty wrapper serializes as [] and callers can Add
		/// without a null check.
		/// </summary>
		public PositionDataRapper()
		{
			this.additionalPosition = new List<PositionData>();
		}
	}
}
