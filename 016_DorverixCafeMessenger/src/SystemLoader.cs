/*
 * Loads all startup state for the messenger and exposes it through static properties. The
 * constructor reads site, environment, theme and account settings, creates the attachment info,
 * and loads logo images, window positions, the file manager form and the call reserve scheduler,
 * in that order. Start then sets up networking, initializes the file manager and the picture
 * manager, and raises LoadCompleted. Static fields are assigned by the constructor and Start, so
 * their properties hold null until those have run. NetworkDispose tears down the network manager
 * and the file manager, and Dispose calls it.
 */
namespace Dorverix.CafeMessenger
{
   using System;
   using System.Collections.Generic;
   using System.Drawing;
   using System.Reflection;
   using System.ComponentModel;
   using System.Windows.Forms;
   using System.IO;

   using Gallatia.Windows.Forms;

   using Dorverix.CafeMessenger.Data;
   using Dorverix.CafeMessenger.Data.Info;
   using Dorverix.Log;
   using Dorverix.Windows.Forms;
   using Dorverix.CafeMessenger.Core;
   using Dorverix.CafeMessenger.Core.Data;
   using Dorverix.CafeMessenger.Core.Net;
   using Dorverix.CafeMessenger.Net;
   using Dorverix.CafeMessenger.Commands;
   using Dorverix.CafeMessenger.Manager;
   using Dorverix.CafeMessenger.Biz;

   /// <summary>
   /// Derives from Control, which gives each instance the Handle used by MultiRunCode. It also
   /// serves as the ILog handed to the network manager.
   /// </summary>
   [ToolboxItem(false)]
   sealed class SystemLoader : Control, ILog
   {
      /// <summary>
      /// Static event raised at the end of Start; handlers must attach before Start runs.
      /// </summary>
      public static event EventHandler LoadCompleted;

      #region System Static Properties
      static Version _version = null;
      /// <summary>
      /// Reads the Version attribute on the executing assembly once and caches it. Indexing [0]
      /// throws if the assembly has no such attribute.
      /// </summary>
      public static Version Version
      {
         get
         {
            if (_version == null)
            {
               _version = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(Version), true)[0] as Version;
            }
            return _version;
         }
      }

      static SiteInfo siteInfo = null;
      public static SiteInfo SiteInfo
      {
         get
         {
            return siteInfo;
         }
      }

      static EnvironmentInfo environment = null;
      public static EnvironmentInfo Environment
      {
         get
         {
            return environment;
         }
      }

      static ThemeInfo theme = null;
      public static ThemeInfo Theme
      {
         get
         {
            return theme;
         }
      }

      static AccountInfo account = null;
      public static AccountInfo Account
      {
         get
         {
            return account;
         }
      }

      static NetworkManager networkMan = null;
      internal static NetworkManager NetworkManager
      {
         get
         {
            return networkMan;
         }
      }

      /// <summary>
      /// Both commands are created in NetworkInitialize and stay null until Start has run.
      /// </summary>
      internal static CafeCommand CafeCommand { get; private set; }

      internal static FileCommand FileManagerCommand { get; private set; }
      #endregion
      #region Properties

      static NetworkClient _cafeClient = null;
      /// <summary>
      /// Instance accessor over a static field, so every instance returns the same client.
      /// </summary>
      internal NetworkClient CafeClient
      {
         get
         {
            return _cafeClient;
         }
      }

      bool _isMultiRun = false;
      /// <summary>
      /// Empty for a single instance. With multi-run enabled, it is a dash plus this control's
      /// handle; reading Handle creates the handle if none exists yet.
      /// </summary>
      private string MultiRunCode
      {
         get
         {
            if (!_isMultiRun)
            {
               return string.Empty;
            }
            return "-" + this.Handle.ToString();
         }
      }

      #endregion
      #region Images

      static Bitmap bmpLoginLogo;
      static Bitmap bmpLoginLogoSilver;
      static Bitmap bmpMyInfoLogo;
      static Bitmap bmpMyInfoLogoSilver;

      /// <summary>
      /// Reads the image from the active localizer each time rather than from the logo fields.
      /// </summary>
      internal static Bitmap LoginLogo { get { return Localizer.Active.GetImage("img_loginlogo") as Bitmap; } }

      internal static Bitmap MyInfoLogo
      {
         get
         {
            // Picks the silver variant when the UI is in silver mode.
            return UIUtils.IsSilverMode ? bmpMyInfoLogoSilver : bmpMyInfoLogo;
         }
      }
      #endregion
      #region File Attachment Routine Fields

