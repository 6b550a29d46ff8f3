/*
 * Keeps the messenger client's organization data in static state and keeps it in step with server
 * notifications. That data is the user, group, floating-user and boss tables, plus aliases,
 * per-user status values, useful sentences and forwarding phone books. The static constructor
 * waits for SystemLoader.LoadCompleted, and SystemLoadCompleted then attaches one handler per
 * command event. Most handlers merge, edit or delete rows and finish with OnOrganizationMerged,
 * which accepts pending changes under MergeLocker and raises OrganizationMerged for the views.
 * Login starts the connection and status timers; logout, duplicate or invalid login and disconnect
 * all run InternalLogouted, which stops them and empties everything through ResetData. Nested
 * checkers poll idle time to lock the messenger or switch to auto-leave, and StatusChecker batches
 * status changes into one periodic refresh.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Threading;
using System.Timers;
using System.Linq;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;

using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;

using Dorverix.CafeMessenger.Controls;

using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Core;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;

using Dorverix.CafeMessenger.Tools;
using Dorverix.Windows;
using System.Collections;
using System.Text;
using Dorverix.CafeMessenger.Manager.ExternalLink;

namespace Dorverix.CafeMessenger.Manager
{
	/// <summary>
	/// DataTables 를 관리한다.
	/// </summary>
	internal class DataManager
	{
		public const string Name = "DataManager";

		#region delegate & event method
		/// <summary>
		/// Every organization event in this class is raised with a null sender. OrganizationMerged
		/// fires from OnOrganizationMerged after bulk and single changes; OrganizationGroupChanged
		/// and OrganizationUserChanged fire from the change handlers, for department-like types
		/// before the table is touched so a listener can cancel the table update.
		/// </summary>
		public static event EventHandler<OrganizationEventArgs> OrganizationMerged;
		public static event EventHandler<GroupEventArgs> OrganizationGroupChanged;
		public static event EventHandler<GroupEventArgs> OrganizationGroupSorted;
		public static event EventHandler<UserEventArgs> OrganizationUserChanged;
		public static event EventHandler<UserSortEventArgs> OrganizationUserSorted;
		public static event EventHandler OrganizationCleared;
		#endregion

		#region public member variables
		/// <summary>
		/// These are instance properties, but they read the shared static tables, so every
		/// DataManager instance reports the same counts.
		/// </summary>
		public int UserCount
		{
			get { return User.Rows.Count;}
		}
		public int GroupCount
		{
			get { return Group.Rows.Count;}
		}
		/// <summary>
		/// CaseSensitive is set so Select filters such as uID='kim' do not match 'Kim'. Besides
		/// organization users, this table holds rows typed UserType.Personal whose ruID column
		/// names the user they copy; the filters in this class rely on that pairing.
		/// </summary>
		public static UserTable User = new UserTable() { CaseSensitive = true };
		public static GroupTable Group = new GroupTable();
		/// <summary>
		/// FloatingUser is filled only by SetFloatingCompleted and Boss only by BossListReceived;
		/// ResetOrganizationData empties both on logout along with User and Group.
		/// </summary>
		public static UserTable FloatingUser = new UserTable() { CaseSensitive = true };
		public static UserTable Boss = new UserTable() { CaseSensitive = true };
		#endregion




		#region private member variables
		/// <summary>
		/// Serializes OnOrganizationMerged. It is called from command handlers and also from the
		/// StatusChecker timer thread, so AcceptChanges and the OrganizationMerged listeners never
		/// run for two callers at once.
		/// </summary>
		private static object MergeLocker = new object();
		/// <summary>
		/// Maps user id to alias. NotifyAliasReceived adds entries and keeps the first value seen
		/// for an id, UserAliasModifyCompleted adds, overwrites or removes them, GetAlias reads
		/// them and ResetData clears them.
		/// </summary>
		private static Dictionary<string, string> dicAlias = new Dictionary<string, string>();
		#endregion

		/// <summary>
		/// Runs once before the first use of DataManager. Command handlers are attached only in
		/// SystemLoadCompleted, so notifications that arrive before loading completes are not seen
		/// here. The forwarding list is created here so the property is never null for readers.
		/// </summary>
		static DataManager()
		{
			ForwardingPhoneBooks = new List<ForwardingPhoneBookInfo>();
			SystemLoader.LoadCompleted += new EventHandler(SystemLoadCompleted);
		}

		#region reset data
		/// <summary>
		/// Removes rows only; the table objects and their columns stay, so listeners holding
		/// references to these tables keep valid objects after logout. Called only from ResetData.
		/// </summary>
		private static void ResetOrganizationData()
		{	
			User.Clear();
			Group.Clear();
			FloatingUser.Clear();
			Boss.Clear();
		}
		#endregion

		#region delegate & event method
		/// <summary>
		/// LoginSuccess is raised at the end of OnLoginSuccess, after MyInfo and the link managers
		/// are filled; Logouted is raised only by the first logout path that finds the status not
		/// yet Logout.
		/// </summary>
		public static event EventHandler<LoginEventArgs> LoginSuccess;
		public static event EventHandler Logouted;
		public static event EventHandler AdditionalLogin;
		public static event EventHandler<UpdateEventArgs> UpdateRequire;
		public static event EventHandler<UsefulSentenceEventArgs> UsefulSentenceChanged;
		public static event EventHandler<FloatingEventArgs> FloatingUserChanged;
		public static event EventHandler<AttachmentEventArgs> AttachmentInfoChanged;
		public static event EventHandler<BookMarkListEventArgs> BookMarkListChanged;
		#endregion

		#region [private] Util
		/// <summary>
		/// Writes the escaped id into both id slots of a copy of the shared template and joins it. For id
		/// "kim" the result is "(uID='kim' AND uTY=&lt;Me&gt;) OR (ruID='kim' AND
		/// uTY=&lt;FovoriteUser&gt;)". The id goes through ConvertQueryStr before it is put between
		/// quotes in a Select filter.
		/// </summary>
		private static string GetUcUserExpression(string userId)
		{
			string replaceId = CoreUtils.ConvertQueryStr(userId);
			// Slots 3 and 11 are the two id positions of the template; if the template's layout
			// changes, both indices must move with it.
			string[] arrExpression = (string[]) arrUcUserExpression.Clone();
			arrExpression[3] = replaceId;
			arrExpression[11] = replaceId;

			return string.Concat(arrExpression);
		}

		/// <summary>
		/// 자신의 정보가 수정된 경우
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void MyInfoChanged( object sender, MyInfoEventArgs e )
		{
			// 자신의 정보 수정했음.. 다음 리프레쉬때 수정됨
			// 리프레쉬 없이 지금 바로 해줌... 그렇지않으면 사용자가 혼란..
			string expression = GetUcUserExpression( e.UserId );
			// Writes the new contact fields into the user's own row and its Personal copies in
			// both User and FloatingUser, then refreshes with GroupType.Company and group id -1 so
			// the whole organization view redraws at once instead of waiting for the next list
			// refresh. Boss rows are not changed here.
			SetMyInfo( DataManager.User, expression, e );
			SetMyInfo( DataManager.FloatingUser, expression, e );
			OnOrganizationMerged( GroupType.Company, -1 );
		}
		private static void SetMyInfo( DataTable table, string expression, MyInfoEventArgs e )
		{
			// With the template filter this selects the user's own row plus every Personal copy
			// whose ruID points back, so each copy shows the same phone, email, business and
			// position. An empty table or no match leaves nothing to write.
			DataRow[] rows = table.Select( expression );
			foreach ( DataRow row in rows ) {
				row["mob1"] = e.MobileNo;
				row["eml1"] = e.Email1;
				row["eml2"] = e.Email2;
				row["biz"] = e.Business;
				row["poz"] = e.Position;				
			}
		}
		private static void MyStatusChanged( object sender, StatusEventArgs e )
		{
		    // Only MyInfo is updated here; the StatusChecker dictionary and the tables are not
		    // touched, so other users' views rely on the separate StatusChanged notification.
		    MyInfo.Instance.Status = e.Status;

            LogUtil.DLog.INFO("DataManager.MyStatusChanged {0}({1})", ClientUtils.GetStatusInfo(e.Status).CodeName, e.Status);
		}

		private static void NightDutyChanged(object sender, NightDutyEventArgs e)
		{
			// Copies the night-duty flag from the completed command into MyInfo's authority data.
			MyInfo.Instance.Auth.NightDuty = e.NightDutyActive;
		}

		#endregion

		/// <summary>
		/// Filter template "(uID='&lt;id&gt;' AND uTY=&lt;Me&gt;) OR (ruID='&lt;id&gt;' AND
		/// uTY=&lt;FovoriteUser&gt;)". It matches the user's own row and every favourite copy whose
		/// ruID points back to that user. Slots 3 and 11 are the id slots. GetUcUserExpression
		/// fills them in a copy on every call, so this shared array is never changed.
		/// </summary>
		private static readonly string[] arrUcUserExpression = new string[]
			{
				"(", 
				"uID", 
				"='",	
				null,	// Replace Id 
				"' AND ",
				"uTY",
				"=",
				((byte)UserType.Me).ToString(), 
				") OR (",
				"ruID",
				"='",	
				null,	// Replace Id 
				"' AND ",
				"uTY",
				"=",
				((byte)UserType.Personal).ToString(), 
				")"
			};


		#region [Event Method] Alias
		/// <summary>
		/// Returns null when the id has no alias, so callers must handle null; a null id throws
		/// from Dictionary.ContainsKey.
		/// </summary>
		public static string GetAlias(string id)
		{
			if (dicAlias.ContainsKey(id))
			{
				return dicAlias[id];
			}
			return null;
		}

		private static void NotifyAliasReceived(object sender, DataTableEventArgs e)
		{
			string userId, alias;
			// Only tables named "Alias", compared without case, are read. An id already in the
			// dictionary keeps its value, so a repeated bulk notification does not overwrite
			// aliases changed by UserAliasModifyCompleted. An exception stops the rest of that
			// table and is logged; rows read before it stay.
			foreach (DataTable table in e.Tables)
			{
				if (string.Compare(table.TableName, "Alias", true) == 0)
				{
					try
					{
						foreach (DataRow row in table.Rows)
						{
							userId = row["uID"].ToString();
							alias = row["alias"].ToString();
							// Add on an existing key would throw, so the check keeps the first
							// alias for a duplicate id in the same table.
							if (!dicAlias.ContainsKey(userId))
							{
								dicAlias.Add(userId, alias);
							}
						}
					}
					catch (Exception ex)
					{
						LogUtil.DLog.ERROR("DataManager.NotifyAliasReceived Exception: {0}", ex);
					}
				}
			}
		}

		/// <summary>
		/// Expects Tag to be an object[] of exactly three items: user id, alias text and the action
		/// as a boxed byte. Any other shape is logged as a warning and ignored, with no refresh.
		/// </summary>
		private static void UserAliasModifyCompleted(object sender, CommandEventArgs e)
		{
			if (e.Tag == null)
			{
				LogUtil.DLog.WARN("DataManager.UserAliasModifyCompleted: Tag is NULL");
				return;
			}

			object[] tagItems = e.Tag as object[];
			if (tagItems == null || tagItems.Length != 3)
			{
				LogUtil.DLog.WARN("DataManager.UserAliasModifyCompleted: Not Supported Format");
				return;
			}

			string userId = tagItems[0] as string;
			string alias = tagItems[1] as string;
			// The double cast unboxes a byte first, so the third item must be boxed as byte; a
			// boxed int or a boxed ActionType would throw InvalidCastException here.
			ActionType actionType = (ActionType)(byte)tagItems[2];

			// Add and Edit both end with the alias stored for the id, whether or not it existed.
			// Delete removes it and does nothing when the id is missing. For tag {"kim", "K",
			// (byte)ActionType.Delete} the "kim" entry is removed. Other action types change
			// nothing but still refresh.
			switch (actionType)
			{
				case ActionType.Add:
					if (!dicAlias.ContainsKey(userId))
					{
						dicAlias.Add(userId, alias);
					}
					else
					{
						dicAlias[userId] = alias;
					}
					break;
				case ActionType.Edit:
					dicAlias[userId] = alias;
					break;
				case ActionType.Delete:
					dicAlias.Remove(userId);
					break;
			}

			// Refreshes with GroupType.Project and group id -1 after any supported tag.
			OnOrganizationMerged(GroupType.Project, -1);
		}
		#endregion

		#region [Event Method] PersonalNoti
		private static void PersonalNotiChanged (object sender, PersonalNotiEventArgs e)
		{
		    // The user's own notification setting is also kept in MyInfo; the table rows for that
		    // user and their Personal copies are updated in User, FloatingUser and Boss, then the
		    // whole organization is refreshed.
		    if (MyInfo.ItisMe(e.UserId))
		    {
		        MyInfo.Instance.Noti = e.Noti;
		    }

			string expression = GetUcUserExpression(e.UserId);

            UpdatePersonalNotify(User, expression, e);
            UpdatePersonalNotify(FloatingUser, expression, e);
            UpdatePersonalNotify(Boss, expression, e);

			OnOrganizationMerged(GroupType.Company, -1);
		}
        private static void UpdatePersonalNotify( DataTable table, string expression, PersonalNotiEventArgs e )
        {
            // A table with no rows or without a "noti" column is skipped, so tables filled from a
            // different schema are left alone.
            if ( table.Rows.Count == 0) return;
            string columnName = "noti";
            if ( !table.Columns.Contains(columnName) ) return;

            DataRow[] rows = table.Select(expression);
            foreach ( DataRow row in rows )
            {
                row[columnName] = e.Noti;
                // Each written row is accepted at once, so the change is not left as a pending
                // modification in the table's change tracking.
                row.AcceptChanges();
            }
        } 
		#endregion

		#region [Event Method] 타부서겸직으로 로그인
		/// <summary>
		/// Forwards the server's login on an additional position as AdditionalLogin, keeping the
		/// sender but dropping the login data in favour of EventArgs.Empty.
		/// </summary>
		private static void OnAdditionalPositionLogin(object sender, LoginEventArgs e)
		{
			if (AdditionalLogin != null)
			{
				AdditionalLogin(sender, EventArgs.Empty);
			}
		}
		#endregion

        /// <summary>
        /// 조직도 변경 이벤트.
        /// (참고)
        /// 그룹타입에는 ActionType이 반영되지 않는다.
        /// 내 정보의 변경 때문에 <see cref="GroupType.Company"/>로 이벤트가 발생하는 경우가 있다.
        /// </summary>
        /// <param name="groupType"></param>
        /// <param name="groupId"></param>
		private static void OnOrganizationMerged(GroupType groupType, int groupId)
		{
			// The groupType and groupId only go into the event arguments; the work is the same for
			// every type. Listeners run inside the lock: Monitor is reentrant, so a listener on
			// the same thread may call back in, while a caller on another thread waits until the
			// pump and sleep below have finished.
			lock(MergeLocker)
			{
				try
				{
					if((Group != null))
					{
						// Only Group and User changes are accepted here; FloatingUser and Boss
						// keep whatever row states they had. An exception from either
						// AcceptChanges is logged and the event is still raised.
						Group.AcceptChanges();
					}

					if((User != null))
					{
						User.AcceptChanges();
					}
				}
				catch(Exception accepException)
				{
					LogUtil.ERROR("[DataManager.OnOrganizationMerged] DataTable Accept Exception! Ex  {0}", accepException);
				}

				// Listeners receive the GroupType and group id, with -1 meaning no single group,
				// as used for company-wide refreshes.
				if(OrganizationMerged != null)
				{
					LogUtil.DEBUG("[DataManager.OnOrganizationMerged] GroupType:{0}, GroupId:{1}", groupType, groupId);
					OrganizationMerged(null, new OrganizationEventArgs(groupType, groupId));
				}

                // DoEvents processes pending window messages for the calling thread, and the 20 ms
                // sleep happens while the lock is still held, so a burst of merges is spaced at
                // least 20 ms apart on every caller.
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
			}//lock
		}
		/// <summary>
		/// Raised only from ResetData, after the tables, aliases and status values have been
		/// cleared, so listeners see empty data.
		/// </summary>
		private static void OnOrganizationCleared()
		{
			if (OrganizationCleared != null)
			{
				OrganizationCleared(null, EventArgs.Empty);
			}
		}


		/// <summary>
		/// Set to false once the first non-Private user table has been merged after login, and back
		/// to true by ResetData.
		/// </summary>
		private static bool IsFirstMyGroupLoad = true;
        private static void UserListRecevied(object sender, DataTableEventArgs e)
        {
			// Notifications whose Owner is exactly a UserHandler are ignored; the GetType
			// comparison does not match subclasses. Each remaining "Group" or "User" table is
			// merged, and OnOrganizationMerged runs at the end even when no table matched.
			if(e.Owner != null && e.Owner.GetType() == typeof(Dorverix.CafeMessenger.Handler.UserHandler)) return;
			
			foreach(DataTable table in e.Tables)
			{
				switch(table.TableName)
				{
					case "Group":	// 조직타입의 그룹
						{
							// Empty group tables are skipped. The continue also skips the status
							// loop below, so status values are only taken from User tables.
							if(table.Rows.Count <= 0) continue;
						
							Group.Merge(table);
						}
						continue;

					case "User":	// User
						{
							// Private user lists are not merged into User, but the break below
							// still lets the status loop read their rows, so their status is
							// recorded without adding rows.
							if(e.GroupType != GroupType.Private)
							{
								// Locks the User table object itself, the same object
								// GroupListRecevied and UserAddRangeCompleted lock, so their
								// merges into User do not overlap; OnOrganizationMerged uses
								// MergeLocker instead.
								lock( DataManager.User )
								{
									DataManager.User.Merge( table );
								}

								if ( IsFirstMyGroupLoad )
								{
									IsFirstMyGroupLoad = false;
								}
							}
						}
						break;

					default:
						continue;
				}

				// Copies each row's presence and phone status into the StatusChecker dictionary.
				// This path does not increment the change counter, so the refresh comes from the
				// OnOrganizationMerged call that follows.
				foreach(DataRow row in table.Rows)
				{
					DataManager.StatusChecker.SetValue(row);
				}
			}

			OnOrganizationMerged(e.GroupType, e.GroupId);
        }
        /// <summary>
        /// Only tables named exactly "User", compared case-sensitively, are merged into Boss. No
        /// merge event is raised and no status values are recorded for these rows.
        /// </summary>
        private static void BossListReceived(object sender, DataTableEventArgs e)
        {			
			foreach(DataTable table in e.Tables)
			{
				if(String.Equals(table.TableName, "User"))
				{
					DataManager.Boss.Merge(table);
				}
			}
        }
        /// <summary>
        /// The status carried by the detail result is recorded. When Tag is exactly a UserHandler
        /// the handling stops there; otherwise the detail is applied as a successful Edit through
        /// UserInfoChanged, which updates the row and refreshes its group.
        /// </summary>
        private static void UserDetailInfoCompleted( object sender, Dorverix.CafeMessenger.Data.UserInfoEventArgs e )
        {
            // 유저정보를 가져온후는 ContacterControl에서 넘겨줌
			DataManager.StatusChecker.SetValue(e.Info);
			
			if(e.Tag != null && e.Tag.GetType() == typeof(Dorverix.CafeMessenger.Handler.UserHandler))
			{
				return;
			}

			DataManager.StatusChecker.SetValue(e.Info);
			UserInfoChanged(sender, new UserEventArgs(e.Info, ActionType.Edit, true));
        }


        /// <summary>
        /// Looks only in User and returns the first row that is either the user's own row or a
        /// Personal copy pointing back to them, or null when none matches.
        /// </summary>
        internal DataRow GetUcUserDataRow(string userId)
        {
            DataRow row = null;

            // 내부조직도 검색
            row = GetUserDataRow(User, userId);
            if (row != null) return row;

            return row;
        }
        internal static DataRow GetUserDataRow(DataTable table, string userId)
        {
            string expression = GetUcUserExpression(userId);
            return InternalGetUserDataRow(table, string.Empty, expression);
        }
        /// <summary>
        /// Returns the first element of the Select result, or null when the filter matches nothing.
        /// </summary>
        private static DataRow InternalGetUserDataRow(DataTable table, string userId, string expression)
        {
            DataRow[] rows = table.Select(expression);
            if (rows != null && rows.Length > 0)
            {
                return rows[0];
            }
            return null;
        }
        /// <summary>
        /// Unlike the template filter, this matches only Personal rows whose own uID equals the id;
        /// for "kim" the filter is uID='kim' AND uTY=&lt;Personal byte&gt;. Returns null when there
        /// is no such row in User.
        /// </summary>
        internal DataRow GetPersonalUserDataRow(string userId)
        {
            string expression = string.Format("{0}='{1}' AND {2}={3}", 
                "uID", CoreUtils.ConvertQueryStr(userId), 
                "uTY", (byte)UserType.Personal);
            DataRow row = null;

            row = InternalGetUserDataRow(User, string.Empty, expression);
            if (row != null) return row;
            return row;
        }
        /// <summary>
        /// True when the given table has at least one row with this uID and exactly this user type;
        /// rows that only reference the id through ruID do not count.
        /// </summary>
        internal static bool UserContains(DataTable table, string userId, UserType type)
        {
            string expression = string.Format("{0}='{1}' AND {2}={3}",
                "uID",
                CoreUtils.ConvertQueryStr(userId),
                "uTY",
                (byte)type
            );

            DataRow[] rows = null;

            rows = table.Select(expression);
            return rows != null && rows.Length > 0;
        }

        /// <summary>
        /// A null or empty id returns null without searching. Otherwise the UserInfo is built from
        /// the first row UserTable.Find returns, and null comes back when it returns nothing.
        /// </summary>
        public static UserInfo GetUserInfo(string userId)
		{
			if(string.IsNullOrEmpty(userId))
			{
				return null;
			}

			DataRow[] rows = DataManager.User.Find(userId);
			if(rows == null || rows.Length == 0)
			{
				return null;
			}

			UserInfo info = new UserInfo(rows[0]);

			return info;
		}
		/// <summary>
		/// The id is an int, so the filter needs no quoting or escaping; -1 gives "gID=-1", which
		/// matches no row unless a group really has that id. Returns the first match or null.
		/// </summary>
		internal static DataRow GetGroupDataRow(int groupId)
		{
			string expression = string.Format("{0}={1}", "gID", groupId);

			DataRow[] rows = DataManager.Group.Select(expression);
			if(rows == null || rows.Length == 0)
			{
				return null;
			}

			return rows[0];
		}
		/// <summary>
		/// Stricter than GetGroupDataRow: null is returned unless Find yields exactly one row, so
		/// duplicate group rows also give null.
		/// </summary>
		public static GroupInfo GetGroupInfo(int groupId)
		{
			DataRow[] dataRows = Group.Find(groupId);
			if(dataRows == null || dataRows.Length != 1)
			{
				return null;
			}

			GroupInfo info = new GroupInfo(dataRows[0]);

			return info;
		}
        /// <summary>
        /// Failed results change nothing. For a non-Me user type the filter is only uID and that
        /// type; for Me it becomes "(uID='kim' AND uTY=&lt;Me&gt;) OR (ruID='kim' AND
        /// uTY=&lt;Personal&gt;)" for id "kim", so the memo also shows on the user's Personal
        /// copies. Only User is updated, then the whole organization is refreshed.
        /// </summary>
        private static void UserMemoChanged(object sender, UserMemoEventArgs e)
        {
            if (e.IsSuccess)
            {
                StringBuilder filterExpression = new StringBuilder();
                filterExpression.Append("uID");
                filterExpression.Append("='");
                filterExpression.Append(CoreUtils.ConvertQueryStr(e.UserId));
                filterExpression.Append("' AND ");
                filterExpression.Append("uTY");
                filterExpression.Append("=");
                filterExpression.Append(((byte)e.UserType).ToString());

                // Insert(0, "(") wraps the first clause so the OR is grouped the same way as the
                // shared template.
                if (e.UserType == UserType.Me)
                {
                    filterExpression.Insert(0, "(");
                    filterExpression.Append(") OR (");
                    filterExpression.Append("ruID");
                    filterExpression.Append("='");
                    filterExpression.Append(CoreUtils.ConvertQueryStr(e.UserId));
                    filterExpression.Append("' AND ");
                    filterExpression.Append("uTY");
                    filterExpression.Append("=");
                    filterExpression.Append(((byte)UserType.Personal).ToString());
                    filterExpression.Append(")");
                }
                string bugTraceUserExpression = filterExpression.ToString();
                DataRow[] rows = null;
                rows = User.Select(bugTraceUserExpression);

                foreach(DataRow row in rows)
                {
                    row["memo"] = e.Memo;    
                }

                foreach (DataRow row in rows)
                {
                    row["memo"] = e.Memo;
                }	   
                OnOrganizationMerged(GroupType.Company, -1);
            }
        }

		/// <summary>
		/// Failed results return early and raise no event. Add merges the returned table; Delete
		/// removes, for each item, the own row and its Personal copies, then accepts so the deleted
		/// rows leave the table. Any other action type changes no rows but still raises
		/// FloatingUserChanged.
		/// </summary>
		private static void SetFloatingCompleted(object sender, FloatingEventArgs e)
		{
			if(!e.Success)
			{
				return;
			}

			if(e.ActionType == ActionType.Add)
			{
				FloatingUser.Merge(e.UserTable);
				FloatingUser.AcceptChanges();
			}
			else if(e.ActionType == ActionType.Delete)
			{
				// Each item's uID goes through the template filter, so one item can delete several
				// rows: the user's own row and every Personal copy whose ruID points back.
				foreach(TinyFloatingInfo info in e.Items)
				{
					string bugTraceUserExpression = GetUcUserExpression(info.uID);
					DataRow[] rows = FloatingUser.Select(bugTraceUserExpression);
					foreach(DataRow row in rows)
					{
						row.Delete();
					}
				}
				// AcceptChanges turns Deleted row states into removal from the table; without it
				// the rows would stay in Rows marked as deleted.
				FloatingUser.AcceptChanges();
			}

			if(FloatingUserChanged != null)
			{
				FloatingUserChanged(null, e);
			}
		}


		/// <summary>
		/// No OrganizationMerged is raised here, so views refresh on their own or on the next
		/// merge. An empty or null user id marks a group deletion, any other id a user deletion.
		/// </summary>
		private static void DeleteUserCompleted(object sender, UserInfoEventArgs e)
		{
			string expression = string.Format("{0}={1}", "gID", e.Info.GroupId);

			DataRow[] rows = null;
			// For a group, every User row and Group row whose gID equals the deleted id is
			// removed; rows of child groups, matched only by pID, are not touched here.
			if(string.IsNullOrEmpty(e.Info.ID)) // 삭제된게 그룹이면..
			{
				rows = DataManager.User.Select(expression);
				if(rows != null && rows.Length > 0)
				{
					foreach(DataRow row in rows)
					{
						row.Delete();
					}
					DataManager.User.AcceptChanges();
				}
				rows = DataManager.Group.Select(expression);
				if(rows != null && rows.Length > 0)
				{
					foreach(DataRow row in rows)
					{
						row.Delete();
					}
					DataManager.Group.AcceptChanges();
				}
			}
			else // 삭제된게 유저 이면..
			{
				// For user id "kim" the filter is uID='kim' OR ruID='kim', so the original row and
				// every copy of any type are removed together.
				expression = string.Format(
					"{0}='{2}' OR {1}='{2}'", 
					"uID", 
					"ruID",
					CoreUtils.ConvertQueryStr(e.Info.ID));
				rows = DataManager.User.Select(expression);
				if(rows != null && rows.Length > 0)
				{
					foreach(DataRow row in rows)
					{
						row.Delete();
					}
					DataManager.User.AcceptChanges();
				}
			}
		}




		/// <summary>
		/// 그룹 정보들을 받으면.. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void GroupListRecevied(object sender, DataTableEventArgs e)
		{
			// Merges every "Group" and "User" table, including empty ones and Private lists,
			// unlike UserListRecevied, and records no status values. Other table names are
			// ignored. One merge event follows for the notified group.
			foreach(DataTable table in e.Tables)
			{
				switch(table.TableName)
				{
					case "Group":	// 조직타입의 그룹
					{							
						lock(Group)
						{
							Group.Merge(table);
						}
						break;
					}
					case "User":		// 조직타입의 유저
					{							
						lock(User)
						{
							User.Merge(table);
						}
						break;
					}
				}
			}

			OnOrganizationMerged(e.GroupType, e.GroupId);
		}
        private static void GroupInfoChanged(object sender, GroupEventArgs e)
        {
            // Works on one GroupInfo or an array of them. Department and MyGroup changes go to
            // OrganizationGroupChanged first: e.Tag is set to the parent's row, and for Edit the
            // stored info is captured before the listener runs. When the listener sets Canceled,
            // only the parent's child count is adjusted and the group row itself is not changed.
            // Without any listener the method returns at that point, leaving the remaining infos
            // untouched.
            if (!e.Success) return;

			GroupInfo[] infoes;
			if(e.IsArray)
			{
				infoes = e.Info as GroupInfo[];
			}
			else
			{
				infoes = new GroupInfo[] {e.Info as GroupInfo};
			}

			GroupInfo beforeInfo = null;
			foreach(GroupInfo info in infoes)
			{
				// A null entry is skipped; this also covers a single Info that is not a GroupInfo,
				// since the as cast yields null inside the one-element array.
				if(info == null) continue;

				// Only these two types are offered to the listener before the table changes;
				// Jobscope and Project are offered only after an Edit or ChangePosition has been
				// applied.
				if(info.GroupType == GroupType.Department || info.GroupType == GroupType.MyGroup)
                {
					if (OrganizationGroupChanged == null) return;
						
					// Listeners receive the parent group's row in Tag, or null when the parent is
					// not in Group.
					e.Tag = GetGroupDataRow(info.ParentId);
						
					if(e.ActionType == ActionType.Edit)
					{
						// 이전의 정보를 가지고 있다.
						beforeInfo = GetGroupInfo(info.GroupId);
					}

					OrganizationGroupChanged(null, e);

					// On a canceled Delete the count is lowered only if the group still exists, so
					// a group that is already gone does not lower the parent's count twice.
					if(e.Canceled == true)
					{
						if(e.ActionType == ActionType.Add)
						{
							GroupInfo.UpdateChildCount(Group, info.ParentId, info.GroupType, true);
						}
						else if(e.ActionType == ActionType.Delete)
						{
							// 삭제됐다면 삭제하지 않는다.
							if(GetGroupInfo(info.GroupId) == null) continue;
							GroupInfo.UpdateChildCount(Group, info.ParentId, info.GroupType, false);
						}
						continue;
					}
				}

				// Non-canceled changes reach the table here. Add inserts the row, and Edit or
				// ChangePosition update it in place; Delete is handled further below.
				if(e.ActionType == ActionType.Add)
				{
					GroupInfo.AddDataRow(Group, info);
				}
				else if(e.ActionType == ActionType.Edit || e.ActionType == ActionType.ChangePosition)
				{
					GroupInfo.UpdateDataRow(Group, info, e.ActionType);
				
					// Jobscope and Project listeners are told after the row has changed; for Edit,
					// Tag is set to the group's own row rather than its parent's.
					if(info.GroupType == GroupType.Jobscope || info.GroupType == GroupType.Project)
					{
						if(OrganizationGroupChanged == null) return;

						// 너무 중요해서...
						if(e.ActionType == ActionType.Edit)
						{
							e.Tag = GetGroupDataRow(info.GroupId);
						}

						OrganizationGroupChanged(null, e);
					}
				}
				else if(e.ActionType == ActionType.Delete)
				{
					// 조직을 그룹으로부터 이동
					GroupInfo lastInfo = GetGroupInfo(info.GroupId);
					GroupDelete(info.GroupId);
					if(lastInfo != null)
					{
						GroupInfo.UpdateChildCount(Group, info.ParentId, info.GroupType, false);
					}
				}

				// Sorting 정보 이벤트
				if(e.ActionType == ActionType.Edit && info.GroupType == GroupType.Department && beforeInfo != null && beforeInfo.Sequence != info.Sequence
					&& OrganizationGroupSorted != null)
				{
					// Raised only for a Department Edit whose Sequence differs from the value
					// captured before the listener ran; a move from 3 to 5 raises it, 3 to 3 does
					// not. Tag is the group's own row.
					e.Tag = GetGroupDataRow(info.GroupId);
					OrganizationGroupSorted(null, e);
				}
                // One merge event per info. MyGroup, Department, Project and the buddy list's
                // Personal groups refresh under the parent id, Jobscope refreshes with -1, and
                // other group types raise none here.
                switch (info.GroupType)
                {
                    case GroupType.MyGroup:
                    case GroupType.Department:
                    case GroupType.Project:
                    case GroupType.Personal:
                        OnOrganizationMerged(info.GroupType, info.ParentId);
                        break;
                    case GroupType.Jobscope:
                        OnOrganizationMerged(info.GroupType, -1);
                        break;
                }
			}
		}
		/// <summary>
		/// BeginLoadData on both tables turns off notifications, index maintenance and constraints
		/// while the recursive delete runs, and EndLoadData turns them back on. The Group lock
		/// keeps other Group locks out meanwhile.
		/// </summary>
		private static void GroupDelete(int groupId)
		{
			lock(Group)
			{
				Group.BeginLoadData();
				User.BeginLoadData();

				InternalGroupDeleteItems(groupId);

				Group.EndLoadData();
				User.EndLoadData();
			}
		}
		/// <summary>
		/// Depth-first removal of a group and all its descendants. Only Personal users of each
		/// removed group are deleted; users of other types keep their rows. For A with child B, and
		/// B with child C, the call for A handles B and recurses into B, which handles C and
		/// recurses into C; C's row is removed first, then B's, then A's.
		/// </summary>
		private static void InternalGroupDeleteItems(int groupId)
		{
			string expression = string.Concat("pID" , "=" , groupId);
			string[] exByGroup = new string[] {
				"gID", "=", "", " AND ",
				"uTY", "=", ((byte)(UserType.Personal)).ToString() }; 
			string exByGroupResult=string.Empty;

			// Child groups are found by their pID pointing at this group; the shared filter array
			// gets each child's id in slot 2 before each user Select.
			DataRow[] rows = Group.Select(expression);
            int gId=0;
			foreach(DataRow row in rows)
			{
                gId = (int)row["gID"];

				exByGroup[2] = gId.ToString();
				exByGroupResult = string.Concat(exByGroup);
				DataRow[] childUserRows = User.Select(exByGroupResult);
				foreach(DataRow childUserRow in childUserRows)
				{
					UserInfo.DeleteDataRow(User, (string)childUserRow["uID"], UserType.Personal, false);
				}

				InternalGroupDeleteItems(gId);

			}
			// After all children are gone, the group's own Personal users are deleted and its row
			// is removed from Group.
			expression = string.Concat("gID", "=", groupId );
			rows = Group.Select(expression);
			foreach(DataRow row in rows)
			{

				exByGroup[2] = groupId.ToString();
				exByGroupResult = string.Concat(exByGroup);
				DataRow[] userrows = User.Select(exByGroupResult);
				foreach(DataRow userrow in userrows)
				{
                    UserInfo.DeleteDataRow(
                        User, 
                        (string)userrow["uID"], 
                        UserType.Personal, false
                    );
				}
				Group.Rows.Remove(row);
			}
		}
		/// <summary>
		/// Removes every descendant of the group but keeps the group's own row. It is an instance
		/// method, and no lock is taken around the load-data calls; the lock is taken only inside.
		/// </summary>
		internal void SubGroupDelete(int groupId)
		{
			Group.BeginLoadData();
			User.BeginLoadData();

			GetSubGroupDeleteItemsWithout(groupId);

			Group.EndLoadData();
			User.EndLoadData();
		}
		/// <summary>
		/// If the group has no child rows, only its own Personal users are deleted and the method
		/// returns. Otherwise each child row is removed, its Personal users are deleted, and
		/// InternalGroupDeleteItems clears the child's descendants; in that case the group's own
		/// Personal users stay.
		/// </summary>
		private void GetSubGroupDeleteItemsWithout(int groupId)
		{
			string expression = string.Concat("pID" , "=" , groupId.ToString());
			string[] exByGroup = new string[] {
				"gID", "=", "", " AND ",
				"uTY", "=", ((byte)(UserType.Personal)).ToString() }; 
			string exByGroupResult=string.Empty;

			DataRow[] rows = Group.Select(expression);
            int childGroupId=0;
			// An id with no children, including one that no longer exists in Group, only clears
			// Personal users whose gID equals the id.
			if(rows.Length == 0) // 그룹이 더이상 존재하지 않는경우
			{
				exByGroup[2] = groupId.ToString();
				exByGroupResult = string.Concat(exByGroup);
				DataRow[] delrows = User.Select(exByGroupResult);
				foreach(DataRow delrow in delrows)
				{
					string userId = (string)delrow["uID"];
					UserInfo.DeleteDataRow(User, (string)delrow["uID"], UserType.Personal, false);
				}
				return;
			}

			// Each child row is removed before the recursive call, so InternalGroupDeleteItems
			// then finds no row for that child's own id and only walks its descendants.
			lock(Group)
			{
				foreach(DataRow row in rows)
				{
					childGroupId = (int)row["gID"];
					Group.Rows.Remove(row);

					exByGroup[2] = childGroupId.ToString();
					exByGroupResult = string.Concat(exByGroup);
					DataRow[] delrows = User.Select(exByGroupResult);

					foreach(DataRow delrow in delrows)
					{
						string userId = (string)delrow["uID"];
						UserInfo.DeleteDataRow(User, (string)delrow["uID"], UserType.Personal, false);
					}

					InternalGroupDeleteItems(childGroupId);
				}
			}
		}



        private static void UserInfoChanged(object sender, UserEventArgs e)
        {
			// Applies user changes from one UserInfo or an array, then raises one merge per
			// distinct group and finally uploads the user's own new picture if it is local. Failed
			// results change nothing.
			if (!e.Success) return;

			UserInfo[] infoes;
			
			if(e.IsArray)
			{
				infoes = e.Info as UserInfo[];
			}
			else
			{
				infoes = new UserInfo[] {e.Info as UserInfo};
			}

			List<string> mergeKeys = new List<string>();
			foreach (UserInfo info in infoes)
			{
                #region [Works when User type is department-user.]
                // Department users are first offered to OrganizationUserChanged with the group row
                // in Tag. Without any listener the method returns at once, so nothing is written
                // to the table.
                if (info.UserType == UserType.Department)
				{
					if (OrganizationUserChanged == null) return;
					e.Tag = GetGroupDataRow(info.GroupId);

					if(e.ActionType == ActionType.Edit)
					{
						// A move between groups is replayed through this same handler as a Delete
						// from PastGroupId, using the stored info, followed by an Add into the new
						// group, and then the method returns. When no stored row exists, only the
						// old group's child count is lowered.
						if(info.IsGroupMove)
						{
							EventHandler<UserEventArgs> exec = UserInfoChanged;
							UserInfo beforeInfo = GetUserInfo(info.ID);

							if(beforeInfo != null)
							{								
								info.StatusCopy(beforeInfo);
								beforeInfo.GroupId = info.PastGroupId;
								UserEventArgs delArgs = new UserEventArgs(beforeInfo, ActionType.Delete,true);
								exec(sender,delArgs);
							}
							else
							{
								GroupInfo.UpdateChildCount(DataManager.Group, info.PastGroupId,  info.GroupType, false);
							}

							// The Add goes through the Department branch again, so the listener is
							// also told about the user's arrival in the new group.
							UserEventArgs addArgs = new UserEventArgs(info, ActionType.Add,true);
							exec(sender,addArgs);
							return;
						}
						else
						{
							UserInfo beforeInfo = GetUserInfo(info.ID);

							if(info != null && beforeInfo != null)
							{
								info.StatusCopy(beforeInfo);
							}
						}
					}

					OrganizationUserChanged(null, e);

					// A listener may cancel the table update; when the user's group row was found,
					// only that group's child count moves, up for Add and down for Delete, and
					// processing continues with the next info.
					if(e.Canceled == true && e.Tag != null)
					{
						if(e.ActionType == ActionType.Add)
						{
							GroupInfo.UpdateChildCount(Group, info.GroupId,  info.GroupType, true);
						}
						else if(e.ActionType == ActionType.Delete)
						{
							GroupInfo.UpdateChildCount(Group, info.GroupId,  info.GroupType, false);
						}
						continue;
					}
				}
                #endregion  // [Works when User type is department-user.]


				if(e.ActionType == ActionType.Add)
				{
					// Rows without a name or of type System are never added, but the group's child
					// count is still raised for every Add.
					if(!string.IsNullOrEmpty(info.Name) && info.UserType != UserType.System)
					{
						UserInfo.AddDataRow(User, info);
					}
					GroupInfo.UpdateChildCount(Group, info.GroupId, info.GroupType, true);
				}
				else if(e.ActionType == ActionType.Edit || e.ActionType == ActionType.ChangePosition)
				{
					UserInfo.UpdateDataRow(User, info);
				}
				else if(e.ActionType == ActionType.Delete)
				{
					UserInfo.DeleteDataRow( User, info, true, true );
					GroupInfo.UpdateChildCount(Group, info.GroupId, info.GroupType, false);
				}

				// Key format is "<GroupType byte>_<GroupId>". Three users changed in group 12 give
				// one key and one merge; a group id of -1 gives "<byte>_-1", which still splits
				// into two parts and parses back to -1.
				string mergeKey = string.Format("{0}_{1}", ((byte)info.GroupType), info.GroupId);
				if (!mergeKeys.Contains(mergeKey))
					mergeKeys.Add(mergeKey);
			}

			// Merges run only after every info has been applied, so each affected group is
			// refreshed once with its final state.
			foreach (string strKey in mergeKeys)
			{
				string[] keys = strKey.Split(new char[] { '_' });
				if (keys.Length == 2)
					OnOrganizationMerged((GroupType)(byte.Parse(keys[0])), int.Parse(keys[1]));
			}



			// 사진을 업로드해야 하는가?
			foreach (UserInfo info in infoes)
			{
				// Uploads only when the info carries a local picture file and its origin type is
				// Me, so a user's own picture change is sent after the table has been updated.
				if (info.PictureInfo != null && info.PictureInfo.IsLocalPicture && info.OriginUserType == UserType.Me)
				{
					PictureManager.UploadUserPicture(info, info.ID, FileDestType.Picture, info.PictureInfo.FileName);
				}
			}
		}



		/// <summary>
		/// Every added row is retyped as Personal before the merge, and the target group's child
		/// count rises once per row: three rows raise it by three. The merge event follows even
		/// when no "User" table was present.
		/// </summary>
		private static void UserAddRangeCompleted(object sender, DataTableEventArgs e)
		{
			foreach(DataTable table in e.Tables)
			{
				if (table.TableName == "User")
				{
					foreach(DataRow row in table.Rows)
					{
						// Setting uTY before Merge makes the rows land in User as Personal copies,
						// not as organization users.
						row["uTY"] = (byte)UserType.Personal;
						GroupInfo.UpdateChildCount(Group, e.GroupId, e.GroupType, true);
					}
					lock(User)
					{
						User.Merge(table);
					}
				}
			}
			OnOrganizationMerged(e.GroupType, e.GroupId);
		}
        /// <summary>
        /// Tag receives the sorted group's row before the lock. New sequence values are written,
        /// then listeners run while User is still locked and before AcceptChanges, so they see the
        /// rows in their modified state.
        /// </summary>
        private static void NotifyOrganizationSorted(object sender, UserSortEventArgs e)
        {
			e.Tag = GetGroupDataRow(e.GroupId);

			lock(User)
			{
				foreach(UserSortData data in e.Users)
				{
					UserInfo.UpdateSequence(User, data);
				}

				// Listeners run inside lock(User), so other code that locks User waits until they
				// return.
				if(OrganizationUserSorted != null)
				{
					OrganizationUserSorted(null, e);
				}

				User.AcceptChanges();
			}
        }
		/// <summary>
		/// Builds a filter for rows whose ruID is the id and whose type is Me; for "kim" it is
		/// ruID='kim' AND uTY=&lt;Me byte&gt;. The id is escaped with ConvertQueryStr before
		/// quoting.
		/// </summary>
		private static string GetFavoriteUserExpression(string userId)
		{
			string[] fvuExpressions = new string[]
			{
				"ruID", 
				"='",	CoreUtils.ConvertQueryStr(userId), "' AND ",
				"uTY",	"=",
				((byte)UserType.Me).ToString(), 
			};
			return string.Concat(fvuExpressions);
		}

#region Manager
		private static readonly GroupType InitGroupType = GroupType.MyGroup;
		internal static readonly ExternalLinkManager ExtnalLinkMgr = new ExternalLinkManager();
		internal static readonly WordLinkManager WordLinkMgr = new WordLinkManager();
		internal static readonly CountInfo CountInfoManager = new CountInfo();
		internal static readonly UsefulSentenceTable UsefulSentence = new UsefulSentenceTable();
		#endregion

		/// <summary>
		/// Attaches every command handler once loading has finished; nothing in this class detaches
		/// them. Status and phone-status events update MyInfo directly for the user's own id and
		/// then the StatusChecker dictionary, whose timer later raises the refresh.
		/// </summary>
		internal static void SystemLoadCompleted(object sender, EventArgs e)
		{
            SystemLoader.CafeCommand.LoginSuccess += new EventHandler<LoginEventArgs>(OnLoginSuccess);
            SystemLoader.CafeCommand.LoginDuplicate += new EventHandler<LoginEventArgs>(CommandClient_LoginDuplicate);
            SystemLoader.CafeCommand.LoginInvalid += new EventHandler<CommandEventArgs>(CommandClient_LoginInvalid);
            SystemLoader.CafeCommand.Logouted += new EventHandler(CommandClient_Logouted);
            SystemLoader.CafeCommand.UpdateProgram += new EventHandler<UpdateEventArgs>(CafeCommand_UpdateProgram);
            SystemLoader.CafeCommand.PersonalNotiChanged += new EventHandler<PersonalNotiEventArgs>(PersonalNotiChanged);
			SystemLoader.CafeCommand.AdditionalPositionLogin += new EventHandler<LoginEventArgs>(OnAdditionalPositionLogin);
            SystemLoader.CafeCommand.UserListRecevied += new EventHandler<DataTableEventArgs>(UserListRecevied);
			SystemLoader.CafeCommand.BossListReceived += new EventHandler<DataTableEventArgs>(BossListReceived);

            SystemLoader.CafeCommand.GetUserDetailInfoCompleted += new EventHandler<Dorverix.CafeMessenger.Data.UserInfoEventArgs>(UserDetailInfoCompleted);
        	SystemLoader.CafeCommand.DeleteUserCompleted += new EventHandler<UserInfoEventArgs>(DeleteUserCompleted);
            SystemLoader.CafeCommand.GroupListRecevied += new EventHandler<DataTableEventArgs>(GroupListRecevied);
			SystemLoader.CafeCommand.UserAddRangeCompleted += new EventHandler<DataTableEventArgs>(UserAddRangeCompleted);
			SystemLoader.CafeCommand.GroupInfoChanged += new EventHandler<GroupEventArgs>(GroupInfoChanged);
			SystemLoader.CafeCommand.UserInfoChanged += new EventHandler<UserEventArgs>(UserInfoChanged);
			// Join completions are applied by the same handler as user edits, so their action type
			// in the arguments decides whether a row is added, updated or deleted.
			SystemLoader.CafeCommand.UserJoinCompleted += new EventHandler<UserEventArgs>(UserInfoChanged);
			// Only the dictionary is updated here; the StatusChecker counter makes its 300 ms
			// timer raise one company-wide refresh for all changes gathered since the last tick.
			SystemLoader.CafeCommand.PhoneStatusChanged += delegate(object snd, PhoneStatusEventArgs ev)
			{
				// Manager 상태
				if(ev.UserId == MyInfo.Instance.ID)
				{
					MyInfo.Instance.PhoneStatus = ev.Status;
				}

				DataManager.StatusChecker.PhoneStatusChanged(snd, ev);
			};
            SystemLoader.CafeCommand.StatusChanged += delegate(object snd, StatusEventArgs ev) 
			{
				// Manager 상태
                if(ev.UserId == MyInfo.Instance.ID)
				{
					MyInfo.Instance.Status = ev.Status;
				}

				DataManager.StatusChecker.StatusChanged(snd, ev);
			};
            // Null count data is ignored. Each item is added to CountInfoManager; a false result
            // only asserts, and Debug.Assert exists only in DEBUG builds, so release builds
            // continue silently.
            SystemLoader.CafeCommand.NotifyCountChanged += delegate(object snd, CountEventArgs ev)
			{
				if(ev.CountData != null)
				{
					foreach(Dorverix.CafeMessenger.JsonSerializableData.SystemCountData data in ev.CountData.countItems)
					{
						// The item's name and cnt fields are passed unchanged to
						// CountInfoManager.AddCount.
						if (!CountInfoManager.AddCount(data.name, data.cnt)) Debug.Assert(false);
					}
				}
			};
            SystemLoader.CafeCommand.MyInfoChanged += new EventHandler<MyInfoEventArgs>( MyInfoChanged );
            SystemLoader.CafeCommand.MyStatusChanged += new EventHandler<StatusEventArgs>( MyStatusChanged );
			SystemLoader.CafeCommand.UserMemoChanged += new EventHandler<UserMemoEventArgs>( UserMemoChanged );
			SystemLoader.CafeCommand.NotifyOrganizationSorted += new EventHandler<UserSortEventArgs>( NotifyOrganizationSorted );
            SystemLoader.CafeCommand.NotifyAttachment += new EventHandler<AttachmentEventArgs>( NotifyAttachment );
            SystemLoader.CafeCommand.NotifyUsefulSentence += new EventHandler<UsefulSentenceEventArgs>( NotifyUsefulSentence );
            SystemLoader.CafeCommand.PersonalUsefulSentenceCompleted += new EventHandler<UsefulSentenceEventArgs>( NotifyUsefulSentence );

            SystemLoader.CafeCommand.SetFloatingCompleted += new EventHandler<FloatingEventArgs>(SetFloatingCompleted);

            SystemLoader.CafeCommand.NotifyForwardingPhoneBook += new EventHandler<ForwardingPhoneBookEventArgs>(NotifyForwardingPhoneBook); 
            SystemLoader.CafeCommand.NotifyAliasReceived += new EventHandler<DataTableEventArgs>(NotifyAliasReceived);
            SystemLoader.CafeCommand.UserAliasModifyCompleted += new EventHandler<CommandEventArgs>(UserAliasModifyCompleted);

			SystemLoader.CafeCommand.NightDutySetCompleted += new EventHandler<NightDutyEventArgs>(NightDutyChanged);

			SystemLoader.CafeCommand.GetMyBookMarkListCompleted += CafeCommand_GetMyBookMarkListCompleted;

            // A dropped connection is handled like a logout, so all data is cleared and Logouted
            // fires if the client was still logged in.
            SystemLoader.CafeCommand.CommandClient.Disconnected += CommandClient_Disconnected;
		}

		/// <summary>
		/// Both bookmark lists are stored in MyInfo before listeners run. Unlike the organization
		/// events, the original sender is passed on.
		/// </summary>
		static void CafeCommand_GetMyBookMarkListCompleted(object sender, BookMarkListEventArgs e)
		{
            MyInfo.Instance.ManagerBookMarkList = e.ManagerBookMarkList;
            MyInfo.Instance.UserBookMarkList = e.UserBookMarkList;
            if (BookMarkListChanged != null) BookMarkListChanged(sender, e);
        }

		/// <summary>
		/// Forwards the update notice as UpdateRequire, with a null sender, only when someone
		/// listens.
		/// </summary>
		private static void CafeCommand_UpdateProgram(object sender, UpdateEventArgs e)
		{
			if(UpdateRequire != null)
			{
				UpdateRequire(null, e);
			}
		}

		#region ReplaceParameterCode
		/// <summary>
		/// Replaces placeholder tokens with the current user's values, in the order listed. A null
		/// or empty input is returned unchanged. With ID "kim" and GroupId 12, ":uID:&amp;g=:gID:"
		/// becomes "kim&amp;g=12". When a MyInfo value is null, string.Replace removes that token
		/// instead of inserting text.
		/// </summary>
		internal static string ReplaceParameterCode(string param)
		{
			
			string changeParam = param;
			if(!string.IsNullOrEmpty(changeParam)){
				changeParam = changeParam.Replace(":uID:", MyInfo.Instance.ID);
				changeParam = changeParam.Replace(":lID:", MyInfo.Instance.LoginId);
				changeParam = changeParam.Replace(":pwd:", IdKeyGen.EnCode(MyInfo.Instance.LoginPassword));
				changeParam = changeParam.Replace(":orgpwd:", MyInfo.Instance.LoginPassword);
				changeParam = changeParam.Replace(":gID:", MyInfo.Instance.GroupId.ToString());
				changeParam = changeParam.Replace(":tel:", MyInfo.Instance.Telephone1);
				changeParam = changeParam.Replace(":mac:", MyInfo.Instance.MacAddress);
			}
			return changeParam;
		}
		#endregion
		#region [Event Method] Login
		/// <summary>
		/// Order matters: MyInfo is filled first so the link managers and later listeners see the
		/// new user data. The connection timer and the status timer start before LoginSuccess is
		/// raised; MessengerLockCheccker starts its idle check from that event.
		/// </summary>
		private static void OnLoginSuccess( object sender, LoginEventArgs e )
		{
			MyInfo.Instance.SetData( e.Data );
            ExtnalLinkMgr.ExternalLinksLoad(e.Data);
            WordLinkMgr.WordLinksLoad(e.Data);

            // The connection checker's first tick comes 30 seconds after this call, then every 30
            // seconds.
            _checker.Start();
			DataManager.StatusChecker.Start();
			ActionManager.LoginSuccess();

			if(LoginSuccess != null)
			{
				LoginSuccess(sender, e);
			}
		}
		#endregion

        private static void CommandClient_LoginDuplicate( object sender, LoginEventArgs e )
        {
            LogUtil.DLog.INFO("[DataManager.CommandClient_LoginDuplicate] MyStatus {0}", MyInfo.Instance.Status);
            // A duplicate login, an invalid login, a disconnect and a logout response all end in
            // InternalLogouted.
            InternalLogouted(sender, e);
        }
        /// <summary>
        /// 로그인 실패 이벤트 처리 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CommandClient_LoginInvalid( object sender, CommandEventArgs e )
        {
            LogUtil.DLog.INFO( "[DataManager.CommandClient_LoginInvalid] Message:{0}", e.ErrorMessage );
            InternalLogouted(sender, e);
        }
        private static void CommandClient_Disconnected( object sender, EventArgs e )
        {
            LogUtil.DLog.INFO( "[DataManager.CommandClient_Disconnected]  MyStatus {0}", MyInfo.Instance.Status);
            InternalLogouted( sender, e );
        }
        /// <summary>
        /// 로그아웃 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CommandClient_Logouted( object sender, EventArgs e )
        {
            LogUtil.DLog.INFO("[DataManager.OnLogout] Logout Responsed!! {0}", MyInfo.Instance.Status);
            InternalLogouted( sender, e );
        }
        /// <summary>
        /// Stops the connection and status timers and clears pictures on every call. Only the first
        /// call while the status is not yet Logout sets Logout, records it, raises Logouted, calls
        /// ActionManager.Logout and disposes the network when the program is exiting. ResetData
        /// always runs, so a disconnect arriving after a logout only clears again.
        /// </summary>
        private static void InternalLogouted( object sender, EventArgs e )
        {
            string methodName = "DataManger.InternalLogouted";
			_checker.Stop();
			DataManager.StatusChecker.Stop();


            PictureManager.Clear();

            LogUtil.DLog.INFO("[{0}] CurrentMyStatus : {1}", methodName, MyInfo.Instance.Status);

            // Guards against raising Logouted twice, for example when a logout response is
            // followed by a disconnect.
            if (MyInfo.Instance.Status != StatusType.Logout)
            {                
                LogUtil.DLog.INFO("[{0}] Raise DataManager Logout Event! / Status : {1}", methodName, MyInfo.Instance.Status);

                MyInfo.Instance.Status = StatusType.Logout;
                // Stores the user's own Logout status in the status dictionary through the
                // UserInfo built from MyInfo.
                DataManager.StatusChecker.SetValue(MyInfo.Instance.GetUserInfo());

                if (Logouted != null) Logouted(sender, e);
                ActionManager.Logout();
                if (Program.IS_EXIT) SystemLoader.NetworkDispose();
            }
            // Runs even when logout was already handled, so the tables end empty after any of the
            // four paths.
            ResetData();
        }
        /// <summary>
        /// Failed results are ignored. Each info updates the sentence table, with a false result
        /// only asserting in DEBUG builds, and the change event is raised once after all updates.
        /// </summary>
        private static void NotifyUsefulSentence(object sender, UsefulSentenceEventArgs e)
        {
            if (e.Success)
            {
                foreach (UsefulSentenceInfo info in e.Infos)
                {
                    if (!UsefulSentence.Update(info)) Debug.Assert(false, "[DataManager.NotifyUsefulSentence] UsefulSentence.Update is false");
                }

                if (UsefulSentenceChanged != null)
                {
                    UsefulSentenceChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Copies the server's attachment limits for messages and chats into
        /// SystemLoader.Attachment before listeners are told, so they read the new limits.
        /// </summary>
        private static void NotifyAttachment( object sender, AttachmentEventArgs e )
        {
            SystemLoader.Attachment.DestType = e.Info.DestType;
            SystemLoader.Attachment.MessageMaxSizeWithOutUnit = e.Info.MessageMaxSizeWithOutUnit;
            SystemLoader.Attachment.MessageSizeUnit = e.Info.MessageSizeUnit;
            SystemLoader.Attachment.MessageMaxCount = e.Info.MessageMaxCount;
            SystemLoader.Attachment.ChatMaxSizeWithOutUnit = e.Info.ChatMaxSizeWithOutUnit;
            SystemLoader.Attachment.ChatSizeUnit = e.Info.ChatSizeUnit;
                        
            if (AttachmentInfoChanged != null)
            {
                AttachmentInfoChanged(sender, e);                
            }
        }

        /// <summary>
        /// The same list instance is kept for the whole run; each notification clears it and
        /// refills it, so code holding the reference sees the new entries.
        /// </summary>
        public static List<ForwardingPhoneBookInfo> ForwardingPhoneBooks { get; private set; }
        private static void NotifyForwardingPhoneBook(object sender, ForwardingPhoneBookEventArgs e)
        {
            ForwardingPhoneBooks.Clear();
            ForwardingPhoneBooks.AddRange(e.List);     
        }

        /// <summary>
        /// Order: status values, organization tables, aliases, useful sentences and the server-time
        /// thread are cleared before OrganizationCleared is raised. An exception is logged and
        /// skips the steps after it.
        /// </summary>
        private static void ResetData()
        {
            try
            {
                IsFirstMyGroupLoad = true;
                DataManager.StatusChecker.Clear();
                ResetOrganizationData();
                dicAlias.Clear();
                UsefulSentence.Clear();
                MyInfo.Instance.StopSvrDateTimeThread();
                OnOrganizationCleared();
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR("[DataManager.ResetData] " + ex.ToString());
            }
        }

        /// <summary>
        /// Locks the messenger after the configured idle time. The constructor subscribes to
        /// LoginSuccess and Logouted, so the 500 ms timer runs only while logged in. The instance
        /// is created with DataManager's static fields and disposed from DataManager.Dispose.
        /// </summary>
        internal sealed class MessengerLockCheccker : IDisposable
        {
            private System.Timers.Timer _timer;
            private bool _isStart;

			private bool UseMsnLock { get { return SystemLoader.Environment.Basic.UseMsnLock; } }
			/// <summary>
			/// The setting is in minutes: 10 becomes 600000 ms. Both settings are read on every
			/// tick, so changes apply without restarting the timer.
			/// </summary>
			private int MsnLockTime { get { return SystemLoader.Environment.Basic.MsnLockTime * 60 * 1000; } }

			private Win32.LastInputInfo _lastInputInfo = new Win32.LastInputInfo();

            public MessengerLockCheccker()
            {
                _timer = new System.Timers.Timer();
                _timer.Interval = 500;
                _timer.AutoReset = true;

                _timer.Elapsed += new ElapsedEventHandler(MsnLockCheck_Elapsed);

                DataManager.LoginSuccess += new EventHandler<LoginEventArgs>(DataManager_LoginSuccess);
                DataManager.Logouted += new EventHandler(DataManager_Logouted);
            }

            void DataManager_LoginSuccess(object sender, LoginEventArgs e)
            {
               Start();
            }
            void DataManager_Logouted(object sender, EventArgs e)
            {
                Stop();
            }

            int curTick;
            int lastTick;
            long tick;
            TimeSpan curTime;
            TimeSpan lastTime;
            TimeSpan diffTime;

            private void Start()
            {
                try
                {
                    _timer.Start();
                }
                catch ( Exception e )
                {
                    LogUtil.DLog.ERROR("[MessengerLockChecker.Start] Lock Check Timer Start Faile!! {0}", e);
                }
                LogUtil.DLog.INFO( string.Format("[MessengerLockCheccker.Start]  Messenger Lock Check Timer Start!!! / LockTime : {0:N}", MsnLockTime) );
            }
            private void Stop()
            {
                _timer.Stop();
                LogUtil.DLog.INFO( "[MessengerLockCheccker.Stop] Messenger Lock Check Timer Stop!!!" );
            }

            private void MsnLockCheck_Elapsed(object sender, ElapsedEventArgs e)
            {
                // If the idle time cannot be read the tick is skipped; the lock setting is checked
                // only after a successful read.
                bool result = Win32.GetLastInputInfo(_lastInputInfo);
                if (!result) return;

                if (!UseMsnLock) return;

                curTick = (int)Environment.TickCount;
                lastTick = (int)_lastInputInfo.dwTime;   				

                // Idle time in milliseconds is the current tick count minus the tick count of the
                // last input; with 10 minutes configured, ticks of 700000 and 50000 give 650000
                // and the messenger locks.
                tick = curTick - lastTick;
                // Program.IS_LOCK keeps the timer from locking again on every 500 ms tick while
                // the messenger is already locked.
                if (MsnLockTime < tick && !Program.IS_LOCK)
                {
                    Program.LockMessenger();                        

                    curTime = TimeSpan.FromMilliseconds(curTick);
                    lastTime = TimeSpan.FromMilliseconds(lastTick);
                    diffTime = TimeSpan.FromMilliseconds(tick);
                    LogUtil.DLog.INFO("[MessengerLockChecker.MsnLockCheck_Elapsed] Messenger Lock! - Idle time: {0}Sec [currentTIme:{1}:{2:00}:{3:00}, LastInput:{4}:{5:00}:{6:00}Sec]", (uint)diffTime.TotalSeconds, (uint)curTime.TotalHours, curTime.Minutes, curTime.Seconds, (uint)lastTime.TotalHours, lastTime.Minutes, lastTime.Seconds);     
                }
            }

            /// <summary>
            /// Closes and drops the timer; called from DataManager.Dispose.
            /// </summary>
            public void Dispose()
            {
                  if (_timer != null)
                    {
                      _timer.Close();
                      _timer.Dispose();
                      _timer = null;
                    }
            }

        }//end of MessengerLockCheccker

        /// <summary>
        /// Switches the user to Leave after the configured idle time and back to OnLine when input
        /// resumes. The timer is driven by MyInfo status changes, not by login: entering OnLine
        /// starts it, other statuses stop it, unless the Leave status was set by this checker
        /// itself.
        /// </summary>
        internal sealed class AutoLeaveChecker : IDisposable
        {
            private System.Timers.Timer _timer;            
            private bool _isAutoLeave;
            private bool _isStart;
            
            private bool IsOnLine { get { return MyInfo.Instance.Status == StatusType.OnLine; } }
            private bool IsLeave { get { return MyInfo.Instance.Status == StatusType.Leave; } }

            private bool UseLeave { get { return SystemLoader.Environment.Basic.UseLeave; } }
            /// <summary>
            /// Minutes to milliseconds: 5 becomes 300000 ms, read on each tick.
            /// </summary>
            private int LeaveTime { get { return SystemLoader.Environment.Basic.LeaveTime * 60 * 1000; } } 

            private Win32.LastInputInfo _lastInputInfo = new Win32.LastInputInfo();

            public AutoLeaveChecker()
            {
                _timer = new System.Timers.Timer();
                _timer.Interval = 500;
                _timer.AutoReset = true;
                
                _timer.Elapsed += new ElapsedEventHandler(LeaveCheck_Elapsed);
                MyInfo.Instance.StatusChanged += new EventHandler(MyStatusChanged);
            }

            /// <summary>
            /// Repeated starts are ignored through _isStart, and each real start clears the
            /// auto-leave flag.
            /// </summary>
            private void Start()
            {
                if (_isStart) return;

                _isAutoLeave = false;
                _timer.Start();
                _isStart = true;
                LogUtil.DLog.INFO( string.Format("[DataManager_AutoLeaveTimer.Start]  AutoLeave Timer Start!!! / LeaveTime : {0:N}", LeaveTime) );  
            }            
            private void Stop()
            {
                if (!_isStart) return;

                _timer.Stop();
                _isStart = false;
                LogUtil.DLog.INFO( "[DataManager_AutoLeaveTimer.Stop] AutoLeave Timer Stop!!!" ); 
            }

            /// <summary>
            /// Does nothing while auto-leave is off. A manual Leave stops the timer because
            /// _isAutoLeave is false then; a Leave set by this checker keeps the timer running so
            /// returning input can switch back.
            /// </summary>
            private void MyStatusChanged(object sender, EventArgs e)
            {
                if (!UseLeave) return;

                if (IsOnLine)
                {
                    Start();
                }
                else
                {
                    // Keeps the timer running only while this checker caused the current Leave
                    // status.
                    if (_isAutoLeave && IsLeave) return;
                    Stop();
                }
            }

            /// <summary>
            /// With LeaveTime 300000 ms, an idle time of 301000 while OnLine sets Leave; once input
            /// makes the idle time 300000 or less, a Leave that this checker set returns to OnLine.
            /// </summary>
            private void LeaveCheck_Elapsed( object sender, ElapsedEventArgs e )
            {
                bool result = Win32.GetLastInputInfo(_lastInputInfo);
                if (!result)
                {
                    return;
                }

                if (!UseLeave) return;

                // Environment.TickCount is int and dwTime is uint, so the subtraction is done in
                // long arithmetic.
                long tick = Environment.TickCount - _lastInputInfo.dwTime;
           
                if (LeaveTime < tick && !_isAutoLeave)
                {
                    if (IsOnLine)
                    {
                        // The flag is set before the status call, so if that call raises MyInfo's
                        // status change, MyStatusChanged already sees the auto-leave and keeps the
                        // timer running.
                        _isAutoLeave = true;
                        
                        MessengerActionHandler.InternalSetMyStatus(this, StatusType.Leave);

                        LogUtil.DLog.INFO("[DataManager.AutoLeaveTimer] 자동 자리비움으로 변경");                        
                    }                   
                }
                else if (LeaveTime >= tick && _isAutoLeave)
                {
                    // A user who switched status manually in the meantime is left alone, since
                    // IsLeave is then false.
                    if (_isAutoLeave && IsLeave)
                    {
                        _isAutoLeave = false;

                        MessengerActionHandler.InternalSetMyStatus(this, StatusType.OnLine);
                        LogUtil.DLog.INFO("[DataManager.AutoLeaveTimer] 자동 온라인으로 변경");                        
                    }                                  
                }
            }

            public void Dispose()
            {
                if (_timer != null)
                {
                    _timer.Close();
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }//end of AutoLeaveChecker

        /// <summary>
        /// Clears the data first, which raises OrganizationCleared, then stops the connection timer
        /// and disposes both idle checkers.
        /// </summary>
        public static void Dispose()
        {
            ResetData();
            _checker.Stop();
            _autoLeaveManager.Dispose();
            _msnLockChecker.Dispose();
        }
        /// <summary>
        /// Both checkers are built during DataManager's type initialization, so their event
        /// subscriptions exist before any login.
        /// </summary>
        private static AutoLeaveChecker _autoLeaveManager = new AutoLeaveChecker();
        private static MessengerLockCheccker _msnLockChecker = new MessengerLockCheccker();

        /// <summary>
        /// Every 30 seconds, on a thread-pool thread, asks CafeCommand to check the connection and
        /// then calls ClientUtils.MemCollect. The static count is only used in the debug log line.
        /// </summary>
        private sealed class ConnectionChecker : IDisposable
        {
            const int Interval = 30000;
            private static int count;
            System.Threading.Timer _timer;

            public ConnectionChecker()
            {
            }

            void ConnectionCheck(object statInfo)
            {
                //Debug type only
                LogUtil.DLog.DEBUG("[DataManager_ConnectionChecker] ConnectionCheck Tick Raised : #{0}", count++);

                if(SystemLoader.CafeCommand != null)
                {
                    SystemLoader.CafeCommand.ConnectionCheck(this);
                }
                ClientUtils.MemCollect();
            }

            public void Start()
            {
                LogUtil.DLog.INFO("[DataManager_ConnectionChecker.Start] Connection Check Start !!!");
                try
                {
                    if( _timer == null )
                    {
                        // The first tick comes one interval after start, not immediately.
                        _timer = new System.Threading.Timer(ConnectionCheck, null, Interval, Interval);
                    }
                    else
                    {
                        // A later start reuses the existing timer and resets its countdown to a
                        // full 30 seconds.
                        _timer.Change(Interval, Interval);
                    }
                }
                catch( Exception e )
                {
                    LogUtil.DLog.ERROR("[DataManager_ConnectionChecker.Start] Exception: {0}", e);
                    _timer.Dispose();
                    _timer = null;
                    _timer = new System.Threading.Timer(ConnectionCheck, null, Interval, Interval);
                }
            }
            public void Stop()
            {
                if( _timer == null )
                {
                    return;
                }

                try
                {
                    // -1 is Timeout.Infinite for both due time and period, which pauses the timer
                    // while keeping the instance for the next Start.
                    _timer.Change(-1, -1);
                    LogUtil.DLog.INFO("[DataManager_ConnectionChecker.Stop] Connection Check Stop !!!");
                }
                catch( Exception e )
                {
                    LogUtil.DLog.ERROR("[DataManager_ConnectionChecker.Stop} Exception: {0}", e);
                }
            }

            public void Dispose()
            {
                if (_timer == null)
                    return;

                _timer.Dispose();
                _timer = null;
            }
        }
        private static ConnectionChecker _checker = new ConnectionChecker();

        /// <summary>
        /// These wrappers expose the private StatusChecker to the rest of the program;
        /// GetStatusValue returns an Unknown/OffLine default for users without an entry.
        /// </summary>
        internal static StatusValue GetStatusValue(string userId)
        {
            return StatusChecker.GetValue(userId);
        }
        internal static void SetStatusValue(DataRow userRow)
        {
            StatusChecker.SetValue(userRow);
        }
        internal static void SetStatusValue(UserInfo info)
        {
            StatusChecker.SetValue(info);
        }
        internal static bool HasStatusInfo( string userId )
        {
            return StatusChecker.HasStatus(userId);
        }

        /// <summary>
        /// Holds the last known presence and phone status per user in statusDic and refreshes views
        /// in batches: status notifications only count changes, and a 300 ms timer raises one
        /// OrganizationMerged(Company, -1) when the count is above zero, so fifty changes within
        /// one interval cause a single refresh.
        /// </summary>
        private static class StatusChecker
        {
            private static System.Timers.Timer timer;
            private static Queue<StatusEventArgs> statusQueue;
            private static Queue<PhoneStatusEventArgs> phoneStatusQueue;
            private static int changeCount;
            
            /// <summary>
            /// Calling Start twice leaves one timer, because the old one is stopped, unhooked and
            /// closed first. The queues are recreated, but statusDic keeps its entries.
            /// </summary>
            public static void Start()
            {
                if(timer!=null)
                {
                    timer.Stop();
                    timer.Elapsed -= StatusCheck;
                    timer.Close();
                    timer=null;

                    if(statusQueue != null)
                        statusQueue.Clear();

                	if(phoneStatusQueue != null)
						phoneStatusQueue.Clear();
                }

                // The queues are only created and cleared here; status values are kept in
                // statusDic.
                statusQueue = new Queue<StatusEventArgs>();
                phoneStatusQueue = new Queue<PhoneStatusEventArgs>();

                timer = new System.Timers.Timer(300);
                timer.AutoReset = true;
				timer.Elapsed += new ElapsedEventHandler(StatusCheck);

                timer.Start();
                
                LogUtil.DLog.INFO("[DataManager_StatusChecker.Start] Status Check Start !!! ");

            	lastTime = DateTime.Now;
            }
            public static void Stop()
            {
                if(timer!=null)
                {
                    timer.Stop();
                    timer.Elapsed -= StatusCheck;
                    timer.Close();
                    timer=null;

                    LogUtil.DLog.INFO("[DataManager_StatusChecker.Stop] Status Check Stop !!!");
                }
            }

            private static DateTime lastTime = DateTime.Now;
            /// <summary>
            /// Runs on a thread-pool thread; OnOrganizationMerged takes MergeLocker there, and the
            /// counter is reset to zero after the refresh returns.
            /// </summary>
            private static void StatusCheck( object sender, ElapsedEventArgs e )
            {
                if (changeCount>0)
                {
                    OnOrganizationMerged(GroupType.Company, -1);
                    changeCount = 0;
                }
            }


            /// <summary>
            /// An unknown user gets a new entry that sets only its phone status; a known user's
            /// phone status is overwritten. Each call counts as one change for the next timer tick.
            /// </summary>
            public static void PhoneStatusChanged(object sender, PhoneStatusEventArgs e)
            {
                StatusValue value = null;
                
                if (statusDic.ContainsKey(e.UserId))
				{
                    if (statusDic.TryGetValue(e.UserId, out value))
                    {
                        value.PhoneStatus = e.Status;
                    }
                    else 
                    {
                        Debug.Assert(false, "statusDic.TryGetValue is false");
                    }
                }
                else
                {
                    value = new StatusValue();
                    value.PhoneStatus = e.Status;
                    statusDic.Add(e.UserId, value);
                }

                changeCount++;
            }
            public static void StatusChanged(object sender, StatusEventArgs e)
            {
				StatusValue value = null;
                if (statusDic == null) return;
				if (statusDic.ContainsKey(e.UserId))
				{
                    if (statusDic.TryGetValue(e.UserId, out value))
                    {
                        value.Status = e.Status;
                    }
                    else
                    { 
                        Debug.Assert(false, "statusDic.TryGetValue is false");   
                    }
				}
				else
				{
					value = new StatusValue();
					value.Status = e.Status;
					statusDic.Add(e.UserId, value);
				}			
                
                changeCount++;
            }

            public static bool HasStatus( string userId )
            {
                return statusDic.ContainsKey(userId);
            }
            public static PhoneStatusType GetPhoneStatus(string userId)
            {
                StatusValue value;
                if (statusDic.ContainsKey(userId) && statusDic.TryGetValue(userId, out value))
                {
                    return value.PhoneStatus;
                }
                else
                {                    
                    return PhoneStatusType.Unknown;
                }
            }
            public static StatusType GetStatus(string userId)
            {
                StatusValue value;
                if (statusDic.ContainsKey(userId) && statusDic.TryGetValue(userId, out value))
                {
                    return value.Status;
                }
                else
                {
                    return StatusType.Unknown;
                }               
            }
            /// <summary>
            /// A user without an entry gets a new value with Unknown phone status and OffLine
            /// presence, not Unknown. For a known user the stored instance itself is returned, so
            /// changes to it change the dictionary entry.
            /// </summary>
            public static StatusValue GetValue(string userId)
            {
                StatusValue value = new StatusValue();
                value.PhoneStatus = PhoneStatusType.Unknown;
                value.Status = StatusType.OffLine;
                if (statusDic == null) return value;

				if (statusDic.ContainsKey(userId))
				{
                    // TryGetValue overwrites the default instance with the stored one.
                    statusDic.TryGetValue(userId, out value);                    					
				}
                
                return value;
            }
            /// <summary>
            /// The entry is keyed by UserTable.GetOriginUserId(row) and gets both statuses from the
            /// row. No change is counted, so callers raise their own refresh.
            /// </summary>
            internal static void SetValue(DataRow row)
            {
                string userId = UserTable.GetOriginUserId(row);
                PhoneStatusType phoneStatus = UserTable.GetPhoneStatus(row);
                StatusType status = UserTable.GetStatus(row);
				StatusValue value = null;

                if (statusDic == null) return;
                
                if (statusDic.ContainsKey(userId))
				{
                    if (statusDic.TryGetValue(userId, out value))
                    {
                        value.PhoneStatus = phoneStatus;
                        value.Status = status;
                    }
                    else
                    {
                        Debug.Assert(false, "statusDic.TryGetValue is false");
                    }
				}
				else
				{
					value = new StatusValue();
                    value.PhoneStatus = phoneStatus;
					value.Status = status;
					statusDic.Add(userId, value);
				}
			}  
            /// <summary>
            /// Same update as the row overload, but keyed by OriginUserId and performed while
            /// statusDic is locked.
            /// </summary>
            internal static void SetValue(UserInfo info)
            {
                lock (statusDic)
                {
                    StatusValue value = null;
                    if (statusDic.ContainsKey(info.OriginUserId))
                    {
                        if (statusDic.TryGetValue(info.OriginUserId, out value))
                        {                                
                            value.PhoneStatus = info.PhoneStatus;
                            value.Status = info.Status;
                        }
                        else
                        {
                            System.Diagnostics.Debug.Assert(false, "statusDic.TryGetValue is false");
                        }
                    }
                    else
                    {
                        value = new StatusValue();
                        value.PhoneStatus = info.PhoneStatus;
                        value.Status = info.Status;
                        statusDic.Add(info.OriginUserId, value);
                    }
                }
            }

            /// <summary>
            /// Called by ResetData on logout; empties the queues if they exist and all status
            /// entries.
            /// </summary>
            public static void Clear()
            {
                if (statusQueue != null) statusQueue.Clear();
                if (phoneStatusQueue != null) phoneStatusQueue.Clear();
                if (statusDic != null) statusDic.Clear();
            }

            
            /// <summary>
            /// One entry per user id. It survives Start and Stop and is emptied only by Clear.
            /// </summary>
            private static Dictionary<string, StatusValue> statusDic = new Dictionary<string, StatusValue>();
        }
    }
}
