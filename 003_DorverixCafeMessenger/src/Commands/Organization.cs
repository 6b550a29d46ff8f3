/*
 * Sends organization and notify commands (user lists, searches, user details, memos, floating
 * items, alert visibility) and turns the replies into events on the owning CafeCommand. Each
 * request builds a header with a fixed command code, serializes a JSON body and sends a Command
 * that remembers its owner control and body. Reply handlers get that Command back by unique id,
 * either to find the owner or to recover request fields the reply leaves out. User-list and search
 * replies arrive as XML and go through one shared parser, which fills a group table and a user
 * table. It then uses the original request's code to decide which group the result belongs to.
 */
namespace Dorverix.CafeMessenger.Commands {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.IO;
	using System.Windows;
	using System.Windows.Forms;
	using System.Xml;
	
	using Newtonsoft.Json;
	
	using Dorverix.CafeMessenger;
	using Dorverix.CafeMessenger.Commands.Events;
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.Data;
	using Dorverix.CafeMessenger.Data.DataTables;
	using Dorverix.CafeMessenger.Data.Info;
	using Dorverix.CafeMessenger.Data.Enums;
	using Dorverix.Net.Json;

	using CommandType = Dorverix.CafeMessenger.Core.Commands.CommandType;

	partial class CafeCommand {
		private sealed partial class Organization : Base {
			/// <summary>
			/// Base keeps the manager as its own type; this cast gives access to CafeCommand's
			/// event delegates and command lookup.
			/// </summary>
			private CafeCommand Manager { get { return (CafeCommand)base.Manager; } }

			public Organization(CafeCommand manager)
				: base(manager) {
			}

			/// <summary>
			/// Optional fields are left out rather than sent as false: "child" is added only when
			/// true, and the search fields only for GroupType.Search. For example, a search on
			/// group 7 with child=false sends gTY, gID=7, parent, schTY, sch and, for a WinForms
			/// control, its window handle.
			/// </summary>
			public void GetUserListRequest(object control, GroupType groupType, Int32 groupId, bool parent, bool child, UserSearchType searchType, string search) {
				ICommandHeader header = CreateHeader(CommandType.Organization, 33554433U, CommandDataType.ByJson);
				string data = string.Empty;
				JsonObjectCollection jsonBody = new JsonObjectCollection();
				jsonBody.Add(new JsonNumericValue("gTY", (byte)groupType));
				jsonBody.Add(new JsonNumericValue("gID", groupId));
				jsonBody.Add(new JsonNumericValue("parent", parent ? 1 : 0));
				if (child) {
					jsonBody.Add(new JsonNumericValue("child", 1));
				}

				if (groupType == GroupType.Search) {
					jsonBody.Add(new JsonNumericValue("schTY", (Int32)searchType));
					jsonBody.Add(new JsonStringValue("sch", search));
					Control ctrl = control as Control;
					if (ctrl != null) {
						// Reading Control.Handle forces the window handle to be created if it does
						// not exist yet, so this must run on the control's UI thread.
						jsonBody.Add(new JsonStringValue("handle", ctrl.Handle.ToInt64().ToString()));	// Int64 = Pointer ..
					}
				}

				data = jsonBody.ToString();
				Command command = new Command(control, header, data);
				SendCommand(command);
			}

			/// <summary>
			/// The reply body itself carries the user id and group id; the delete event fires only
			/// when a handler is attached and the body parses.
			/// </summary>
			private void DeleteUserResponse(InternalCommandEventArgs e) {
				if (e.HasData) {
					JsonObjectCollection jsonBody = JsonUtil.JsonParser(e.Data, "DeleteUserResponse");
					if (jsonBody != null) {
						string userId = JsonValue.UserId(jsonBody);
						int groupId = JsonUtil.GetInt32Value(jsonBody["gID"]);

						if (Manager.OnUserDelete != null) {
							UserInfo userInfo = new UserInfo();
							userInfo.ID = userId;
							userInfo.GroupId = groupId;

							UserInfoEventArgs eventArgs = new UserInfoEventArgs(userInfo);
							Manager.OnUserDelete(this, eventArgs);
						}
					}
				}
			}

