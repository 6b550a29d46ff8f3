using System.Collections.Generic;

using Dorverix.CafeMessenger.Common;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.Biz
{
	public partial interface IUserDbService
	{
		string DatabaseName { get; }
		bool HasUserDatabase { get; }
		UserData[] SelectUserListV2(int count);
		UserData SelectUser(string userId);		

		/// <summary>
		/// 사용자 데이터베이스를 생성함. 
		/// </summary>
		/// <param name="ignore">
		/// 생성하고자 하는 데이터베이스의 파일이 존재하는 경우 생성을 무시함.
		/// True : 기존 파일이 존재하는 경우 생성하지 않고 무시함.
		/// False : 기존 파일이 존재하는 경우 삭제후 다시 생성함.
		/// </param>
		/// <returns>
		/// 생성 성공 여부.
		/// 생성하고자 하는 Database 파일이 있으며, 무시하고자 할때는 False가 리턴됨.		
		/// </returns>
		bool CreateDataTable(bool ignore);

		/// <summary>
		/// 사용자 데이터베이스를 삭제함.
		/// </summary>
		/// <param name="backup">
		/// 데이터베이스를 백업할지 여부를 결정함.
		/// True : 백업함.
		/// False : 백업하지 않음.
		/// </param>
		void DbClear(bool backup);

		/// <summary>
		/// 사용자 리스트를 저장함.
		/// </summary>
		/// <param name="userList">사용자 리스트</param>
		/// <returns>Db에서 리턴됨 리턴코드</returns>
		int MergeUserList(UserData[] userList);

		/// <summary>
		/// 사용자를 삭제함.
		/// </summary>
		/// <param name="userId">사용자 아이디</param>
		/// <returns>
		/// Db에 기록된 사용자중에 해당 유저가 있을 경우 ture.
		/// 	해당 유저가 db에 없을 경우 false.
		/// </returns>
		bool DeleteUser(string userId);
	}

	public partial interface ITeamDbService
	{
		string DatabaseName { get; }
		bool HasTeamDatabase { get; }
		TeamData[] SelectTeamListV2(int count);
		TeamData SelectTeam(string teamId);

		/// <summary>
		/// 그룹(팀) 데이터베이스를 생성함. 
		/// </summary>
		/// <param name="ignore">
		/// 생성하고자 하는 데이터베이스의 파일이 존재하는 경우 생성을 무시함.
		/// True : 기존 파일이 존재하는 경우 생성하지 않고 무시함.
		/// False : 기존 파일이 존재하는 경우 삭제후 다시 생성함.
		/// </param>
		/// <returns>
		/// 생성 성공 여부.
		/// 생성하고자 하는 Database 파일이 있으며, 무시하고자 할때는 False가 리턴됨.		
		/// </returns>
		bool CreateDataTable(bool ignore);

		/// <summary>
		/// 그룹(팀) 데이터베이스를 삭제함.
		/// </summary>
		/// <param name="backup">
		/// 데이터베이스를 백업할지 여부를 결정함.
		/// True : 백업함.
		/// False : 백업하지 않음.
		/// </param>
		void DbClear(bool backup);

		/// <summary>
		/// 그룹 리스트를 저장함.
		/// </summary>
		/// <param name="teamList">그룹 리스트</param>
		/// <returns>Db에서 리턴됨 리턴코드</returns>
		int MergeTeamList(TeamData[] teamList);

		/// <summary>
		/// 그룹을 삭제함.
		/// </summary>
		/// <param name="teamId">그룹 아이디</param>
		/// <returns>
		/// Db에 기록된 사용자중에 해당 유저가 있을 경우 ture.
		/// 	해당 유저가 db에 없을 경우 false.
		/// </returns>
		bool DeleteTeam(string teamId);

		/// <summary>
		/// 그룹의 사용자 리스트를 저장함.
		/// </summary>
		/// <param name="teamId">그룹 아이디</param>
		/// <param name="memberList">그룹의 사용자 리스트</param>
		/// <returns>Db에서 리턴됨 리턴코드</returns>
		int MergeTeamMemberList(string teamId, TeamMemberData[] memberList);

		/// <summary>
		/// 해당 그룹의 맴버를 단건 삭제한다.
		/// </summary>
		/// <param name="teamId">대상 그룹 아이디</param>
		/// <param name="memberId">대상 맴버 아이디</param>
		void DeleteTeamMember(string teamId, string memberId);
	}

	public partial interface IChatDbService
	{
		string DatabaseName { get; }
		bool HasChatDatabase { get; }

		/// <summary>
		/// 대화 데이터베이스를 생성함. 
		/// </summary>
		/// <param name="ignore">
		/// 생성하고자 하는 데이터베이스의 파일이 존재하는 경우 생성을 무시함.
		/// True : 기존 파일이 존재하는 경우 생성하지 않고 무시함.
		/// False : 기존 파일이 존재하는 경우 삭제후 다시 생성함.
		/// </param>
		/// <returns>
		/// 생성 성공 여부.
		/// 생성하고자 하는 Database 파일이 있으며, 무시하고자 할때는 False가 리턴됨.		
		/// </returns>
		bool CreateDataTable(bool ignore);

		/// <summary>
		/// 대화 데이터베이스를 삭제함.
		/// </summary>
		/// <param name="backup">
		/// 데이터베이스를 백업할지 여부를 결정함.
		/// True : 백업함.
		/// False : 백업하지 않음.
		/// </param>
		void DbClear(bool backup);

		/// <summary>
		/// 채팅방 리스트를 저장함.
		/// </summary>
		/// <param name="roomList">채팅방 리스트</param>
		/// <returns>Db에서 리턴됨 리턴코드</returns>
		int MergeChatRoomList(ChatRoomData[] roomList);

		/// <summary>
		/// 대화 리스트를 저장함.
		/// </summary>
		/// <param name="roomId">대화가 속한 채팅방의 아이디</param>
		/// <param name="chatList">대화 리스트</param>
		/// <returns>Db에서 리턴됨 리턴코드</returns>
		int MergeChatList(string roomId, ChatData[] chatList);

		/// <summary>
		/// 채팅방을 조회함.
		/// </summary>
		/// <param name="roomId">채팅방 아이디</param>
		/// <returns>채팅방</returns>
		ChatRoomData SelectChatRoom(string roomId);

		/// <summary>
		/// 채팅방 리스트를 조회함.
		/// </summary>
		/// <param name="curRoomInx">마지막 채팅방의 인덱스(oid)</param>
		/// <param name="showRoomCount">조회할 채팅방 갯수</param>
		/// <returns>채팅방 리스트</returns>
		ChatRoomData[] SelectChatRoomList(int curRoomInx, int showRoomCount);


		/// <summary>
		/// 채팅방에 메세지가 갱신시, 채팅방이 기존 리스트에 맨 위에 노출되도록,
		/// 해당 채팅방의 마지막 대화 정보를 최신화 시킴.
		/// </summary>
		void UpdateLastChatData(ChatData chat);

		/// <summary>
		/// 채팅방에서 메세지를 읽은 경우, 마지막 대화 일련번호를 읽은 대화 일련번호에 등록.
		/// </summary>
		void UpdateReadChatSequence(string roomId, long readSeq);

		/// <summary>
		/// 채팅방 이름을 변경함.
		/// </summary>
		/// <param name="roomId">채팅방 아이디</param>
		/// <param name="roomName">설정 채팅방 이름</param>
		void UpdateChatRoomName(string roomId, string roomName);

		/// <summary>
		/// 채팅방의 즐겨찾기를 변경함.
		/// </summary>
		/// <param name="roomId">채팅방 아이디</param>
		/// <param name="favorite">즐겨찾기 On/Off 여부</param>
		void UpdateChatRoomFavorite(string roomId, int favorite);

		/// <summary>
		/// 채팅방에서 특정 사용자와의 대화 내용을 삭제함.
		/// </summary>
		/// <param name="roomId">채팅방 아이디</param>
		/// <param name="chatterId">대화자 아이디</param>
		void DeleteChatUser(string roomId, string chatterId);

		/// <summary>
		/// 채팅방을 삭제함.
		/// </summary>
		/// <param name="roomId">채팅방 아이디</param>
		/// <returns>채팅방 삭제 성공 여부</returns>
		bool DeleteChatRoom(string roomId);

		/// <summary>
		/// 채팅방들을 삭제함.
		/// </summary>
		/// <param name="roomIds">채팅방 아이디들</param>
		void DeleteChatRoom(string[] roomIds);

		/// <summary>
		/// 대화 리스트를 조회함.
		/// </summary>
		/// <param name="roomId">채팅방 아이디</param>
		/// <param name="curChatSeq">
		/// 경계가 되는 대화 리스트의 일련번호,
		/// 0은 채팅방의 마지막을 의미.
		/// </param>
		/// <param name="showChatCount">조회할 채팅 갯수</param>
		/// <param name="listDirec">
		/// 경계가 되는 대화 리스트의 일련번호를 기준으로 이전의 채팅방인지, 혹은 이후의 채팅방인지 결정.
		/// Before : 이전 리스트
		/// After : 이후 리스트</param>
		/// <returns>대화 리스트</returns>
		ChatData[] SelectChatListDesc(string roomId, long curChatSeq, int showChatCount, ChatListDirection listDirec);
		void Close();
	}

	/// <summary>
	/// Services kept in memory cover users and teams only; chat storage is not part of this set.
	/// </summary>
	public interface IMemoryDbService : IUserDbService, ITeamDbService
	{

	}

	/// <summary>
	/// A file-backed service must provide user, team and chat storage together.
	/// </summary>
	public interface IFileDbService : IUserDbService, ITeamDbService, IChatDbService
	{

	}

	#region Src for using data-mapper & dataset-converter
	/// <summary>
	/// Names and DDL for the single Users table, keyed by user Id.
	/// </summary>
	struct TB_USER
	{
		internal const string TABLE_NAME = "Users";
		internal const string COL_USER_ID = "Id";
		internal const string COL_USER_NAME = "Name";
		internal const string COL_NICK_NAME = "NickName";
		internal const string COL_JOB_TITLE = "JobTitle";
		internal const string COL_DEPARTMENT = "Department";
		internal const string COL_EMAIL = "Email";
		internal const string COL_PHONE_NUMBER = "PhoneNumber";
		internal const string COL_PROFILE_PICTURE = "ProfilePicture";
		internal const string COL_BACK_GROUND_IMAGE = "BackgroundImage";
		internal const string COL_ONLINE_INFO = "OnlineInfo";		
		internal const string COL_IS_DELETED = "IsDeleted";
		internal const string COL_CATEGORY = "Category";
		internal const string COL_SORT_ORDER = "SortOrder";


		public static string CreateTableSql()
		{
			var sb = new System.Text.StringBuilder();
			sb.AppendFormat("CREATE TABLE IF NOT EXISTS '{0}' (", TABLE_NAME);
			sb.AppendFormat("{0} TEXT PRIMARY KEY, ", COL_USER_ID);
			sb.AppendFormat("{0} TEXT, ", COL_USER_NAME);
			sb.AppendFormat("{0} TEXT, ", COL_NICK_NAME);
			sb.AppendFormat("{0} TEXT, ", COL_JOB_TITLE);
			sb.AppendFormat("{0} TEXT, ", COL_DEPARTMENT);
			sb.AppendFormat("{0} TEXT, ", COL_EMAIL);
			sb.AppendFormat("{0} TEXT, ", COL_PHONE_NUMBER);
			sb.AppendFormat("{0} TEXT, ", COL_PROFILE_PICTURE);
			sb.AppendFormat("{0} TEXT, ", COL_BACK_GROUND_IMAGE);
			sb.AppendFormat("{0} INTEGER, ", COL_ONLINE_INFO);			
			sb.AppendFormat("{0} INTEGER, ", COL_IS_DELETED);
			sb.AppendFormat("{0} INTEGER, ", COL_CATEGORY);
			sb.AppendFormat("{0} INTEGER ", COL_SORT_ORDER);
			sb.AppendFormat(") WITHOUT ROWID");
			return sb.ToString();
		}

		public static string[] CreateIndexSql()
		{
			var uxString = string.Format("CREATE UNIQUE INDEX IF NOT EXISTS '{0}_ux' ON '{0}'({1})", TABLE_NAME, COL_USER_ID);
			return new string[] { uxString };
		}

		public static string[] DropAllSql()
		{
			var sqlList = new List<string>
			{
				string.Format("DROP TABLE IF EXISTS '{0}'", TABLE_NAME),
				string.Format("DROP INDEX IF EXISTS '{0}_ux'", TABLE_NAME),
			};
			return sqlList.ToArray();
		}


	}

	/// <summary>
	/// Names and DDL for the single Teams table, keyed by team Id.
	/// </summary>
	struct TB_TEAM 
	{
		internal const string TABLE_NAME = "Teams";
		internal const string COL_TEAM_ID = "Id";
		internal const string COL_TEAM_NAME = "Name";
		internal const string COL_IS_DELETED = "IsDeleted";
		internal const string COL_CATEGORY = "Category";
		internal const string COL_SORT_ORDER = "SortOrder";


		public static string CreateTableSql()
		{
			var sb = new System.Text.StringBuilder();
			sb.AppendFormat("CREATE TABLE IF NOT EXISTS '{0}' (", TABLE_NAME);
			sb.AppendFormat("{0} TEXT PRIMARY KEY, ", COL_TEAM_ID);
			sb.AppendFormat("{0} TEXT, ", COL_TEAM_NAME);
			sb.AppendFormat("{0} INTEGER, ", COL_IS_DELETED);
			sb.AppendFormat("{0} INTEGER, ", COL_CATEGORY);
			sb.AppendFormat("{0} INTEGER ", COL_SORT_ORDER);
			sb.AppendFormat(") WITHOUT ROWID");
			return sb.ToString();
		}

		public static string[] CreateIndexSql()
		{
			var uxString = string.Format("CREATE UNIQUE INDEX IF NOT EXISTS '{0}_ux' ON '{0}'({1})", TABLE_NAME, COL_TEAM_ID);
			return new string[] { uxString };
		}

		public static string[] DropAllSql()
		{
			var sqlList = new List<string>
			{
				string.Format("DROP TABLE IF EXISTS '{0}'", TABLE_NAME),
				string.Format("DROP INDEX IF EXISTS '{0}_ux'", TABLE_NAME),
			};
			return sqlList.ToArray();
		}
	}

	/// <summary>
	/// Each team gets its own member table named Team_&lt;teamId&gt;, keyed by user Id, so a user
	/// appears at most once per team.
	/// </summary>
	struct TB_TEAM_MEMBER
	{
		internal const string TABLE_NAME = "Team_";
		internal const string COL_USER_ID = "UserId";
		internal const string COL_TEAM_ID = "TeamId";
		internal const string COL_ROLE = "Role";
		internal const string COL_IS_LEAVE = "IsLeave";
		internal const string COL_IS_DELETED = "IsDeleted";
		internal const string COL_CATEGORY = "Category";
		internal const string COL_SORT_ORDER = "SortOrder";


		/// <summary>
		/// The team Id is quote-doubled because it goes inside a quoted identifier. For example,
		/// team x'y gives Team_x''y. A null teamId leaves just Team_.
		/// </summary>
		public static string GetTeamMemberTableName(string teamId)
		{
			return TABLE_NAME + (teamId == null ? null : teamId.Replace("'", "''"));
		}

		public static string CreateTableSql(string teamId)
		{
			var sb = new System.Text.StringBuilder();
			sb.AppendFormat("CREATE TABLE IF NOT EXISTS '{0}' (", GetTeamMemberTableName(teamId));
			sb.AppendFormat("{0} TEXT PRIMARY KEY, ", COL_USER_ID);
			sb.AppendFormat("{0} TEXT, ", COL_TEAM_ID);
			sb.AppendFormat("{0} INTEGER, ", COL_ROLE);
			sb.AppendFormat("{0} INTEGER, ", COL_IS_LEAVE);
			sb.AppendFormat("{0} INTEGER, ", COL_IS_DELETED);
			sb.AppendFormat("{0} INTEGER, ", COL_CATEGORY);
			sb.AppendFormat("{0} INTEGER ", COL_SORT_ORDER);
			sb.AppendFormat(") WITHOUT ROWID");
			return sb.ToString();
		}

		public static string[] CreateIndexSql(string teamId)
		{
			var tableName = GetTeamMemberTableName(teamId);
			var uxString = string.Format("CREATE UNIQUE INDEX IF NOT EXISTS '{0}_ux' ON '{0}'({1})", tableName, COL_USER_ID);
			var ixString = string.Format("CREATE INDEX IF NOT EXISTS '{0}_ix' ON '{0}'({1})", tableName, COL_TEAM_ID);
			return new string[] { uxString, ixString };
		}

		/// <summary>
		/// The table and both of its indexes are named from the same table name, so all three go
		/// together.
		/// </summary>
		public static string[] DropAllSql(string teamId)
		{
			var tableName = GetTeamMemberTableName(teamId);
			var sqlList = new List<string>
			{
				string.Format("DROP TABLE IF EXISTS '{0}'", tableName),
				string.Format("DROP INDEX IF EXISTS '{0}_ux'", tableName),
				string.Format("DROP INDEX IF EXISTS '{0}_ix'", tableName),
			};
			return sqlList.ToArray();
		}
	}
	#endregion
}
