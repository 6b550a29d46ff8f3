/*
 * Pairs outgoing request commands with the responses that come back through an ICommandClient.
 * SendCommand registers each request in a dictionary keyed by its unique ID and then sends it.
 * When the client raises CommandReceived, the handler looks up the matching request and raises
 * CommandReceivedInfo with timing and size data for both sides. It then passes the command to the
 * subclass's CommandReceived and drops the entry once the subclass marks the response Handled.
 * SetClient must be called before sending; with no connected client, ConnectionFail is raised
 * instead. The nested Base class gives per-feature handlers the manager's send and log paths, plus
 * helpers that turn XML into DataTable rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Log;
using CommandType = Dorverix.CafeMessenger.Core.Commands.CommandType;
using ErrorEventArgs = Dorverix.CafeMessenger.Core.ErrorEventArgs;


namespace Dorverix.CafeMessenger.Commands
{
    #region CommandBase Abstract Class

    /// <summary>
    /// CommandManager 추상 클래스
    /// </summary>
    public abstract class CommandBase
    {
        /// <summary>
        /// 명령메시지를 수신시 발생하는 이벤트
        /// </summary>
        public event EventHandler<CommandInfoEventArgs> CommandReceivedInfo;

        /// <summary>
        /// 명령메시지를 전송할 수 없을 경우 발생하는 이벤트
        /// </summary>
        /// <remarks>
        /// Connection이 되어있지 않은 경우 발생합니다.
        /// </remarks>
        public event EventHandler<EventArgs> ConnectionFail;

        /// <summary>
        /// Command 요청개체를 관리하는 Hashtable 변수 
        /// </summary>
        /// <remarks>동일한 값이 들어가지 않도록 SyncRoot를 걸어 사용해 주십시로.</remarks>
        private Dictionary<Int64, Command> _commandList = new Dictionary<Int64, Command>();

        /// <summary>
        /// Used as the source name on every error log entry that WriteErrorLog writes.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Command 요청개체를 관리하는 Hashtable 변수
        /// </summary>
        /// <remarks>
        /// 동일한 값이 들어가지 않도록 SyncRoot를 걸어 사용해 주십시로.<br/>
        /// 본 변수는 CommandBase를 상속하는 하위 클래스에서만 접근이 가능하며_commandList는 그에 대응하는 Protected 변수임.
        /// </remarks>
        protected Dictionary<Int64, Command> CommandList
        {
            // Returns the same dictionary instance, so a subclass that touches it directly must
            // lock on it, as CommandAdd, CommandRemove and GetCommandItem do.
            get { return this._commandList; }
        }

        /// <summary>
        /// 명령메시지 수/발신을 처리하는 IThread 구현체
        /// </summary>
        private ICommandClient _client;

        /// <summary>
        /// 명령메시지 수/발신을 처리하는 IThread 구현체
        /// </summary>
        /// <remarks>상속된 클래스가 접근합니다</remarks>
        public ICommandClient CommandClient
        {
            // Null until SetClient is called; SetClient assigns the field directly, not through
            // this setter.
            get { return this._client; }
            private set { this._client = value; }
        }

        /// <summary>
        /// 전송된 메시지로 인한 응답 메시지가 본 클래스의 하위 클래스의 Receive함수에 전달되지 않도록 설정할 수 있는 변수
        /// </summary>
        public bool AsyncReceiveCommand { get; set; }

        /// <summary>
        /// Does nothing; the client and its event wiring are attached later by SetClient.
        /// </summary>
        public CommandBase()
        {

        }

        /// <summary>
        /// Moves the event subscriptions from the old client to the new one, so only one client
        /// feeds this manager at a time.
        /// </summary>
        public void SetClient(ICommandClient client)
        {
            // Passing the current client again returns early, so its handlers are not subscribed a
            // second time and each event is not handled twice.
            if (this._client == client)
                return;

            // Unsubscribes from the old client so that it stops calling into this manager after
            // the swap.
            if (this._client != null)
                RemoveEvent(this._client);
            this._client = client;
            AddEvent(this._client);
        }

        /// <summary>
        /// 명령메시지 클라이언트 이벤트에 대한 처리
        /// </summary>
        /// <param name="client"></param>
        private void AddEvent(ICommandClient client)
        {
            // 서버가 접속될경우
            client.Connected += new EventHandler(this.InternalConnected);

            // 서버가 끊겼을경우
            client.Disconnected += new EventHandler(this.InternalDisconnected);

            // 사용자가 명령메시지를 보냈을경우 이벤트를 받을수 있다. (결과조사용)
            client.CommandSended += new EventHandler<CommandCoreEventArgs>(this.InternalCommandSended);

            // 사용자가 명령메시지를 보냈으나 통신에러시에 발생되는 이벤트
            client.CommandSendFailure += new EventHandler<CommandErrorEventArgs>(this.InternalCommandSendFailure);

            // 서버로부터 명령 메시지를 수신했을경우
            client.CommandReceived += new EventHandler<CommandCoreEventArgs>(this.InternalCommandReceived);
        }

        /// <summary>
        /// 명령메시지 클라이언트 이벤트에 대한 처리
        /// </summary>
        /// <param name="client"></param>
        private void RemoveEvent(ICommandClient client)
        {
            // Removing with new delegate instances works because delegate equality compares target
            // and method, so these match the delegates added in AddEvent.
            client.Connected -= new EventHandler(this.InternalConnected);
            client.Disconnected -= new EventHandler(this.InternalDisconnected);
            client.CommandSended -= new EventHandler<CommandCoreEventArgs>(this.InternalCommandSended);
            client.CommandSendFailure -= new EventHandler<CommandErrorEventArgs>(this.InternalCommandSendFailure);
            client.CommandReceived -= new EventHandler<CommandCoreEventArgs>(this.InternalCommandReceived);
        }
        
        #region Command Manager Event

        /// <summary>
        /// 서버와 연결될 경우 호출됨 
        /// </summary>
        /// <param name="sender">CommandClientThread에의해 호출됨</param>
        /// <param name="e">EventArgs 데이터</param>
        protected virtual void InternalConnected(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 서버와 연결이 해제되면 호출됨 
        /// </summary>
        /// <param name="sender">CommandClientThread에의해 호출됨</param>
        /// <param name="e">EventArgs 데이터</param>
        protected virtual void InternalDisconnected(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 서버에 명령문이 전송될경우 호출됨 
        /// </summary>
        /// <param name="sender">CommandClientThread에의해 호출됨</param>
        /// <param name="e">CommandEventArgs 데이터</param>
        protected virtual void InternalCommandSended(object sender, CommandCoreEventArgs e)
        {
        }

        /// <summary>
        /// 서버에 명령문이 전송될때 에러가 났을경우 호출됨 
        /// </summary>
        /// <param name="sender">CommandClientThread에의해 호출됨</param>
        /// <param name="e">CommandEventArgs 데이터</param>
        protected virtual void InternalCommandSendFailure(object sender, CommandErrorEventArgs e)
        {
        }

        /// <summary>
        /// 명령문 처리
        /// </summary>
        /// <param name="e"></param>
        protected abstract void CommandReceived(InternalCommandEventArgs e);

        /// <summary>
        /// 서버로부터 명령문을 받았을경우 호출됨 
        /// </summary>
        /// <param name="sender">CommandClientThread에의해 호출됨</param>
        /// <param name="e">CommandEventArgs 데이터</param>
        private void InternalCommandReceived(object sender, CommandCoreEventArgs e)
        {
            // The String.Empty argument selects the constructor that copies e.ObjectData rather
            // than e.Stream; that constructor does not use the string itself.
            InternalCommandEventArgs args = new InternalCommandEventArgs(e, String.Empty);
            CommandInfoEventArgs infoArgs;
            // Only responses are matched to a sent request; commands the server sends on its own
            // always get info without a send side.
            if (e.IsResponse)
            {
                // Looks up the request that SendCommand registered under the same unique ID;
                // GetCommandItem returns null rather than throwing when the ID is unknown.
                Command reqCommand = GetCommandItem(args.UniqueID);
                if (reqCommand != null)
                {
                    infoArgs = new CommandInfoEventArgs(reqCommand, e);
                    // Hands the requesting command's Owner to the subclass through Tag, so it can
                    // route the reply to whoever sent the request.
                    args.Tag = reqCommand.Owner;
                }
                else
                {
                    // An unknown or already removed ID yields info without a send side, so
                    // HasRequest is false and the send-based times read as zero.
                    infoArgs = new CommandInfoEventArgs(e);
                }
            }
            else
            {
                infoArgs = new CommandInfoEventArgs(e);
            }

            // Listeners get the timing info before the subclass processes the command.
            OnCommandReceviedInfo(infoArgs);
            
            CommandReceived(args);

            // Copies the exit code back to the client's event args only when it is set; a false
            // value never clears one already set there.
            if (args.HasExitCode)
            {
                e.HasExitCode = args.HasExitCode;
            }

            // An unhandled response leaves its request registered, so a later response under the
            // same ID is still paired with it until the entry is removed or Close clears the list.
            if (args.IsResponse && args.Handled)
            {
                CommandRemove(args.UniqueID);
            }
        }
        #endregion

        #region Command Request List Methods

        /// <summary>
        /// 추가 명령의 단일성을 확보하고 List에 추가함
        /// </summary>
        /// <param name="command"></param>
        protected void CommandAdd(Command command)
        {
            // The lock keeps the duplicate check and the Add atomic; CommandRemove and
            // GetCommandItem take it too, as replies are handled on several threads at once.
            lock (_commandList)
            {
                // Regenerates the header's ID, pausing 2 ms between tries, until no registered
                // request uses it, so the Add below cannot throw on a duplicate key. Because this
                // happens before sending, the command goes out under the new ID. Other threads
                // wait on the lock for the whole loop.
                while (_commandList.ContainsKey(command.UniqueID))
                {
                    System.Threading.Thread.Sleep(2);
                    command.Header.SetUniqueId();
                }
                _commandList.Add(command.UniqueID, command);
            }
        }

        /// <summary>
        /// 명령 수신 후 List에서 삭제
        /// </summary>
        /// <param name="command"></param>
        protected void CommandRemove(Command command)
        {
            // Removes by the command's current UniqueID, which CommandAdd may have changed when
            // the command was registered.
            CommandRemove(command.UniqueID);
        }

        /// <summary>
        /// 명령 수신 후 List에서 삭제
        /// </summary>
        /// <param name="uniqueId"></param>
        protected void CommandRemove(Int64 uniqueId)
        {
            // Takes the same lock as CommandAdd, so a removal never interleaves with a duplicate
            // check and insert.
            if (_commandList != null)
                lock (_commandList) _commandList.Remove(uniqueId);
        }

        /// <summary>
        /// 유일 ID로 List의 명령을 가져온다
        /// </summary>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        protected Command GetCommandItem(Int64 uniqueId)
        {
            // ContainsKey and the indexer run under one lock, so an entry cannot be removed
            // between the check and the read.
            lock (_commandList)
            if (_commandList.ContainsKey(uniqueId))
                return _commandList[uniqueId];
            else
                return null;
        }
        #endregion

        #region Command message methods

        /// <summary>
        /// 명령문을 전송함 
        /// </summary>
        /// <param name="command">ICommand를 상속한 명령 객체</param>
        public void SendCommand(Command command)
        {
            // Sending needs a client that reports itself connected; otherwise nothing is
            // registered or sent, and ConnectionFail is raised instead.
            if (this._client != null && this._client.IsConnected)
            {
                // Only request commands are registered, since only they are paired with a
                // response. Registering before the send means a response that arrives quickly
                // already finds its entry.
                if (command.IsRequestCommand)
                    CommandAdd(command);
                this._client.SendCommand(command);
            }
            else
            {
                // The sender is the client, which is null if SetClient was never called, and the
                // event args are null, so handlers must not rely on either.
                if (this.ConnectionFail != null) 
                    this.ConnectionFail(this._client, null);
            }
        }

        /// <summary>
        /// 명령문을 직접 전송함 
        /// </summary>
        /// <param name="command">ICommand를 상속한 명령 객체</param>
        /// <param name="direct">직접 송신 여부</param>
        public void SendCommand(Command command, bool direct)
        {
            // Same connection check as the one-argument overload.
            if (this._client != null && this._client.IsConnected)
            {
                if (command.IsRequestCommand)
                    CommandAdd(command);
                // Registration works as in the other overload; only the direct flag is passed on
                // to the client.
                this._client.SendCommand(command, direct);
            }
            else
            {
                if (this.ConnectionFail != null) this.ConnectionFail(this._client, null);
            }
        }

        #endregion

        /// <summary>
        /// 자원 해제
        /// </summary>
        public virtual void Close()
        {
            // Closes the client but leaves the event subscriptions in place.
            if (this._client != null)
                this._client.Close();
            // Drops every pending request, so any later response to one of them arrives as info
            // without a send side and without a Tag.
            _commandList.Clear();
        }

        /// <summary>
        /// 명령문을 데이터를 받았을경우 발생됨 
        /// </summary>
        /// <param name="e">CommandEventArgs 데이터</param>
        protected virtual void OnCommandReceviedInfo(CommandInfoEventArgs e)
        {
            // Raised synchronously from InternalCommandReceived, before the subclass sees the
            // command.
            if (CommandReceivedInfo != null)
                CommandReceivedInfo(this, e);
        }

        #region Error log methods

        /// <summary>
        /// 로그객체에 에러로그를 추가함 
        /// </summary>
        /// <param name="e"></param>
        protected void WriteErrorLog(ErrorEventArgs e)
        {
            // Logging is skipped silently when there is no client or the client has no LogWriter.
            if (this.CommandClient == null)
                return;

            // 로그클래스에 로그가 들어가 있지 않다면 리턴
            if (this.CommandClient.LogWriter == null)
                return;

            // Any failure while building or writing the entry is swallowed, so a logging problem
            // never interrupts the XML parsing that calls this.
            try
            {
                // Logs at Error level in the Data category, with this.Name as the source; the
                // exception message and stack trace are empty strings when no exception was given.
                LogMessage log = new LogMessage(LogType.Error, LogCategory.Data, 0, (int)e.LogCode, this.Name, e.Message,
                    e.Exception == null ? String.Empty : e.Exception.Message,
                    e.Exception == null ? String.Empty : e.Exception.StackTrace, e.Remarks);
                // 로그객체에 에러 로그를 남김 
                this.CommandClient.LogWriter.Write(log.ToString());
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Base class for handlers owned by a CommandBase. It routes sends and error logs through
        /// that manager and holds the XML to DataTable parsing helpers.
        /// </summary>
        protected abstract class Base
        {
            private CommandBase _owner;

            /// <summary>
            /// Each handler implements this to process a command handed to it as
            /// InternalCommandEventArgs.
            /// </summary>
            protected internal abstract void ReceiveCommand(InternalCommandEventArgs e);
            
            public CommandBase Manager
            {
                // Set once by the constructor and never changed.
                get { return this._owner; }
            }

            public Base(CommandBase manager)
            {
                this._owner = manager;
            }

            /// <summary>
            /// Goes through the manager so that the connection check, request registration and
            /// response matching all apply to handler sends.
            /// </summary>
            protected virtual void SendCommand(Command command)
            {
                this._owner.SendCommand(command);
            }

            /// <summary>
            /// Same as the one-argument overload, passing the direct flag on to the manager.
            /// </summary>
            protected virtual void SendCommand(Command command, bool direct)
            {
                this._owner.SendCommand(command, direct);
            }

            /// <summary>
            /// Builds a version 1 header with a fresh ID from GetUniqueID; CommandAdd may still
            /// replace that ID if it collides with a pending request.
            /// </summary>
            protected internal static CommandHeaderVer1 CreateHeader(CommandType cmdType, UInt32 cmdCode, CommandDataType cmdDataType)
            {
                return new CommandHeaderVer1
                {
                    CommandType = cmdType,
                    CommandCode = cmdCode,
                    CommandDataType = cmdDataType,
                    UniqueId = CommandHeaderVer1.GetUniqueID(),
                };
            }

            /// <summary>
            /// All child elements, need to parsed Xml data, into System.Data.DataTable object.
            /// </summary>
            /// <param name="reader">Xml data reader object</param>
            /// <param name="table">Fill record after parsing the information object table</param>
            /// <param name="parentNode">parent tag name</param>
            /// <param name="thisNode">This tag name</param>
            public void XmlToDataTable(XmlReader reader, DataTable table, String parentNode, String thisNode)
            {
                // Scans forward for each non-empty thisNode element and turns its child elements
                // into one row, matching child names to column names and skipping names with no
                // column. It stops at parentNode's end tag. Example: with parentNode "list",
                // thisNode "item" and <list><item><id>1</id><name>a</name></item></list>, it reads
                // "1" and "a" into one row, breaks at </item>, then returns at </list>.
                String name = String.Empty;
                String value;
                DataRow row = null;
                DataColumn column = null;
                bool isColumnDefaultIsNull = false;
                String primaryColumnName = String.Empty;
                bool isPrimaryKey = false;

                // Records for each column whether its DefaultValue is DBNull, keyed by lower-case
                // name, so the setters can be told per column without rechecking.
                Dictionary<String, Boolean> defaultIsNulls = new Dictionary<String, Boolean>(table.Columns.Count);
                foreach (DataColumn col in table.Columns)
                {
                    defaultIsNulls.Add(col.ColumnName.ToLower(), Convert.IsDBNull(col.DefaultValue));
                }

                // Only the first key column is used for the presence check before insert; the
                // duplicate check further down uses the full key.
                if (table.PrimaryKey.Length > 0)
                {
                    primaryColumnName = table.PrimaryKey[0].ColumnName;
                    isPrimaryKey = true;
                }
                else
                {
                    primaryColumnName = String.Empty;
                    isPrimaryKey = false;
                }

                while (reader.Read())
                {
                    // Empty elements such as <item/> are skipped and produce no row.
                    if (CoreUtils.StringEquals(reader.Name, thisNode) && !reader.IsEmptyElement)
                    {
                        try
                        {
                            // Steps onto the first child. On malformed XML the error is logged and
                            // parsing ends, and rows already added stay in the table.
                            reader.Read();
                        }
                        catch (XmlException exp)
                        {
                            ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTable[1]: XmlException", exp);
                            WriteErrorLog(err);
                            return;
                        }
                        catch (Exception exp)
                        {
                            ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTable[1]: Exception", exp);
                            WriteErrorLog(err);
                            return;
                        }

                        // Reaching the parent's end tag here means there are no more records, so
                        // the method returns without creating a row.
                        if (CoreUtils.StringEquals(reader.Name, parentNode) && reader.NodeType == XmlNodeType.EndElement)
                            return;

                        // The row stays detached while fields are filled, and is only added to the
                        // table after the loop.
                        row = table.NewRow();
                        row.BeginEdit();
                        while (true)
                        {
                            // An end tag at this point is stepped over, so the field read starts
                            // at the next node.
                            if (reader.NodeType == XmlNodeType.EndElement)
                                reader.Read();

                            name = reader.Name;
                            try
                            {
                                // ReadElementContentAsString returns the text and moves the reader
                                // past the element's end tag, which is how this loop advances. A
                                // field that holds child elements throws here. Non-element nodes
                                // give an empty value.
                                value = reader.NodeType == XmlNodeType.Element ? reader.ReadElementContentAsString() : String.Empty;
                            }
                            catch (InvalidOperationException exp)
                            {
                                // On any read failure the error is logged and the row ends with
                                // the fields read so far; that partial row is still considered for
                                // insertion below.
                                ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTable[2]: InvalidOperationException", exp);
                                WriteErrorLog(err);
                                value = String.Empty;
                                break;
                            }
                            catch (XmlException exp)
                            {
                                ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTable[2]: XmlException", exp);
                                WriteErrorLog(err);
                                value = String.Empty;
                                break;
                            }
                            catch (ArgumentNullException exp)
                            {
                                ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTable[2]: ArgumentNullException", exp);
                                WriteErrorLog(err);
                                value = String.Empty;
                                break;
                            }
                            catch (Exception exp)
                            {
                                ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTable[2]: Exception", exp);
                                WriteErrorLog(err);
                                value = String.Empty;
                                break;
                            }

                            // Columns.Contains also matches names that differ only in case, and
                            // the lower-cased key finds the matching cache entry either way.
                            if (table.Columns.Contains(name))
                            {
                                column = table.Columns[name];
                                isColumnDefaultIsNull = defaultIsNulls[name.ToLower()];

                                // False keeps carriage returns in string values unchanged.
                                XmlStringTypeConvert(row, column, value, isColumnDefaultIsNull, false);
                            }

                            // An empty name means the reader is on a text node or at the end of
                            // the input, so the row is closed.
                            if (String.IsNullOrEmpty(reader.Name))
                                break;
                            // The row ends at the record's own end tag or at a node named "root".
                            if (CoreUtils.StringEquals(reader.Name, thisNode) == true || CoreUtils.StringEquals(reader.Name, "root") == true)
                                break;
                        }

                        if (isPrimaryKey ? (row[primaryColumnName] != null) : (row[0] != null))
                        {
                            // EndEdit commits the values set since BeginEdit before the row is
                            // added.
                            row.EndEdit();
                            try
                            {
                                if (isPrimaryKey)
                                {
                                    // Builds the full composite key in PrimaryKey order, so
                                    // Rows.Contains can tell whether a row with the same key
                                    // already exists. The first record with a given key wins and
                                    // later ones are dropped.
                                    object[] keys = new object[table.PrimaryKey.Length];
                                    int i = 0;
                                    foreach (DataColumn col in table.PrimaryKey)
                                        keys[i++] = row[col.ColumnName];

                                    if (!table.Rows.Contains(keys))
                                    {
                                        try
                                        {
                                            // Any failure while adding is swallowed, so that one
                                            // row is lost and parsing continues.
                                            table.Rows.Add(row);
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else
                                {
                                    table.Rows.Add(row);
                                }
                            }
                            catch (ConstraintException)
                            {
                                // A row that breaks a constraint is dropped, and the loop moves on
                                // to the next node without running the parent end check below on
                                // this pass.
                                continue;
                            }
                        }
                    }

                    // Returns on the parent's end tag, leaving the reader positioned on it for the
                    // caller.
                    if (CoreUtils.StringEquals(reader.Name, parentNode) && reader.NodeType == XmlNodeType.EndElement)
                        return;
                }
            }

            /// <summary>
            /// All child elements, need to parsed Xml data, into System.Data.DataTable object.
            /// </summary>
            /// <param name="reader">Xml data reader object</param>
            /// <param name="table">Fill record after parsing the information object table</param>
            /// <param name="parentNode">parent tag name</param>
            /// <param name="thisNode">Section block name</param>
            /// <param name="subObject">Need to a declarative delegate command when block</param>
            /// <param name="fillObject">Function that fills the row from a sub object</param>
            public void XmlToDataTableWithObject(XmlReader reader, DataTable table, String parentNode, String thisNode, Dictionary<String, Delegate> subObject, Dictionary<String, Delegate> fillObject)
            {
                // Works like XmlToDataTable with these differences: fields named in subObject are
                // read by a delegate that gets the reader and returns an object for that column. A
                // fillObject entry for the same name can first fill other columns from that
                // object. String values have a literal CDATA marker stripped and carriage returns
                // turned into Environment.NewLine.
                String name = String.Empty;
                String value;
                Object objValue;
                DataRow row = null;
                DataColumn column = null;
                bool isColumnDefaultIsNull = false;
                String primaryColumnName = String.Empty;
                bool isPrimaryKey = false;
                bool isSubObject = false;

                Dictionary<String, Boolean> defaultIsNulls = new Dictionary<String, Boolean>(table.Columns.Count);
                foreach (DataColumn col in table.Columns)
                {
                    defaultIsNulls.Add(col.ColumnName.ToLower(), Convert.IsDBNull(col.DefaultValue));
                }

                if (table.PrimaryKey.Length > 0)
                {
                    primaryColumnName = table.PrimaryKey[0].ColumnName;
                    isPrimaryKey = true;
                }
                else
                {
                    primaryColumnName = String.Empty;
                    isPrimaryKey = false;
                }

                while (reader.Read())
                {
                    if (CoreUtils.StringEquals(reader.Name, thisNode) && !reader.IsEmptyElement)
                    {
                        try
                        {
                            reader.Read();
                        }
                        catch (XmlException exp)
                        {
                            // Unlike XmlToDataTable, a failed read is logged and parsing carries
                            // on from wherever the reader stopped.
                            ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTableWithObject[1]: XmlException", exp);
                            WriteErrorLog(err);
                        }
                        catch (Exception exp)
                        {
                            ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTableWithObject[1]: Exception", exp);
                            WriteErrorLog(err);
                        }

                        // Here break has the same effect as return: the method ends with the
                        // reader on the parent's end tag.
                        if (CoreUtils.StringEquals(reader.Name, parentNode) && reader.NodeType == XmlNodeType.EndElement)
                            break;

                        row = table.NewRow();
                        row.BeginEdit();
                        while (true)
                        {
                            name = reader.Name;
                            // The delegate is called through DynamicInvoke with the reader as its
                            // only argument. It must consume the element, because this loop
                            // advances past a sub object only as far as the delegate reads.
                            if (subObject.ContainsKey(name) && !reader.IsEmptyElement)
                            {
                                isSubObject = true;
                                objValue = subObject[name].DynamicInvoke(reader);

                                // The string value is not used for sub object fields; the object
                                // goes into the column instead.
                                value = String.Empty;
                            }
                            else
                            {
                                isSubObject = false;
                                objValue = null;

                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    try
                                    {
                                        // ReadElementString accepts text-only content and moves
                                        // past the element's end tag; a field that contains child
                                        // elements throws and is logged with an empty value.
                                        value = reader.ReadElementString();
                                    }
                                    catch (XmlException exp)
                                    {
                                        ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTableWithObject[2]: XmlException", exp);
                                        WriteErrorLog(err);
                                        value = String.Empty;
                                    }
                                    catch (Exception exp)
                                    {
                                        ErrorEventArgs err = new ErrorEventArgs(LogCategory.Data, (LogCode)(-1), "CommandBase.Base.XmlToDataTableWithObject[2]: Exception", exp);
                                        WriteErrorLog(err);
                                        value = String.Empty;
                                    }
                                    // Strips a literal "![CDATA[" prefix and the last two
                                    // characters. Example: "![CDATA[abc]]" has length 13, so
                                    // Substring(8, 3) gives "abc". A value of 8 characters or
                                    // fewer is kept as it is.
                                    if (value.Length > 8)
                                    {
                                        if (value[0] == '!' && value[1] == '[' && value.Substring(0, 8).Equals(@"![CDATA["))
                                        {
                                            value = value.Substring(8, value.Length - 10);
                                        }
                                    }
                                }
                                else
                                {
                                    value = String.Empty;
                                    // Steps over the end tag a field with a nested element leaves.
                                    if (reader.NodeType == XmlNodeType.EndElement && !CoreUtils.StringEquals(name, thisNode))
                                        reader.Read();
                                }
                            }

                            if (table.Columns.Contains(name))
                            {
                                // True converts each carriage return: "a\rb" becomes "a",
                                // Environment.NewLine, then "b".
                                if (!isSubObject)
                                {
                                    column = table.Columns[name];
                                    isColumnDefaultIsNull = defaultIsNulls[name.ToLower()];

                                    XmlStringTypeConvert(row, column, value, isColumnDefaultIsNull, true);
                                }
                                else
                                {
                                    // fillObject runs before the column is assigned, so it can
                                    // fill other columns of the row from the parsed object.
                                    if (fillObject != null && fillObject.ContainsKey(name))
                                    {
                                        fillObject[name].DynamicInvoke(row, objValue);
                                    }

                                    // The column's DataType must accept whatever object the
                                    // subObject delegate returned.
                                    row[name] = objValue;
                                }
                            }
                            
                            // Tests the name captured before the read, whereas XmlToDataTable
                            // tests the reader's current name at this point.
                            if (String.IsNullOrEmpty(name))
                                break;

                            if (CoreUtils.StringEquals(reader.Name, thisNode) == true || CoreUtils.StringEquals(reader.Name, "root") == true)
                                break;
                        }

                        // Same insertion rules as XmlToDataTable, except that Rows.Add has no
                        // inner catch here.
                        if (isPrimaryKey ? (row[primaryColumnName] != null) : (row[0] != null))
                        {
                            row.EndEdit();
                            try
                            {
                                if (isPrimaryKey)
                                {
                                    object[] keys = new object[table.PrimaryKey.Length];
                                    int i = 0;
                                    foreach (DataColumn col in table.PrimaryKey)
                                        keys[i++] = row[col.ColumnName];

                                    // A ConstraintException from Add is caught below and the row
                                    // is dropped; any other exception from Add propagates to the
                                    // caller.
                                    if (!table.Rows.Contains(keys))
                                        table.Rows.Add(row);
                                }
                                else
                                {
                                    table.Rows.Add(row);
                                }
                            }
                            catch (ConstraintException)
                            {
                                continue;
                            }
                        }
                    }

                    // Stops on the parent's end tag and leaves the reader positioned on it.
                    if (CoreUtils.StringEquals(reader.Name, parentNode) && reader.NodeType == XmlNodeType.EndElement)
                        break;
                }
            }

            /// <summary>
            /// Picks a setter by the column's CLR type name. Types not listed here, such as
            /// DateTime or Double, are left unset, so the row keeps the column's default value.
            /// </summary>
            protected static void XmlStringTypeConvert(DataRow row, DataColumn column, String value, bool isDefaultIsNull, bool isCrToCrLf)
            {
                switch (column.DataType.Name)
                {
                    case "String":
                        // A null or empty string is stored as String.Empty, never as DBNull.
                        row[column.ColumnName] = String.IsNullOrEmpty(value) ? String.Empty : (isCrToCrLf ? value.Replace("\r", Environment.NewLine) : value);
                        break;
                    case "Int64":
                        DataTableUtils.SetInt64(row, column, value, isDefaultIsNull);
                        break;
                    case "Int32":
                        DataTableUtils.SetInt32(row, column, value, isDefaultIsNull);
                        break;
                    case "Int16":
                        DataTableUtils.SetInt16(row, column, value, isDefaultIsNull);
                        break;
                    case "Byte":
                        DataTableUtils.SetByte(row, column, value, isDefaultIsNull);
                        break;
                    case "Boolean":
                        DataTableUtils.SetBoolean(row, column, value, isDefaultIsNull);
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Forwards to the manager, so the entry is written with the manager's Name and its
            /// client's LogWriter; it is virtual so a handler can log elsewhere.
            /// </summary>
            protected virtual void WriteErrorLog(ErrorEventArgs e)
            {
                Manager.WriteErrorLog(e);
            }
        }

        /// <summary>
        /// 수신 이벤트 인자
        /// </summary>
        protected internal class InternalCommandEventArgs : CommandCoreEventArgs
        {
            /// <summary>
            /// Set by the subclass during CommandReceived; true on a response releases the matching
            /// request entry.
            /// </summary>
            public Boolean Handled { get; set; }

            public Byte ProtocolVersion
            {
                // Gives 0 when there is no header.
                get { return Header == null ? (Byte)0 : Header.ProtocolVersion; }
            }

            public InternalCommandEventArgs(CommandCoreEventArgs e) : base(e.Header, e.Stream, e.StartTime, e.EndTime, e.Size) { }

            /// <summary>
            /// The data string is not used; this overload copies ObjectData instead of Stream.
            /// </summary>
            public InternalCommandEventArgs(CommandCoreEventArgs e, String data) : base(e.Header, e.ObjectData, e.StartTime, e.EndTime, e.Size) { }

            /// <summary>
            /// Keeps the header and stream of e but takes the timing and size from the arguments.
            /// </summary>
            public InternalCommandEventArgs(CommandCoreEventArgs e, DateTime startTime, DateTime endTime, Int64 size) : base(e.Header, e.Stream, startTime, endTime, size) { }

            public InternalCommandEventArgs(CommandCoreEventArgs e, String data, DateTime startTime, DateTime endTime, Int64 size) : base(e.Header, e.ObjectData, startTime, endTime, size) { }

            public InternalCommandEventArgs() { }

            public InternalCommandEventArgs(ICommandHeader header, string data) : base(header, data) { }

            public InternalCommandEventArgs(ICommandHeader header, TextReader stream) : base(header, stream) { }

            public InternalCommandEventArgs(ICommandHeader header, String data, DateTime startTime, DateTime endTime, Int64 size) : base(header, data, startTime, endTime, size) { }

            public InternalCommandEventArgs(ICommandHeader header, TextReader stream, DateTime startTime, DateTime endTime, Int64 size) : base(header, stream, startTime, endTime, size) { }

            /// <summary>
            /// Holds the requesting command's Owner when the response matched a registered request,
            /// and null otherwise.
            /// </summary>
            public Object Tag { get; set; }
        }
    }

    #endregion
}
