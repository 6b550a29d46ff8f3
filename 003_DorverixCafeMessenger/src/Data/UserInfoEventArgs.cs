/*
 * Event data that identifies one or more users in any of seven shapes: a data row, a row array, a
 * UserInfo, a UserInfo array, a tree node, a node array or a user id. Each constructor stores the
 * given object as DataSource and records its shape in DataSourceType, so handlers switch on the
 * type before casting. Info is filled only for a single DataRow, built through UserInfo, or a
 * single UserInfo; for every other shape it stays null. Tag is passed through untouched, and
 * AttachFiles and Action are set after construction.
 */
using System;
using System.Data;
using Dorverix.Windows.Forms;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Data
{
	public class UserInfoEventArgs : EventArgs
	{
		public enum SourceType
		{
			TreeNode,
			TreeNodeArray,
			DataRow,
			DataRowArray,
			UserInfo,
			UserInfoArray,
			UserId
		}

		private UserInfo m_info;
		private object m_tag = null;
		private object m_source = null;
		private SourceType m_sourceType;
		
		private string[] m_files;

		private object _action;

		public UserInfo Info
		{
			get { return m_info; }
		}
		public object Tag
		{
			get { return m_tag; }
		}
		public object DataSource
		{
			get { return m_source; }
		}
		public SourceType DataSourceType
		{
			get { return m_sourceType; }
		}
		public string[] AttachFiles
		{
			get { return m_files; }
			set { m_files = value; }
		}
		public object Action
		{
			get { return _action; }
			set { _action = value; }
		}

		public UserInfoEventArgs(DataRow userRow) : this(userRow, null)
		{
		}
		public UserInfoEventArgs(DataRow userRow, object tag)
		{
			m_source = userRow;
			m_sourceType = SourceType.DataRow;
			// Only the single-row shape builds a UserInfo up front, so handlers can read Info
			// without converting the row themselves.
			m_info = new UserInfo(userRow);
			m_tag = tag;
		}
		public UserInfoEventArgs(DataRow[] userRows, object tag)
		{
			m_source = userRows;
			m_sourceType = SourceType.DataRowArray;
			m_tag = tag;
		}
		public UserInfoEventArgs(UserInfo userInfo)
			: this(userInfo, null)
		{
		}
		public UserInfoEventArgs(UserInfo userInfo, object tag)
		{
			m_source = userInfo;
			m_sourceType = SourceType.UserInfo;
			m_info = userInfo;
			m_tag = tag;
		}
		public UserInfoEventArgs(UserInfo[] userInfos, object tag)
		{
			m_source = userInfos;
			m_sourceType = SourceType.UserInfoArray;
			m_info = null;
			m_tag = tag;
		}
		/// <summary>
		/// Because the parameter is typed object, a call whose argument fits no more specific
		/// overload lands here and is still labelled TreeNode.
		/// </summary>
		public UserInfoEventArgs(object treeNode, object tag)
		{
			m_source = treeNode;
			m_sourceType = SourceType.TreeNode;
			m_info = null;
			m_tag = tag;
		}
		public UserInfoEventArgs(TreeNode[] treeNodes, object tag)
		{
			m_source = treeNodes;
			m_sourceType = SourceType.TreeNodeArray;
			m_info = null;
			m_tag = tag;
		}
		public UserInfoEventArgs(string userId)
			: this(userId, null)
		{
		}
		public UserInfoEventArgs(string userId, object tag)
		{
			m_source = userId;
			m_sourceType = SourceType.UserId;
			m_info = null;
			m_tag = tag;
		}
	}
}