      private static AttachmentInfo attachment = null;
      internal static AttachmentInfo Attachment
      {
         get { return attachment; }
      }

      private static frmFileManager fileManager = null;
      /// <summary>
      /// Exposes the file manager form through its ITransmitManager interface; returns null after
      /// NetworkDispose.
      /// </summary>
      internal static ITransmitManager FileManager
      {
         get
         {
            return fileManager;
         }
      }

      public static bool HasMyChatGroup { get; set; }

      #endregion
      #region JSON Communication support Routine Fields

      private static CallReserveScheduler callReserveScheduler = null;
      internal static CallReserveScheduler CallReserveScheduler
      {
         get
         {
            return callReserveScheduler;
         }
      }
      #endregion
      #region Custom Styled Properties

      public static System.Drawing.Icon MainIcon { get; set; }

      /// <summary>
      /// Each limit below comes from the attachment info for offline-message transfers and from the
      /// site's attachment settings otherwise. attachment is created in the constructor, so these
      /// must not be read before an instance exists.
      /// </summary>
      public static long MessageMaxSize
      {
         get
         {
            if (attachment.DestType == DestType.OfflineMessage)
            {
               return attachment.MessageMaxSize;
            }
            return siteInfo.Basic.Attach.MessageMaxSize;
         }
      }

      public static int MessageMaxCount
      {
         get
         {
            if (attachment.DestType == DestType.OfflineMessage)
            {
               return attachment.MessageMaxCount;
            }
            return siteInfo.Basic.Attach.MessageMaxCount;
         }
      }

      public static string MessageSizeString
      {
         get
         {
            if (attachment.DestType == DestType.OfflineMessage)
            {
               return attachment.MessageSizeString;
            }
            return siteInfo.Basic.Attach.MessageSizeString;
         }
      }

      public static long ChatMaxSize
      {
         get
         {
            if (attachment.DestType == DestType.OfflineMessage)
            {
               return attachment.ChatMaxSize;
            }
            return siteInfo.Basic.Attach.ChatMaxSize;
         }
      }

      public static string ChatSizeString
      {
         get
         {
            if (attachment.DestType == DestType.OfflineMessage)
            {
               return attachment.ChatSizeString;
            }
            return siteInfo.Basic.Attach.ChatSizeString;
         }
      }
      #endregion

      /// <summary>
      /// Order matters: the environment needs the site's base download path, so the site info is
      /// read first.
      /// </summary>
      public SystemLoader(bool isMultiRun)
      {
         string rootPath = CoreUtils.RootPath;
         this._isMultiRun = isMultiRun;

         //--사이트 정보 로드
         siteInfo = new SiteInfo(); siteInfo.Path = rootPath;
         siteInfo.Read();

         //--환경 설정 정보 로드
         environment = new EnvironmentInfo(rootPath, siteInfo.Basic.Attach.BaseDownPath);
         environment.Read();

         //--테마 정보 로드
         theme = new ThemeInfo(CoreUtils.SettingPath);
         theme.Read();

         //--계정 정보 로드
         account = new AccountInfo(rootPath);
         account.Read();

         attachment = new AttachmentInfo();

         //--Site 이미지 로드
         LoadSiteResource(rootPath);

         //--윈도우 창 Pos 정보 로드
         WindowPosManager.Load();

         //--파일 전송기 초기화
         fileManager = new frmFileManager();

         //--CallReserveScheduler 초기화
         callReserveScheduler = new CallReserveScheduler();
      }

