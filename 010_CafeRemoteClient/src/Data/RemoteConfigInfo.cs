using System.IO;
using System.Windows.Forms;
using CafeRemote.Core.Configure;


namespace CafeRemote.Client.Data
{
    /// <summary>
    /// Agent configure information class.
    /// </summary>
    internal class RemoteConfigInfo : AppConfigure
    {

        private static RemoteConfigInfo _config;        //auto properties parameter.
        private static string _configFileName;          //configuration xml file name.

        

        /// <summary>
        /// Get configuratkion file name for initialize. or set full path + file name.
        /// </summary>
        public static string CONFIG_FILE_NAME
        {
            get
            {
                // An empty or unset name falls back to CafeRemote.Client.config in the application
                // startup folder.
                if (string.IsNullOrEmpty(_configFileName))
                {
                    _configFileName = Application.StartupPath + "\\CafeRemote.Client.config";
                }

                return _configFileName;
            }
            set
            {
                // Only an existing file is accepted; otherwise FileNotFoundException is thrown and
                // the previous name is kept. A new name does not change an already created Config
                // until ReloadConfig runs.
                if (File.Exists(value))
                {
                    _configFileName = value;
                }
                else
                {
                    throw new FileNotFoundException( "Can not found config file : " + value);
                }
            }
        }
        
        /// <summary>
        /// Get traunt configuration object.
        /// </summary>
        public static RemoteConfigInfo Config
        {
            get
            {
                // Created on first access from CONFIG_FILE_NAME, so any custom name must be set
                // before Config is first read.
                if(_config == null)
                {
                    _config = new RemoteConfigInfo(CONFIG_FILE_NAME);
                }

                return _config;
            }
        }

        /// <summary>
        /// *Caution* this method will recreate application configure object.
        /// </summary>
        public static void ReloadConfig()
        {
            // Replaces the shared instance; objects taken from Config earlier keep their old
            // values.
            _config = new RemoteConfigInfo(CONFIG_FILE_NAME);
        }

        /// <summary>
        /// Relay server IP address.
        /// </summary>
        public string RelayServerIP { get; private set; }

        /// <summary>
        /// Relay server port.
        /// </summary>
        public int RelayServerPort { get; private set; }


        /// <summary>
        /// is Is asynchronized socket.
        /// </summary>
        public bool IsAsyncMode { get; private set; }

        /// <summary>
        /// is Receive timeout in socket.
        /// </summary>
        public int ReceiveTimeout { get; private set; }

        /// <summary>
        /// is Send timeout in socket.
        /// </summary>
        public int SendTimeout { get; private set; }
       
        /// <summary>
        /// is send/receive buffer size int stream.
        /// </summary>
        public int StreamBufferSize { get; private set; }

        /// <summary>
        /// Connection status check period.
        /// </summary>
        public int ConnectionCheckPeriod { get; private set; }

        /// <summary>
        /// No delay in socket.
        /// </summary>
        public bool NoDelay { get; private set; }

        #region Constructor, Destructor

        /// <summary>
        /// Default Constructor. this Constructor is Private.
        /// </summary>
        private RemoteConfigInfo()
        {
        }

        /// <summary>
        /// Initialize by configure file name.
        /// </summary>
        /// <param name="confFile">Configure file full path and name.</param>
        private RemoteConfigInfo(string confFile)
        {
            // Order matters: the file name is assigned before LoadConfigure runs.
            ConfigureFile = confFile;
            LoadConfigure();
        }

        #endregion Constructor, Destructor

        /// <summary>
        /// Load service configuration file.
        /// </summary>
        public new void LoadConfigure()
        {
            // The base load runs first; the values below are read from AppConfigManager
            // afterwards.
            base.LoadConfigure();

            // Missing keys take the given defaults, e.g. an empty relay address, port 7878, and
            // 30000 for both timeouts.
            RelayServerIP = AppConfigManager.GetStringValue("RELAY_SERVER_IP", string.Empty);
            RelayServerPort = AppConfigManager.GetInt32Value("RELAY_SERVER_PORT", 7878);

            IsAsyncMode = AppConfigManager.GetBooleanValue("IS_ASYNC", true);
            ReceiveTimeout = AppConfigManager.GetInt32Value("RECEIVE_TIMEOUT", 30000);
            SendTimeout = AppConfigManager.GetInt32Value("SEND_TIMEOUT", 30000);
            ConnectionCheckPeriod = AppConfigManager.GetInt32Value("CONN_CHECK_PERIOD", 20000);
            StreamBufferSize = AppConfigManager.GetInt32Value("STREAM_BUFFER_SIZE", 1024);

            NoDelay = AppConfigManager.GetBooleanValue("NO_DELAY", false);

        }
    }
}