			/// <summary>
			/// e is marked handled even when the reply failed or was not XML, so a failed list
			/// request raises no list event.
			/// </summary>
			private void GetUserListResponse(InternalCommandEventArgs e) {
				if (e.Header.ResponseSuccess &&
					e.Header.CommandDataType == CommandDataType.ByXml) {
					XmlToUserListDataTable(e);
				}

				e.Handled = true;
			}

			public void ExpandSearchRequest(object control, string search) {
				ICommandHeader header = CreateHeader(CommandType.Organization, 33554437U, CommandDataType.ByJson);
				string data = string.Empty;
				JsonObjectCollection jsonBody = new JsonObjectCollection();
				jsonBody.Add(new JsonStringValue("sch", search));
				data = jsonBody.ToString();

				Command command = new Command(control, header, data);
				SendCommand(command);
			}

			private void ExpandSearchResponse(InternalCommandEventArgs e) {
				if (e.Header.ResponseSuccess &&
					e.Header.CommandDataType == CommandDataType.ByXml) {
					XmlToUserListDataTable(e);
				}

				e.Handled = true;
			}

			/// <summary>
			/// Exceptions while reading are caught and discarded, so any rows read before a failure
			/// are still published. Both tables are always sent, even when empty.
			/// </summary>
			private void XmlToUserListDataTable(InternalCommandEventArgs e) {
				if (e.Stream == null) return;

				// The rewind happens only when the stream's runtime type name is exactly
				// StreamReader; a subclass is read from its current position.
				if (string.Compare(e.Stream.GetType().Name, typeof(StreamReader).Name) == 0) {
					if (((StreamReader)e.Stream).BaseStream == null) return;
					((StreamReader)e.Stream).BaseStream.Position = 0;
				}

				// Pre-adding these names lets the reader reuse the same string instances for
				// repeated element names.
				NameTable nt = new NameTable();
				nt.Add("type");
				nt.Add("grp");
				nt.Add("user");

				XmlReaderSettings settings = new XmlReaderSettings();
				settings.IgnoreComments = true;
				settings.IgnoreWhitespace = true;
				settings.IgnoreProcessingInstructions = true;
				settings.NameTable = nt;

				GroupTable groupTable = new GroupTable();
				// User ids are matched case-sensitively in this table.
				UserTable userTable = new UserTable() { CaseSensitive = true };

				XmlReader reader = XmlReader.Create(TextReader.Synchronized(e.Stream), settings);

				try {
					while (reader.Read()) {
						if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement) {
							// grps
							if (string.Compare(reader.Name, "grps", true) == 0) {
								XmlToDataTable(reader, groupTable, "grps", "grp");
							}
							// users
							else if (string.Compare(reader.Name, "users", true) == 0) {
								XmlToDataTable(reader, userTable, "users", "user");
							}

							// root
							if (string.Compare(reader.Name, "root") == 0 && reader.NodeType == XmlNodeType.EndElement) {
								break;
							}
						}
					}//while--
				}
				catch (ObjectDisposedException) {
				}
				catch (Exception) {
				}
				finally {
					if (reader != null) {
						reader.Close();
					}
				}

				Command command = Manager.GetCommandItem(e.UniqueID);

				GroupType gType = GroupType.Common;
				Int32 gId = 0;
				// The code identifies which request this reply answers. A GetUserListRequest
				// (33554433) takes its group type and id from its own stored body. An
				// ExpandSearchRequest (33554437) is reported as Search with id 0. Any other code
				// keeps Common with id 0.
				if (command.Header.CommandCode == 33554433U) {
					JsonObjectCollection jsonData = JsonUtil.JsonParser(command.Data, "XmlToUserListDataTable");
					if (jsonData != null) {
						gType = (GroupType)Convert.ToByte(jsonData["gTY"].GetValue());
						gId = JsonValue.GroupId(jsonData);
					}
				}
				else if (command.Header.CommandCode == 33554437U) {
					gType = GroupType.Search;
				}

				// The group table comes before the user table in the array, and receivers rely on
				// that order.
				DataTableEventArgs dataEventArgs = new DataTableEventArgs(command.Owner, gType, gId, new DataTable[] { groupTable, userTable });
				this.OnUserListRecevied(dataEventArgs);
			}

			private void OnUserListRecevied(DataTableEventArgs e) {
				if (Manager.OnUserListReceived != null) {
					Manager.OnUserListReceived(Manager, e);
				}
			}

