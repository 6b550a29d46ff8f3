using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.Net.Json;

using CommandType = Dorverix.CafeMessenger.Core.Commands.CommandType;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand : CafeCommandBase
    {
        #region << 이벤트 - 지점 조직도 >>
        /// <summary>
        /// 조직도에 속한 사용자정보 가져오기 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<UserInfoEventArgs> GetUserDetailInfoCompleted;

        /// <summary>
        /// 조직도에 속하지 않은 사용자정보 가져오기 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<UserInfoEventArgs> GetUserDetailInfoFailure;

        /// <summary>
        /// 사용자 메모 설정 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<UserMemoEventArgs> UserMemoChanged;

        /// <summary>
        /// 플로팅 명령이 완료될 때 발생하는 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<FloatingEventArgs> SetFloatingCompleted;

        /// <summary>
        /// 대표조직도에서 하위 지점정보 가져오기 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<DataTableEventArgs> BossListReceived;

        /// <summary>
        /// 대표조직도에서 하위 지점의 셀 정보까지 가져오기 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<OrgSeatMapEventArgs> OrgSeatMapCompleted;
        #endregion

        #region << 이벤트 - 마이메신저 >>
        /// <summary>
        /// 마이메신저 채팅 데이터를 가져오기 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<CommandEventArgs> GetMyChatExportDataCompleted;
        /// <summary>
        /// 마이메신저 채팅 데이터 올리기 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<CommandEventArgs> UploadMyChatDataCompleted;

        #endregion

        #region ::: 검색 이벤트

        /// <summary>
        /// 그룹 검색 리스트를 가져오는 명령이 처리될 때 발생하는 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<DataTableEventArgs> GetSearchGroupListCompleted;

        /// <summary>
        /// 보여지는 검색창에 일반 옵션 검색 리스트를 가져오는 명령이 처리될 때 발생하는 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<DataTableEventArgs> GetSearchOptionListCompleted;

        /// <summary>
        /// 보여지는 검색창에 상세 검색 리스트를 가져오는 명령이 처리될 때 발생하는 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<DataTableEventArgs> GetAdvancedSearchListCompleted;


        #endregion

        #region ::: 대화가능자 설정 이벤트

        /// <summary>
        /// 대화가능자 설정 명령이 완료될 때 발생하는 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<AllowChatUserEventArgs> SetAllowChatUserListCompleted;

        /// <summary>
        /// 대화가능자 리스트 가져오기 명령이 완료될 때 발생하는 이벤트의 대리자를 나타냅니다.
        /// </summary>
        public event EventHandler<AllowChatUserEventArgs> GetAllowChatUserListCompleted;

        #endregion ::: 대화가능자 설정 이벤트


        #region ::: 유저 삭제 이벤트

        /// <summary>
        /// 유저 삭제시 
        /// </summary>
        public event EventHandler<UserInfoEventArgs> DeleteUserCompleted;

        #endregion ::: 유저 삭제시 


        /// <summary>
        /// Every public request method below only forwards to this instance. None of them checks it
        /// for null first.
        /// </summary>
        Organization _organization;

        private sealed partial class Contacts : CafeCommandBase.Base
        {
            /// <summary>
            /// base.Manager must be a CafeCommand, or this cast throws InvalidCastException.
            /// </summary>
            private CafeCommand Manager
            {
                get
                {
                    return (CafeCommand)base.Manager;
                }
            }

            public Contacts(CommandBase manager) : base(manager)
            {
            }
            /// <summary>
            /// 그룹트리를 내리기위한 명령을 서버에 요청합니다.
            /// </summary>
            public void GetGroupListRequest(Object control, Int32 parentId, String userId)
            {
                const CommandType commandType = CommandType.ClientManager;
                const CommandDataType commandDataType = CommandDataType.Json;
                const UInt32 commandId = 0x03000001;

                // Any parentId below 2 (zero, negative) is raised to 2, so -1 is sent as 2 and 5
                // stays 5. GroupAddRequest has no such floor and sends its parentId unchanged.
                parentId = Math.Max(parentId, 2);

                ICommandHeader header = CreateHeader(commandType, commandId, commandDataType);

                var commandData = String.Empty;
                var jsonData = new JsonObjectCollection();

                // The group tree request always asks for the Organization type. GroupAddRequest,
                // by contrast, sends the caller's groupType.
                jsonData.Add(new JsonNumericValue("gTY", (Int32)GroupType.Organization));
                jsonData.Add(new JsonNumericValue("pID", parentId));
                jsonData.Add(new JsonStringValue("uID", userId));

                commandData = jsonData.ToString();

                Command item = new Command(control, header, commandData);
                SendCommand(item);
            }

            /// <summary>
            /// 그룹트리에 대한 응답 처리를 합니다.
            /// </summary>
            private void GetGroupListResponse(InternalCommandEventArgs e)
            {
                // Only XML replies are parsed, although the request in GetGroupListRequest is sent
                // as JSON.
                const CommandDataType commandDataType = CommandDataType.Xml;

                if (e.Header.ResponseSuccess && e.Header.CommandDataType == commandDataType)
                {
                    XmlToGroupListDataTable(e);
                }

                // The command is marked handled even when the response failed or was not XML. In
                // those cases no group list event is raised, so listeners must not wait for one.
                e.Handled = true;
            }

            private void XmlToGroupListDataTable(InternalCommandEventArgs e)
            {
                // With no stream the method returns before OnGroupListRecevied, so no event is
                // raised for this response.
                if (e.Stream == null)
                {
                    return;
                }

                // The reader takes its element names from this table, and "grp" is entered before
                // parsing starts.
                var nameTable = new NameTable();
                nameTable.Add("grp");

                var xmlReaderSetting = new XmlReaderSettings
                {
                    IgnoreComments = true,
                    IgnoreWhitespace = true,
                    IgnoreProcessingInstructions = true,
                    NameTable = nameTable
                };

                var groupTable = new GroupTable();

                // IgnoreComments, IgnoreWhitespace and IgnoreProcessingInstructions mean the loop
                // below only sees elements, text and end tags.
                XmlReader xmlReader = XmlReader.Create(e.Stream, xmlReaderSetting);
                // MoveToContent skips the declaration, comments and whitespace and stops on the
                // root element. The first Read then moves past the root, so only its descendants
                // are checked.
                xmlReader.MoveToContent();

                // Every element named "grps" is passed on, with "grp" as the row element. All
                // matches fill the same groupTable, so two "grps" blocks give one combined table.
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "grps")
                    {
                        base.XmlToDataTable(xmlReader, groupTable, "grps", "grp");
                    }
                }

                // The reader is closed before the event is raised, so handlers receive only the
                // filled table and never the stream position.
                xmlReader.Close();
                xmlReader = null;

                // The command is looked up by the response's UniqueID to get the control that made
                // the request. That control goes into the event as its owner.
                Command commandItem = Manager.GetCommandItem(e.UniqueID);
                // The event always carries GroupType.Organization and the fixed -1, whatever the
                // request contained.
                var args = new DataTableEventArgs(commandItem.Owner, GroupType.Organization, -1, groupTable);
                OnGroupListRecevied(args);
            }
            /// <summary>
            /// 그룹트리내 그룹 추가를 서버에 요청합니다.
            /// </summary>
            public void GroupAddRequest(Object control, Int32 parentId, String groupName, GroupType groupType)
            {
                const CommandType commandType = CommandType.ClientManager;
                const CommandDataType commandDataType = CommandDataType.Json;
                const UInt32 commandId = 0x03000002;

                ICommandHeader header = CreateHeader(commandType, commandId, commandDataType);

                var commandData = String.Empty;
                var jsonData = new JsonObjectCollection();

                jsonData.Add(new JsonNumericValue("gTY", (Int32)groupType));
                jsonData.Add(new JsonStringValue("gNM", groupName));
                jsonData.Add(new JsonNumericValue("pID", parentId));

                commandData = jsonData.ToString();

                Command item = new Command(control, header, commandData);
                SendCommand(item);
            }

        }

        /// <summary>
        /// 조직도 리스트를 가져오기위한 명령을 서버에 요청합니다.
        /// </summary>
        public void GetUserList(Object control, GroupType groupType, Int32 groupId, Boolean parent)
        {
            // Same request as the search overloads, but with child set to false,
            // UserSearchType.None and an empty search string, so no filter is applied.
            _organization.GetUserListRequest(control, groupType, groupId, parent, false, UserSearchType.None, String.Empty);
        }

        /// <summary>
        /// 조직도 리스트를 가져오기위한 명령을 서버에 요청합니다.
        /// </summary>
        public void GetUserList(Object control, GroupType groupType, Int32 groupId, Boolean parent, bool child)
        {
            // Like the overload above, but the caller chooses whether child groups are included.
            _organization.GetUserListRequest(control, groupType, groupId, parent, child, UserSearchType.None, String.Empty);
        }

        /// <summary>
        /// 조직도 리스트를 가져오기위한 명령을 서버에 요청합니다.
        /// </summary>
        public void GetUserList(Object control, GroupType groupType, Int32 groupId, Boolean parent, UserSearchType searchType, String search)
        {
            _organization.GetUserListRequest(control, groupType, groupId, parent, false, searchType, search);
        }

        /// <summary>
        /// 조직도 리스트를 가져오기위한 명령을 서버에 요청합니다. (하위그룹 포함)
        /// </summary>
        public void GetUserListWithChild(Object control, GroupType groupType, Int32 groupId, Boolean parent, UserSearchType searchType, String search)
        {
            // Differs from the overload above only in passing true for child, so users of
            // subgroups are included.
            _organization.GetUserListRequest(control, groupType, groupId, parent, true, searchType, search);
        }

        /// <summary>
        /// 그룹의 닫힘 정보를 서버에 요청합니다.
        /// </summary>
        public void ClosedGroup(Object control, Int32 groupId)
        {
            _organization.ClosedGroupRequest(control, groupId);
        }

        /// <summary>
        /// 알림창 그룹을 보이기위한 명령을 서버에 요청합니다.
        /// </summary>
        /// <param name="control"></param>
        public void AlertVisible(Object control)
        {
            _organization.AlertVisibleRequest(control);
        }

        /// <summary>
        /// 알림창 그룹을 숨기기위한 명령을 서버에 요청합니다.
        /// </summary>
        /// <param name="control"></param>
        public void AlertInvisible(Object control)
        {
            _organization.AlertInvisibleRequest(control);
        }

        /// <summary>
        /// 조직도에서 이름이나 ID 검색시 검색된 해당그룹을 펼치기위한 명령을 서버에 요청합니다.
        /// </summary>
        public void ExpandSearch(Object control, String search)
        {
            _organization.ExpandSearchRequest(control, search);
        }

        /// <summary>
        /// 사용자정보를 가져오기 위한 명령을 서버에 요청합니다.
        /// </summary>
        public void GetUserDetailInfo(Object control, String userId, UserType userType, Action<UserInfo> callback = null)
        {
            // callback may be null. It is passed before userId, which is a different order from
            // this method's own parameters.
            _organization.GetUserDetailInfoRequest(control, callback, userId, userType);
        }

        /// <summary>
        /// 사용자 메모를 설정하기 위한 명령을 서버에 요청합니다.
        /// </summary>
        public void SetUserMemo(Object control, String userId, UserType userType, String memo)
        {
            _organization.SetUserMemoRequest(control, userId, userType, memo);
        }

        /// <summary>
        /// 플로팅을 설정하거나 제거하기 위하여 명령을 서버에 요청합니다.
        /// </summary>
        public void SetFloating(Object control, List<TinyFloatingInfo> items, ActionType type)
        {
            _organization.SetFloatingRequest(control, items, type);
        }

        /// <summary>
        /// 지점의 조직도 셀정보를 가져오기 위한 명령을 서버에 요청합니다.
        /// </summary>
        public void GetOrgSeatMap(Object control, Int32 gID, GroupType gTY)
        {
            _organization.GetOrgSeatMapRequest(control, gID, gTY);
        }

        /// <summary>
        /// 마이메신저 내용을 가져오기 위하여 명령을 서버에 요청합니다.
        /// </summary>
        public void GetMyChatExportData(Object control)
        {
            _organization.GetMyChatExportDataRequest(control);
        }

        /// <summary>
        /// 마이메신저 내용을 올리기 위하여 명령을 서버에 요청합니다.
        /// </summary>
        public void UploadMyChatData(Object control, String myChatXML)
        {
            _organization.UploadMyChatDataRequest(control, myChatXML);
        }

        /// <summary>
        /// 그룹 검색 리스트를 가져오기 위한 명령을 서버에 요청합니다.
        /// </summary>
        public void GetSearchGroupList(Object control, Byte schGrpType)
        {
            _organization.GetSearchGroupList(control, schGrpType);
        }

        /// <summary>
        /// 보여지는 검색창에 일반 옵션 검색 리스트를 가져오기 위한 명령을 서버에 요청합니다.
        /// </summary>
        public void GetSearchOptionList(Object control, Byte schOptTy, String schTxt)
        {
            _organization.GetSearchOptionList(control, schOptTy, schTxt);
        }

        /// <summary>
        /// 보여지는 검색창에 상세 검색 리스트를 가져오기 위한 명령을 서버에 요청합니다.
        /// </summary>
        public void GetAdvancedSearchList(Object control, Byte schTy, String[] dutyCds, String[] teamCds, String[] posLvs, String[] posCds, String[] samuCds, String[] grpIds, String idFrom, String idTo, String schTxt)
        {
            _organization.GetAdvancedSearchList(control, schTy, dutyCds, teamCds, posLvs, posCds, samuCds, grpIds, idFrom, idTo, schTxt);
        }

        /// <summary>
        /// 대화가능자 설정 명령을 서버에 보냅니다.
        /// </summary>
        /// <param name="control">제어를 보낸 개체</param>
        /// <param name="allowType">허용타입</param>
        /// <param name="uIds">허용할 사번리스트</param>
        public void SetAllowChatUserList(Object control, Byte allowType, String[] uIds)
        {
            _organization.SetAllowChatUserListRequest(control, allowType, uIds);
        }

        /// <summary>
        /// 대화가능자 리스트 가져오기 명령을 서버에 보냅니다.
        /// </summary>
        /// <param name="control">제어를 보낸 개체</param>
        public void GetAllowChatUserList(Object control)
        {
            _organization.GetAllowChatUserListRequest(control);
        }
    }
}