      /// <summary>
      /// Disposing any instance tears down the static network and file managers used by the whole
      /// process.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         NetworkDispose();
         base.Dispose(disposing);
      }

      /// <summary>
      /// Sets each field to null after disposing it, so a second call does nothing.
      /// </summary>
      public static void NetworkDispose()
      {
         if (networkMan != null)
         {
            networkMan.Dispose();
            networkMan = null;
         }

         if (fileManager != null)
         {
            fileManager.Dispose();
            fileManager = null;
         }
      }

      /// <summary>
      /// Loads site-specific logos from an optional resource assembly in the root folder. If the
      /// assembly is absent or loading throws, all four default control images are used. If only
      /// one property is missing, only that image falls back. If the resources type is not found,
      /// the logo fields keep their previous values.
      /// </summary>
      private void LoadSiteResource(string path)
      {
         string assemFile = path + "\\CafeMessenger.SResource.dll";

         if (!File.Exists(assemFile))
         {
            bmpLoginLogo = ResManager.GetControlImage("login_logo", false);
            bmpLoginLogoSilver = ResManager.GetControlImage("login_logo", true);
            bmpMyInfoLogo = ResManager.GetControlImage("myinfo_logo", false);
            bmpMyInfoLogoSilver = ResManager.GetControlImage("myinfo_logo", true);
            return;
         }

         try
         {
            System.Reflection.Assembly assem = System.Reflection.Assembly.LoadFile(assemFile);

            if (assem == null)
            {
               return;
            }

            Type resImages = assem.GetType("Dorverix.CafeMessenger.SiteResource.Properties.Resources");

            if (resImages != null)
            {
               System.Reflection.PropertyInfo imgProp = resImages.GetProperty("ctrl_login_logo");
               // The resource properties are static, so GetValue takes a null target.
               bmpLoginLogo = (imgProp == null) ? ResManager.GetControlImage("login_logo", false) : (Bitmap)imgProp.GetValue(null, null);

               imgProp = resImages.GetProperty("ctrl_login_logo_silver");
               bmpLoginLogoSilver = (imgProp == null) ? ResManager.GetControlImage("login_logo", true) : (Bitmap)imgProp.GetValue(null, null);

               imgProp = resImages.GetProperty("ctrl_myinfo_logo");
               bmpMyInfoLogo = (imgProp == null) ? ResManager.GetControlImage("myinfo_logo", false) : (Bitmap)imgProp.GetValue(null, null);

               imgProp = resImages.GetProperty("ctrl_myinfo_logo_silver");
               bmpMyInfoLogoSilver = (imgProp == null) ? ResManager.GetControlImage("myinfo_logo", true) : (Bitmap)imgProp.GetValue(null, null);
            }
         }
         catch( Exception ex )
         {
            LogUtil.DLog.ERROR(string.Format("SystemLoader.LoadSiteResource Exception: {0}", ex));
            bmpLoginLogo = ResManager.GetControlImage("login_logo", false);
            bmpLoginLogoSilver = ResManager.GetControlImage("login_logo", true);
            bmpMyInfoLogo = ResManager.GetControlImage("myinfo_logo", false);
            bmpMyInfoLogoSilver = ResManager.GetControlImage("myinfo_logo", true);
         }
      }

      /// <summary>
      /// Runs after construction, in this order: networking, file manager, picture manager, then
      /// LoadCompleted.
      /// </summary>
      public void Start()
      {
         NetworkInitialize();
         fileManager.Initialize();

         //--- DOC: Initialize Picture Manager
         PictureManager.Initialize();

         OnLoadCompleted();
      }

      private void NetworkInitialize()
      {
         // The loader passes itself as the log sink.
         networkMan = new NetworkManager((IServerInfo)siteInfo.Server, (ILog)this);

         networkMan.AddCafeClient("UCA", SiteInfo.Server.UseUcaSSL);
         // The client registered under "UCA" is fetched back and cast; both commands below share
         // this one client.
         _cafeClient = (NetworkClient)networkMan.GetClient(NetServerType.UCA, "UCA");

         CafeCommand = new CafeCommand() { Name = "Cafe", AsyncReceiveCommand = true };
         CafeCommand.SetClient(_cafeClient);

         FileManagerCommand = new FileCommand() { Name = "File Manager" };
         FileManagerCommand.SetClient(_cafeClient);
      }

      /// <summary>
      /// Both column methods pass straight through to WindowPosManager.
      /// </summary>
      public static void GetColumnData(string name, ref List<SmartColumnHeader> columns)
      {
         WindowPosManager.GetColumnData(name, ref columns);
      }

      public static void SetColumnData(string name, List<SmartColumnHeader> columns)
      {
         WindowPosManager.SetColumnData(name, columns);
      }

      /// <summary>
      /// Log messages from the network layer are discarded.
      /// </summary>
      void ILog.Write(string msg)
      {
      }

      void ILog.Write(object message)
      {
      }

      /// <summary>
      /// Raises LoadCompleted synchronously on the thread that called Start.
      /// </summary>
      private void OnLoadCompleted()
      {
         if (LoadCompleted != null)
         {
            LoadCompleted(this, EventArgs.Empty);
         }
      }
   }
}