			public void ClosedGroupRequest(object control, int groupId) {
				ICommandHeader header = CreateHeader(CommandType.Notify, 33554434U, CommandDataType.ByJson);
				string data = string.Empty;
				JsonObjectCollection jsonBody = new JsonObjectCollection();
				jsonBody.Add(new JsonNumericValue("gID", groupId));
				data = jsonBody.ToString();

				Command command = new Command(control, header, data);
				SendCommand(command);
			}

			public void AlertVisibleRequest(object control) {
				ICommandHeader header = CreateHeader(CommandType.Notify, 33554435U, CommandDataType.ByJson);

				// Alert requests have an empty body; the command code alone carries the meaning.
				Command command = new Command(control, header, string.Empty);
				SendCommand(command);
			}

			public void AlertInvisibleRequest(object control) {
				ICommandHeader header = CreateHeader(CommandType.Notify, 33554436U, CommandDataType.ByJson);

				Command command = new Command(control, header, string.Empty);
				SendCommand(command);
			}

			public void GetUserDetailInfoRequest(object control, Action<UserInfo> callback, string userId, UserType userType) {
				ICommandHeader header = CreateHeader(CommandType.Organization, 33554440U, CommandDataType.ByJson);
				string data = string.Empty;
				JsonObjectCollection jsonBody = new JsonObjectCollection();
				jsonBody.Add(new JsonStringValue("uID", userId));
				jsonBody.Add(new JsonNumericValue("uTY", (byte)userType));

				data = jsonBody.ToString();

				Command command = new Command(control, header, data);
				command.CallbackHandler = callback;				

				SendCommand(command);
			}

			/// <summary>
			/// On success, the user comes from the reply. On failure, uID and uTY are read back
			/// from the stored request, so the failure event still names the user. The callback
			/// gets null in that case.
			/// </summary>
			private void GetUserDetailInfoResponse(InternalCommandEventArgs e) {
				Command command = Manager.GetCommandItem(e.UniqueID);

				if (e.Header.ResponseSuccess) {
					JsonObjectCollection jsonResult = JsonUtil.JsonParser(e.Data, "GetUserDetailInfoResponse[1]");
					if (jsonResult != null) {
						UserInfo userInfo = new UserInfo();
						userInfo.ID = JsonValue.UserId(jsonResult);
						userInfo.Name = JsonValue.UserName(jsonResult);
						userInfo.CompanyName = JsonValue.CorperateName(jsonResult);
						userInfo.GroupId = JsonValue.GroupId(jsonResult);
						userInfo.GroupName = JsonValue.GroupName(jsonResult);
						userInfo.Department = JsonValue.Department(jsonResult);
						userInfo.Position = JsonValue.Position(jsonResult);
						userInfo.Business = JsonValue.Business(jsonResult);
						userInfo.Telephone1 = JsonValue.Telephone1(jsonResult);
						userInfo.Telephone2 = JsonValue.Telephone2(jsonResult);
						userInfo.MobileNo = JsonValue.MobileNo(jsonResult);
						userInfo.Email1 = JsonValue.Email1(jsonResult);
						userInfo.Email2 = JsonValue.Email2(jsonResult);
						userInfo.Fax1 = JsonUtil.GetStringValue(jsonResult["fax1"]);
						userInfo.Picture = JsonValue.Picture(jsonResult);
						userInfo.IpAddress = JsonUtil.GetStringValue(jsonResult["ip"]);
						userInfo.Memo = JsonValue.Memo(jsonResult);
						userInfo.UserType = (UserType)JsonUtil.GetByteValue(jsonResult["uTY"]);
						userInfo.TeamName = JsonUtil.GetStringValue(jsonResult["teamNM"]);
						userInfo.Status = (StatusType)JsonUtil.GetInt16Value(jsonResult["sta"]);
						userInfo.PhoneStatus = (PhoneStatusType)JsonUtil.GetByteValue(jsonResult["telSta"]);
						// InfoUrl is true only when the reply's value is exactly 1; a missing
						// field or any other number gives false.
						userInfo.InfoUrl = 1 == JsonUtil.GetInt32Value(jsonResult["infoUrl"]);

						UserInfoEventArgs eventArgs = new UserInfoEventArgs(userInfo, command.Owner);

						// The callback runs before the completed event, so a per-request caller
						// sees the result before global listeners do.
						if (command.CallbackHandler != null) {
							command.CallbackHandler.DynamicInvoke(new object[] { userInfo });
						}

						OnGetUserDetailInfoCompleted(eventArgs);
					}
				}
				else {
					JsonObjectCollection jsonResult = JsonUtil.JsonParser(command.Data, "GetUserDetailInfoResponse[2]");
					if (jsonResult != null) {
						UserInfoEventArgs eventArgs = new UserInfoEventArgs(JsonUtil.GetStringValue(jsonResult["uID"]), JsonUtil.GetByteValue(jsonResult["uTY"]));

						if (command.CallbackHandler != null) {
							command.CallbackHandler.DynamicInvoke(new object[] { null });
						}

						OnGetUserDetailInfoFailure(eventArgs);
					}
				}

				e.Handled = true;
			}

