/*
 * Keeps one owner's chat rooms and messages in a local SQLite file: a single Rooms table holds one
 * row per room, and each room's messages go in their own table named from the room id. Public
 * methods build SQL text by hand, doubling single quotes in string values, and pass it to the base
 * class's sync wrappers, which end up in the Internal* executors below. Each executor opens and
 * closes its own connection, so no connection is held between calls. CreateDataTable makes only
 * the Rooms table; the per-room chat tables are created on demand by the two merge methods before
 * any rows are written to them.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Newtonsoft.Json;

using Dorverix.CafeMessenger.Common;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Biz
{
	/// <summary>
	/// Supplies the SQLite-specific Internal* executors that the AbDbSyncher base class calls from
	/// its ExecuteNonQuerySync, ExecuteTransactionNonQuerySync and ExecuteReaderSync wrappers, and
	/// implements IChatDbService on top of those wrappers.
	/// </summary>
	public class SQLiteChatDbService : AbDbSyncher, IChatDbService
	{
		private const string ChatDbPassword = "<chat-db-password>";
		/// <summary>
		/// Full path of this owner's database file, fixed in the constructor; HasChatDatabase and
		/// DbClear both work on this path.
		/// </summary>
		public readonly string ChatDbFileFullName;
		public string DatabaseName { get; private set; }
		public bool HasChatDatabase { get { return File.Exists(ChatDbFileFullName); } }

		/// <summary>
		/// An empty rootPath falls back to CoreUtils.RootPath. For example, rootPath "C:\App" and
		/// ownerId "u1" give the folder C:\App\ChatDb and the file C:\App\ChatDb\CHAT_u1.db. The
		/// folder is created here, but the file is not; SQLite creates it on the first open.
		/// </summary>
		public SQLiteChatDbService(string ownerId, string rootPath)
		{
			// A null or empty ownerId throws because the owner id is the only part of the file
			// name that separates one owner's database from another's.
			if (string.IsNullOrEmpty(ownerId)) { 
				throw new ArgumentNullException("[ChatDbService.ChatDbService] ownerId can not be Empty!"); 
			}

			if (string.IsNullOrEmpty(rootPath)) {
				rootPath = CoreUtils.RootPath;
			}
			this.DatabaseName = "CHAT_" + ownerId;
			string dbFolderPath = string.Format("{0}\\ChatDb", rootPath);
			if (!Directory.Exists(dbFolderPath)) {
				Directory.CreateDirectory(dbFolderPath);
			}
			this.ChatDbFileFullName = string.Format("{0}\\{1}.db", dbFolderPath, this.DatabaseName);
			this.ConnectionString = string.Format("Data Source={0}", ChatDbFileFullName);
		}

		/// <summary>
		/// Turns a content value into text that can go inside a single-quoted SQL literal. Strings
		/// pass through unchanged, and any other object is serialized to JSON first. For example,
		/// the string it's becomes it''s. A null argument is not a string, so it goes to the
		/// serializer, which produces the text null.
		/// </summary>
		private string ConvertToDbData(object contents)
		{
			string databaseData = string.Empty;
			if (contents is string) {
				databaseData = contents as string;
			}
			else {
				databaseData = JsonConvert.SerializeObject(contents);
			}

			// replace single-quotes to double single-quotes
			databaseData = databaseData.Replace("'", "''");

			return databaseData;
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside '...' in the SQL text. A null stays
		/// null, and the formatting calls then print it as nothing, so it is stored as an empty
		/// string between the quotes.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Returns the row count reported by ExecuteNonQuery, or -1 after logging if opening the
		/// connection or running the statement throws.
		/// </summary>
		protected override int InternalExecuteNonQuery(string sql)
		{
			try {
				using (var connection = new SQLiteConnection(this.ConnectionString)) {
					connection.Open();
					var command = new SQLiteCommand(sql, connection);
					return command.ExecuteNonQuery();
				}
			} catch (Exception e) {
				LogUtil.DLog.ERROR("[SQLiteDataMapper.InternalExecuteNonQuery] {0}", e);
				return -1;
			}
		}

		/// <summary>
		/// Runs every statement in one transaction on one connection and returns true only after
		/// Commit. If any statement throws, the earlier ones are rolled back and false is returned.
		/// A rollback failure is logged but does not change the result.
		/// </summary>
		protected override bool InternalExecuteTransactionNonQuerySync(string[] sqls)
		{
			Boolean isSuccess = false;
			SQLiteConnection connection = null;
			SQLiteTransaction transaction = null;
			SQLiteCommand command = null;
			try {
				connection = new SQLiteConnection(this.ConnectionString);
				connection.Open();
				transaction = connection.BeginTransaction();
				command = connection.CreateCommand();
				command.Transaction = transaction;

				foreach (var sql in sqls) {
					command.CommandText = sql;
					command.ExecuteNonQuery();
				}
				transaction.Commit();
				isSuccess = true;

			} catch (Exception e) {
				LogUtil.DLog.ERROR("[SQLiteChatDbServie.InternalExecuteTransactionNonQuerySync] {0}", e);
				if (transaction != null) {
					try {
						transaction.Rollback();
					} catch (Exception ee) {
						LogUtil.DLog.ERROR("[SQLiteChatDbServie.InternalExecuteTransactionNonQuerySync] Transaction rollback failed! {0}", ee);
					} finally {
						transaction.Dispose();
					}
				}

			} finally {
				if (command != null) {
					command.Dispose();
				}
				if (transaction != null) {
					transaction.Dispose();
				}
				// An error while closing is logged and written to the console instead of being
				// thrown, so the caller still gets isSuccess.
				if (connection != null) {
					try {
						connection.Close();
					} catch (Exception ee) {
						LogUtil.DLog.ERROR("[SQLiteChatDbServie.InternalExecuteTransactionNonQuerySync] Closing connection failed! {0}", ee);
						Console.WriteLine("");
						Console.WriteLine("Error: {0}", ee.ToString());
					}
					finally {
						connection.Dispose();
					}
				}
			}

			return isSuccess;
		}

		/// <summary>
		/// Copies the reader's result into a detached DataTable so the rows remain usable after the
		/// connection is disposed. Columns are built from the schema table's ColumnName and
		/// DataType, and each row is copied by column name. The method returns an empty table when
		/// no rows match and null when the query throws, for example when the table is missing.
		/// </summary>
		protected override DataTable InternalExecuteReader(string sql)
		{
			// Does not support blob Stream
			try {
				using (var connection = new SQLiteConnection(this.ConnectionString)) {
					connection.Open();
					var command = new SQLiteCommand(sql, connection);
					var reader = command.ExecuteReader();
					var dt = new DataTable();
					var schemaTable = reader.GetSchemaTable();
					foreach (DataRow dataRow in schemaTable.Rows) {
						dt.Columns.Add((string)dataRow["ColumnName"], (Type)dataRow["DataType"]);
					}

					if (reader.HasRows) {
						while (reader.Read()) {
							var dataRow = dt.NewRow();
							foreach (DataColumn dataColumn in dt.Columns) {
								dataRow[dataColumn] = reader[dataColumn.ColumnName];
							}
							dt.Rows.Add(dataRow);
						}
					}
					return dt;
				}
			} catch (Exception e) {
				LogUtil.DLog.ERROR("[SQLiteDataMapper.InternalExecuteNonQuery] {0}", e);
				return null;
			}
		}

		/// <summary>
		/// Returns the first column of the first row, or null after logging on failure.
		/// </summary>
		protected override object InternalExecuteScalar(string sql)
		{
			try {
				using (var connection = new SQLiteConnection(this.ConnectionString)) {
					connection.Open();
					var command = new SQLiteCommand(sql, connection);
					return command.ExecuteScalar();
				}
			} catch (Exception e) {
				LogUtil.DLog.ERROR("[SQLiteDataMapper.InternalExecuteNonQuery] {0}", e);
				return null;
			}
		}

		/// <summary>
		/// With ignore set and the file already present, the method returns false and touches
		/// nothing. Otherwise it creates the Rooms table and its two indexes in one transaction.
		/// Because every statement uses IF NOT EXISTS, existing tables and their rows are kept.
		/// </summary>
		public bool CreateDataTable(bool ignore)
		{
			if (ignore && HasChatDatabase) {
				return false;
			}

			var sqlList = new List<string>();
			sqlList.Add(TB_ROOM.CreateTableSql());
			sqlList.AddRange(TB_ROOM.CreateIndexSql());

			return this.ExecuteTransactionNonQuerySync(sqlList.ToArray());
		}

		/// <summary>
		/// When backup is true, the file is renamed to the same path plus .bak, replacing any older
		/// backup; otherwise the file is deleted. Errors, such as the file being locked, are logged
		/// as warnings and not thrown.
		/// </summary>
		public void DbClear(bool backup)
		{
			try {
				if (File.Exists(ChatDbFileFullName)) {
					if (backup) {
						string databaseBackupPath = this.ChatDbFileFullName + ".bak";
						if (File.Exists(databaseBackupPath)) {
							File.Delete(databaseBackupPath);
						}
						File.Move(ChatDbFileFullName, databaseBackupPath);

					} else {
						File.Delete(ChatDbFileFullName);
					}
				}
			} catch (Exception e) {
				LogUtil.DLog.WARN("[SQLiteChatDbService.DbClear] Chat Database File Delete Fail!! {0}", e);
			}
		}

		/// <summary>
		/// Upserts every room in a single multi-row INSERT OR REPLACE statement. Because Id is the
		/// primary key, a room that already exists has its whole row replaced, and ReadChatSequence
		/// is written as 0 for every merged room. Each room's chat table and index are created
		/// first in a separate transaction, so later MergeChatList and SelectChatListDesc calls
		/// find them. A null list throws inside the try and returns -3.
		/// </summary>
		public int MergeChatRoomList(ChatRoomData[] roomList)
		{
			try
			{
				var roomSql = new StringBuilder();
				roomSql.AppendFormat("INSERT OR REPLACE INTO '{0}' ", TB_ROOM.TABLE_NAME);
				roomSql.AppendFormat("({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}) ", TB_ROOM.COL_ROOM_ID, TB_ROOM.COL_ROOM_NAME
					, TB_ROOM.COL_LAST_CHAT_SEQUENCE, TB_ROOM.COL_LAST_CHAT_CONTENT, TB_ROOM.COL_LAST_CHAT_DATE, TB_ROOM.COL_CHATTER_COUNT
					, TB_ROOM.COL_ENTERED_SEQUENCE, TB_ROOM.COL_NEW_CHAT_COUNT, TB_ROOM.COL_FAVORITE, TB_ROOM.COL_READ_CHAT_SEQUENCE);
				roomSql.AppendFormat("VALUES ");

				var memberSqlList = new List<string>();

				// bFlag places the comma separator only between value tuples, so three rooms give
				// (..), (..), (..).
				bool bFlag = false;
				foreach (var room in roomList)
				{
					if (!bFlag) {
						bFlag = true;
					} else {
						roomSql.Append(", ");
					}

					roomSql.AppendFormat("('{0}', '{1}', {2}, '{3}', '{4}', '{5}', {6}, {7}, {8}, {9})",
						EscapeSqlText(room.roomId), EscapeSqlText(room.roomName), room.lastChatSequence, ConvertToDbData(room.lastChatContent), EscapeSqlText(room.lastChatTime),
						room.chatterCount, room.enteredSequence, room.newChatCount, room.favorite ? 1 : 0, 0);


					memberSqlList.Add(TB_CHAT.CreateTableSql(room.roomId));
					memberSqlList.Add(TB_CHAT.CreateIndexSql(room.roomId));
				}

				// The result of the table-creation transaction is ignored. The returned code comes
				// only from the room insert.
				this.ExecuteTransactionNonQuerySync(memberSqlList.ToArray());
				var resultCode = this.ExecuteNonQuerySync(roomSql.ToString());
				return resultCode;
			}
			catch(Exception e)
			{
				LogUtil.DLog.WARN("[SQLiteChatDbService.MergeChatRoomList] {0}", e);
				return -3;
			}
		}

		/// <summary>
		/// A null or empty list returns 0 before the database is touched. The roomId argument
		/// chooses the target table, and each chat's own roomId fills the RoomId column, so the two
		/// are not checked against each other. Any exception returns -3.
		/// </summary>
		public int MergeChatList(string roomId, ChatData[] chatList)
		{
			if (chatList == null || chatList.Length == 0) {
				return 0;
			}

			try
			{
				// Creates the room's chat table and index if they are missing, so messages can be
				// merged for a room that MergeChatRoomList never saw.
				this.ExecuteTransactionNonQuerySync(new string[] { TB_CHAT.CreateTableSql(roomId), TB_CHAT.CreateIndexSql(roomId) });
				var chatSql = new StringBuilder();
				chatSql.AppendFormat("INSERT OR REPLACE INTO '{0}' ", TB_CHAT.GetChatTableName(roomId));
				chatSql.AppendFormat("({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}) ", TB_CHAT.COL_CHAT_ID, TB_CHAT.COL_CHAT_SEQUENCE, TB_CHAT.COL_ROOM_ID
					, TB_CHAT.COL_CHATTER_ID, TB_CHAT.COL_CHATTER_INFO, TB_CHAT.COL_CHAT_TYPE, TB_CHAT.COL_CHAT_CONTENT, TB_CHAT.COL_CHAT_DATE);
				chatSql.AppendFormat("VALUES ");

				bool bFlag = false;
				foreach (var chat in chatList)
				{
					if (!bFlag) {
						bFlag = true;
					} else {
						chatSql.Append(", ");
					}
					chatSql.AppendFormat("('{0}', {1}, '{2}', '{3}', '{4}', {5}, '{6}', '{7}') ", EscapeSqlText(chat.chatId), chat.chatSequence, EscapeSqlText(chat.roomId)
					        , EscapeSqlText(chat.chatterId), EscapeSqlText(chat.chatterInfo), chat.chatType, ConvertToDbData(chat.chatContent), EscapeSqlText(chat.chatTime));
				}

				int resultCode = this.ExecuteNonQuerySync(chatSql.ToString());
				return resultCode;
			}
			catch(Exception e)
			{
				LogUtil.DLog.WARN("[SQLiteChatDbService.MergeChatList] {0}", e);
				return -3;
			}
		}

		/// <summary>
		/// Returns null when no row has this id or when the read fails; otherwise maps the first
		/// matching row.
		/// </summary>
		public ChatRoomData SelectChatRoom(string roomId)
		{
			var roomSql = new StringBuilder();
			roomSql.AppendFormat("SELECT * FROM '{0}' ", TB_ROOM.TABLE_NAME );
			roomSql.AppendFormat("WHERE {0} = '{1}'", TB_ROOM.COL_ROOM_ID, EscapeSqlText(roomId));

			ChatRoomData data = null;
			DataTable resultTable = this.ExecuteReaderSync(roomSql.ToString());
			if (resultTable != null && resultTable.Rows.Count > 0)
			{
				var row = resultTable.Rows[0];
				data = new ChatRoomData() {
					roomId = ParseUtils.ParseToString(row[TB_ROOM.COL_ROOM_ID]),
					roomName = ParseUtils.ParseToString(row[TB_ROOM.COL_ROOM_NAME]),
					lastChatSequence = ParseUtils.ParseToInt64(row[TB_ROOM.COL_LAST_CHAT_SEQUENCE]),
					lastChatContent = ParseUtils.ParseToString(row[TB_ROOM.COL_LAST_CHAT_CONTENT]),
					lastChatTime = ParseUtils.ParseToString(row[TB_ROOM.COL_LAST_CHAT_DATE]),
					chatterCount = ParseUtils.ParseToInt32(row[TB_ROOM.COL_CHATTER_COUNT]),
					enteredSequence = ParseUtils.ParseToInt64(row[TB_ROOM.COL_ENTERED_SEQUENCE]),
					newChatCount = ParseUtils.ParseToInt32(row[TB_ROOM.COL_NEW_CHAT_COUNT]),
					favorite = ParseUtils.ParseToBool(row[TB_ROOM.COL_FAVORITE]),
					readSequence = ParseUtils.ParseToInt64(row[TB_ROOM.COL_READ_CHAT_SEQUENCE])
				};
			}
			return data;                
		}

		/// <summary>
		/// Returns rows in room Id order after skipping curRoomInx of them, at most showRoomCount of them.
		/// Returns an empty array, never null, when nothing is read.
		/// </summary>
		public ChatRoomData[] SelectChatRoomList(int curRoomInx, int showRoomCount)
		{
			var roomSql = new StringBuilder();
			// The format placeholders are out of order: {3} is the sort column, {2} the LIMIT and
			// {1} the OFFSET. For example, curRoomInx 20 and showRoomCount 10 return the 21st to
			// 30th rooms by Id.
			roomSql.AppendFormat("SELECT * FROM '{0}' ORDER BY {3} LIMIT {2} OFFSET {1}", TB_ROOM.TABLE_NAME, curRoomInx, showRoomCount, TB_ROOM.COL_ROOM_ID);

			ChatRoomData data = null;
			List<ChatRoomData> datalist = new List<ChatRoomData>();
			DataTable resultTable = this.ExecuteReaderSync(roomSql.ToString());
			if (resultTable != null && resultTable.Rows.Count > 0)
			{
				foreach (DataRow row in resultTable.Rows) {
					data = new ChatRoomData() {
						roomId = ParseUtils.ParseToString(row[TB_ROOM.COL_ROOM_ID]),
						roomName = ParseUtils.ParseToString(row[TB_ROOM.COL_ROOM_NAME]),
						lastChatSequence = ParseUtils.ParseToInt64(row[TB_ROOM.COL_LAST_CHAT_SEQUENCE]),
						lastChatContent = ParseUtils.ParseToString(row[TB_ROOM.COL_LAST_CHAT_CONTENT]),
						lastChatTime = ParseUtils.ParseToString(row[TB_ROOM.COL_LAST_CHAT_DATE]),
						chatterCount = ParseUtils.ParseToInt32(row[TB_ROOM.COL_CHATTER_COUNT]),
						enteredSequence = ParseUtils.ParseToInt64(row[TB_ROOM.COL_ENTERED_SEQUENCE]),
						newChatCount = ParseUtils.ParseToInt32(row[TB_ROOM.COL_NEW_CHAT_COUNT]),
						favorite = ParseUtils.ParseToBool(row[TB_ROOM.COL_FAVORITE]),
						readSequence = ParseUtils.ParseToInt64(row[TB_ROOM.COL_READ_CHAT_SEQUENCE])
					};

					datalist.Add(data);
				}
			}

			return datalist.ToArray();      
		}

		/// <summary>
		/// Overwrites the room's last-chat content, date and sequence with this message's values,
		/// using chat.roomId to find the room. If no room row has that id, nothing changes and no
		/// error is raised.
		/// </summary>
		public void UpdateLastChatData(ChatData chat)
		{
			var updateSql = new StringBuilder();
			updateSql.AppendFormat("UPDATE '{0}' ", TB_ROOM.TABLE_NAME);
			updateSql.AppendFormat("SET {0} = '{1}' ", TB_ROOM.COL_LAST_CHAT_CONTENT, ConvertToDbData(chat.chatContent));
			updateSql.AppendFormat(", {0}= '{1}'", TB_ROOM.COL_LAST_CHAT_DATE, EscapeSqlText(chat.chatTime));
			updateSql.AppendFormat(", {0}= {1} ", TB_ROOM.COL_LAST_CHAT_SEQUENCE, chat.chatSequence);
			updateSql.AppendFormat("WHERE {0} = '{1}'", TB_ROOM.COL_ROOM_ID, EscapeSqlText(chat.roomId));
			ExecuteNonQuerySync(updateSql.ToString());
		}

		public void UpdateReadChatSequence(string roomId, long readSeq)
		{
			var updateSql = new StringBuilder();
			updateSql.AppendFormat("UPDATE '{0}' ", TB_ROOM.TABLE_NAME);
			// The sequence is written as a quoted literal, and SQLite's INTEGER column affinity
			// stores such numeric text as an integer.
			updateSql.AppendFormat("SET {0} = '{1}' ", TB_ROOM.COL_READ_CHAT_SEQUENCE, readSeq);
			updateSql.AppendFormat("WHERE {0} = '{1}'", TB_ROOM.COL_ROOM_ID, EscapeSqlText(roomId));
			ExecuteNonQuerySync(updateSql.ToString());
		}

		public void UpdateChatRoomName(string roomId, string roomName)
		{
			var updateSql = new StringBuilder();
			updateSql.AppendFormat("UPDATE '{0}' ", TB_ROOM.TABLE_NAME);
			updateSql.AppendFormat("SET {0} = '{1}' ", TB_ROOM.COL_ROOM_NAME, EscapeSqlText(roomName));
			updateSql.AppendFormat("WHERE {0} = '{1}'", TB_ROOM.COL_ROOM_ID, EscapeSqlText(roomId));
			ExecuteNonQuerySync(updateSql.ToString());
		}

		public void UpdateChatRoomFavorite(string roomId, int favorite)
		{
			var updateSql = new StringBuilder();
			updateSql.AppendFormat("UPDATE '{0}' ", TB_ROOM.TABLE_NAME);
			// The int is written as given; MergeChatRoomList stores favorite as 1 or 0, which is
			// the form read back through ParseToBool.
			updateSql.AppendFormat("SET {0} = {1} ", TB_ROOM.COL_FAVORITE, favorite);
			updateSql.AppendFormat("WHERE {0} = '{1}'", TB_ROOM.COL_ROOM_ID, EscapeSqlText(roomId));
			ExecuteNonQuerySync(updateSql.ToString());
		}

		/// <summary>
		/// Deletes the room row and drops its chat table and index in one transaction, returning
		/// whether it committed. The drops use IF EXISTS, so a room with no chat table can still be
		/// deleted.
		/// </summary>
		public bool DeleteChatRoom(string roomId)
		{
			var sqlList = new List<string>();
			sqlList.Add(string.Format("DELETE FROM '{0}' WHERE {1} = '{2}'", TB_ROOM.TABLE_NAME, TB_ROOM.COL_ROOM_ID, EscapeSqlText(roomId)));
			sqlList.AddRange(TB_CHAT.DropAllSql(roomId));

			return this.ExecuteTransactionNonQuerySync(sqlList.ToArray());
		}

		/// <summary>
		/// Each room is deleted in its own transaction and the results are ignored, so a failure on
		/// one room does not stop the rest. A null array throws.
		/// </summary>
		public void DeleteChatRoom(string[] roomIds)
		{
			foreach (var roomId in roomIds) {
				DeleteChatRoom(roomId);
			}
		}

		public void DeleteChatUser(string roomId, string chatterId)
		{
			// N/A
		}

		/// <summary>
		/// Before selects Sequence &lt;= curChatSeq and After selects Sequence &gt;= curChatSeq;
		/// both include the boundary, and any other direction adds no filter. Rows always come
		/// newest first. With sequences 1 to 10, curChatSeq 5 and showChatCount 3, Before gives 5,
		/// 4, 3 and After gives 10, 9, 8.
		/// </summary>
		public ChatData[] SelectChatListDesc(string roomId, long curChatSeq, int showChatCount, ChatListDirection listDirec)
		{
			var chatSql = new StringBuilder();
			chatSql.AppendFormat("SELECT * FROM '{0}' ", TB_CHAT.GetChatTableName(roomId));
			switch (listDirec) {
			case ChatListDirection.Before:
				chatSql.AppendFormat("WHERE {0} <= {1} ", TB_CHAT.COL_CHAT_SEQUENCE, curChatSeq);
				break;
			case ChatListDirection.After:
				chatSql.AppendFormat("WHERE {0} >= {1} ", TB_CHAT.COL_CHAT_SEQUENCE, curChatSeq);
				break;
			}

			chatSql.AppendFormat("ORDER BY {0} DESC ", TB_CHAT.COL_CHAT_SEQUENCE);
			chatSql.AppendFormat("LIMIT {0}", showChatCount);

			ChatData data = null;
			List<ChatData> datalist = new List<ChatData>();
			// This calls InternalExecuteReader directly rather than going through
			// ExecuteReaderSync like the other selects. A missing chat table makes the reader
			// return null, which yields an empty array.
			DataTable resultTable = this.InternalExecuteReader(chatSql.ToString());
			if (resultTable != null && resultTable.Rows.Count > 0) {
				foreach (DataRow row in resultTable.Rows) {
					data = new ChatData() {
						chatId = ParseUtils.ParseToString(row[TB_CHAT.COL_CHAT_ID]),
						chatSequence = ParseUtils.ParseToInt64(row[TB_CHAT.COL_CHAT_SEQUENCE]),
						roomId = ParseUtils.ParseToString(row[TB_CHAT.COL_ROOM_ID]),
						chatterId = ParseUtils.ParseToString(row[TB_CHAT.COL_CHATTER_ID]),
						chatterInfo = ParseUtils.ParseToString(row[TB_CHAT.COL_CHATTER_INFO]),
						chatType = ParseUtils.ParseToByte(row[TB_CHAT.COL_CHAT_TYPE]),
						chatContent = ParseUtils.ParseToString(row[TB_CHAT.COL_CHAT_CONTENT]),
						chatTime = ParseUtils.ParseToString(row[TB_CHAT.COL_CHAT_DATE])
					};

					datalist.Add(data);
				}
			}

			return datalist.ToArray();   
		}

		public void Close()
		{

		}
	}

	/// <summary>
	/// Holds the names and DDL for the Rooms table. WITHOUT ROWID requires the primary key that Id
	/// provides. The second index is on LastChatDate.
	/// </summary>
	struct TB_ROOM
	{
		internal const string TABLE_NAME = "Rooms";
		internal const string COL_ROOM_ID = "Id";
		internal const string COL_ROOM_NAME = "Name";
		internal const string COL_LAST_CHAT_SEQUENCE = "LastChatSequence";
		internal const string COL_LAST_CHAT_CONTENT = "LastChatContent";
		internal const string COL_LAST_CHAT_DATE = "LastChatDate";
		internal const string COL_CHATTER_COUNT = "ChatterCount";
		internal const string COL_ENTERED_SEQUENCE = "EnteredSequence";
		internal const string COL_NEW_CHAT_COUNT = "NewChatCount";
		internal const string COL_FAVORITE = "Favorite";
		internal const string COL_READ_CHAT_SEQUENCE = "ReadChatSequence";
				
		public static string CreateTableSql()
		{
			var sb = new StringBuilder();
			sb.AppendFormat("CREATE TABLE IF NOT EXISTS '{0}' (", TABLE_NAME);
			sb.AppendFormat("{0} TEXT PRIMARY KEY,", COL_ROOM_ID);
			sb.AppendFormat("{0} TEXT, ", COL_ROOM_NAME);
			sb.AppendFormat("{0} INTEGER, ", COL_LAST_CHAT_SEQUENCE);
			sb.AppendFormat("{0} TEXT, ", COL_LAST_CHAT_CONTENT);
			sb.AppendFormat("{0} TEXT, ", COL_LAST_CHAT_DATE);
			sb.AppendFormat("{0} INTEGER, ", COL_CHATTER_COUNT);
			sb.AppendFormat("{0} INTEGER, ", COL_ENTERED_SEQUENCE);
			sb.AppendFormat("{0} INTEGER, ", COL_NEW_CHAT_COUNT);
			sb.AppendFormat("{0} INTEGER, ", COL_FAVORITE);
			sb.AppendFormat("{0} INTEGER", COL_READ_CHAT_SEQUENCE);
			sb.AppendFormat(") WITHOUT ROWID");
			return sb.ToString();
		}

		public static string[] CreateIndexSql()
		{
			var uxString = string.Format("CREATE UNIQUE INDEX IF NOT EXISTS '{0}_ux' ON '{0}'({1})", TABLE_NAME, COL_ROOM_ID);
			var ixString = string.Format("CREATE INDEX IF NOT EXISTS '{0}_ix' ON '{0}'({1})", TABLE_NAME, COL_LAST_CHAT_DATE);
			return new string[] { uxString, ixString };
		}

		public static string[] DropAllSql()
		{
			var sqlList = new List<string>
			{
				string.Format("DROP TABLE IF EXISTS '{0}'", TABLE_NAME),
				string.Format("DROP INDEX IF EXISTS '{0}_ux'", TABLE_NAME),
				string.Format("DROP INDEX IF EXISTS '{0}_ix'", TABLE_NAME),
			};
			return sqlList.ToArray();
		}

		/// <summary>
		/// Joins values with '|'. For example, ["a","b"] becomes "a|b", and ConverToStringArray
		/// splits it back. A value that itself contains '|' comes back as extra elements.
		/// </summary>
		public static string ConvertToString(string[] source)
		{
			return string.Join("|", source);
		}

		public static string[] ConverToStringArray(string source)
		{
			// A null or empty source gives an empty array rather than an array holding one empty
			// string.
			if (string.IsNullOrEmpty(source)) {
				return new string[]{};
			}
			return source.Split(new char[] { '|' });
		}

	}

	/// <summary>
	/// Holds the schema shared by every per-room chat table; each room gets its own table named
	/// Chat_ followed by the room id.
	/// </summary>
	struct TB_CHAT
	{
		internal const string TABLE_NAME = "Chat_";
		internal const string COL_CHAT_ID = "Id";
		internal const string COL_CHAT_SEQUENCE = "Sequence";
		internal const string COL_ROOM_ID = "RoomId";
		internal const string COL_CHATTER_ID = "ChatterId";
		internal const string COL_CHATTER_INFO = "ChatterInfo";
		internal const string COL_CHAT_TYPE = "Type";
		internal const string COL_CHAT_CONTENT = "Content";
		internal const string COL_CHAT_DATE = "Date";

		/// <summary>
		/// Doubles quotes in the room id so the name can sit inside '...' in SQL. For example, room
		/// r'1 gives Chat_r''1, which SQLite reads as the table Chat_r'1. A null room id leaves
		/// just Chat_.
		/// </summary>
		public static string GetChatTableName(string roomId)
		{
			return TABLE_NAME + (roomId == null ? null : roomId.Replace("'", "''"));
		}

		public static string CreateTableSql(string roomId)
		{
			var sb = new StringBuilder();
			sb.AppendFormat("CREATE TABLE IF NOT EXISTS '{0}' (", GetChatTableName(roomId));
			sb.AppendFormat("{0} TEXT PRIMARY KEY, ", COL_CHAT_ID);
			sb.AppendFormat("{0} INTEGER, ", COL_CHAT_SEQUENCE);
			sb.AppendFormat("{0} TEXT, ", COL_ROOM_ID);
			sb.AppendFormat("{0} TEXT, ", COL_CHATTER_ID);
			sb.AppendFormat("{0} TEXT, ", COL_CHATTER_INFO);
			sb.AppendFormat("{0} INTEGER, ", COL_CHAT_TYPE);
			sb.AppendFormat("{0} TEXT, ", COL_CHAT_CONTENT);
			sb.AppendFormat("{0} TEXT ", COL_CHAT_DATE);
			sb.AppendFormat(") WITHOUT ROWID");
			return sb.ToString();
		}

		/// <summary>
		/// Returns a single statement rather than an array, which is why MergeChatRoomList uses Add
		/// instead of AddRange. The index covers RoomId and Sequence, the columns
		/// SelectChatListDesc filters and sorts on.
		/// </summary>
		public static string CreateIndexSql(string roomId)
		{
			var ixString = string.Format("CREATE INDEX IF NOT EXISTS '{0}_ix' ON '{0}'({1}, {2})", GetChatTableName(roomId), COL_ROOM_ID, COL_CHAT_SEQUENCE);
			return ixString;
		}

		/// <summary>
		/// Dropping the table in SQLite also drops its indexes, so the index drop that follows
		/// finds nothing, and IF EXISTS keeps it from failing.
		/// </summary>
		public static string[] DropAllSql(string roomId)
		{
			var tableName = GetChatTableName(roomId);
			var sqlList = new List<string>
			{
				string.Format("DROP TABLE IF EXISTS '{0}'", tableName),
				string.Format("DROP INDEX IF EXISTS '{0}_ix'", tableName),
			};
			return sqlList.ToArray();
		}
	}

}