			private void OnGetUserDetailInfoCompleted(UserInfoEventArgs e) {
				if (Manager.OnGetDetailInfoCompleted != null) {
					Manager.OnGetDetailInfoCompleted(Manager, e);
				}
			}

			private void OnGetUserDetailInfoFailure(UserInfoEventArgs e) {
				if (Manager.OnGetDetailInfoFailure != null) {
					Manager.OnGetDetailInfoFailure(Manager, e);
				}
			}

			public void SetUserMemoRequest(object control, string userId, UserType userType, string memo) {
				ICommandHeader header = CreateHeader(CommandType.Organization, 33554441U, CommandDataType.ByJson);
				string data = string.Empty;
				JsonObjectCollection jsonBody = new JsonObjectCollection();
				jsonBody.Add(new JsonStringValue("uID", userId));
				jsonBody.Add(new JsonNumericValue("uTY", (byte)userType));
				jsonBody.Add(new JsonStringValue("memo", memo));
				data = jsonBody.ToString();

				Command command = new Command(control, header, data);
				SendCommand(command);
			}

			/// <summary>
			/// Unlike the other events here, the memo event is raised with the requesting control
			/// as sender, not with the manager.
			/// </summary>
			private void SetUserMemoResponse(InternalCommandEventArgs e) {
				Command command = Manager.GetCommandItem(e.UniqueID);
				Object owner = command.Owner;

				// A successful reply that is not JSON also takes the failure branch.
				if (e.Header.ResponseSuccess &&
					e.Header.CommandDataType == CommandDataType.ByJson) {
					JsonObjectCollection jsonResult = JsonUtil.JsonParser(e.Data, "SetUserMemoResponse[1]");
					if (jsonResult != null) {
						string userId = JsonValue.UserId(jsonResult);
						string memo = JsonValue.Memo(jsonResult);
						UserType uType = (UserType)JsonUtil.GetByteValue(jsonResult["uTY"]);
						OnUserMemoChanged(owner, new UserMemoEventArgs(true, userId, uType, memo));
					}
				}
				else {
					JsonObjectCollection jsonResult = JsonUtil.JsonParser(e.Data, "SetUserMemoResponse[2]");
					if (jsonResult != null) {
						string userId = JsonValue.UserId(jsonResult);
						// The server's "msg" text becomes FailReason; the other fields of the
						// event args keep their defaults.
						string msg = JsonUtil.GetStringValue(jsonResult["msg"]);
						UserMemoEventArgs eventArgs = new UserMemoEventArgs();
						eventArgs.IsSuccess = false;
						eventArgs.FailReason = msg;
						OnUserMemoChanged(owner, eventArgs);
					}
				}

				e.Handled = true;
			}

			private void OnUserMemoChanged(Object sender, UserMemoEventArgs e) {
				if (Manager.OnUserMemoChanged != null) {
					Manager.OnUserMemoChanged(sender, e);
				}
			}

			public void SetFloatingRequest(object control, List<TinyFloatingInfo> items, ActionType type) {
				ICommandHeader header = CreateHeader(CommandType.Organization, 33554442U, CommandDataType.ByJson);

				// The list is copied into the payload, so later changes to the caller's list do
				// not affect what is serialized; a null items list throws here.
				ActionPayload<ActionType, List<TinyFloatingInfo>> savingItems =
					new ActionPayload<ActionType, List<TinyFloatingInfo>>(type,
						new List<TinyFloatingInfo>(items));

				string data = JsonConvert.SerializeObject(savingItems);
				Command command = new Command(control, header, data);
				SendCommand(command);
			}
		}
	}
}
