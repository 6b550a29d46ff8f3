/*
 * Saves each window's bounds and opacity, and each list's column layout, by name in one JSON file
 * under the application root. Load builds the file path and calls Read, which fills two static
 * dictionaries. SetWindow applies a stored rectangle to a form before it is shown, and SaveWindow
 * records the form's bounds while it is in Normal state. Every bounds change goes through
 * SetPosData, which updates the dictionary and rewrites the whole file through Write; column
 * layouts reach disk only on the next such write. A list of names currently showing makes a second
 * window with the same name open 25 pixels down and right of the first.
 */
namespace Dorverix.CafeMessenger.Manager
{
   using System;
   using System.Collections.Generic;
   using System.Text;
   using System.IO;
   using System.Linq;
   using System.Windows.Forms;
   using System.Drawing;

   using Dorverix.Net.Json;
   using Gallatia.Windows.Forms;

   using Dorverix.Windows.Forms;
   using Dorverix.CafeMessenger.Core;
   using Newtonsoft.Json;

   #region Rapper classes
   /// <summary>
   /// All state is static and shared by the whole process. Window keys are lowercased names, while
   /// column table names are used exactly as passed. Load must run first so fileName is set before
   /// anything calls Write.
   /// </summary>
   internal class WindowPosManager
   {
      /// <summary>
      /// Window bounds keyed by lowercased name; filled by Read and by SetPosData.
      /// </summary>
      static Dictionary<string, WinInfo> winDic = new Dictionary<string, WinInfo>();
      /// <summary>
      /// Column layouts: table name mapped to a map of column name to index and width.
      /// </summary>
      static Dictionary<string, Dictionary<string, ColumnInfo>> colDic = new Dictionary<string, Dictionary<string, ColumnInfo>>();
      /// <summary>
      /// Lowercased names that SetWindow has positioned and SaveWindow has not yet removed.
      /// GetPosData uses membership here to cascade another window of the same name.
      /// </summary>
      static List<string> showingWinList = new List<string>();

      /// <summary>
      /// Full path of the JSON file, set by Load; Read and Write use it as is.
      /// </summary>
      public static string fileName;

      static WindowPosManager()
      {
      }

      #region Public functions

      /// <summary>
      /// Builds the path from the root folder and a localized file name, then reloads the stored
      /// data from disk.
      /// </summary>
      public static void Load()
      {
         string path = CoreUtils.RootPath;
         fileName = string.Format("{0}\\{1}", path, Localizer.GetString(StringID.Fname_WinPos));
         Read();
      }

      /// <summary>
      /// Call before the form is shown. Looks up the stored rectangle and, if one exists, passes it
      /// to SetVisibilityWindow, then marks the name as showing so the next SetWindow for it
      /// cascades.
      /// </summary>
      public static void SetWindow(Form owner, string name)
      {
         var key = name.ToLower();
         WinPosEventArgs events = new WinPosEventArgs(key);
         GetPosData(owner, events);
         // When nothing is stored, GetPosData has instead hooked Shown so the first bounds get
         // recorded.
         if (events.HasData)
         {
            owner.SuspendLayout();
            SetVisibilityWindow(owner, new Rectangle(events.X, events.Y, events.Width, events.Height));
            owner.ResumeLayout();
         }
         if (!showingWinList.Contains(key))
         {
            showingWinList.Add(key);
         }
      }

      /// <summary>
      /// Tests whether the top of the rectangle's client area, or its bottom edge, falls within the
      /// vertical range of a screen whose working area contains the rectangle's horizontal center.
      /// If neither does, the form is centered; otherwise the rectangle is applied, but only while
      /// the form is not yet visible.
      /// </summary>
      public static void SetVisibilityWindow(Form owner, Rectangle area)
      {
         var mainPoint = owner.PointToScreen(new Point(0, 0));
         var mainDeskPoint = owner.DesktopLocation;
         // Distance from the window origin to the client origin, i.e. title bar and border. For
         // example, client at (108,131) and desktop location (100,100) gives a height of 31.
         var mainDeskSize = new Size(mainPoint.X - mainDeskPoint.X, mainPoint.Y - mainDeskPoint.Y);
         var titlePointY = area.Y;
         // Top of the client area if the window were placed at area.
         var bodyPointY = area.Y + mainDeskSize.Height;
         var bottomPointY = area.Y + area.Height;
         var centerX = area.Left + (area.Width / 2);

         var isTitleVisibility = false;
         var isBodyVisibility = false;
         var isBottomVisibility = false;
         var hasActiveVisibility = true;

         var screens = Screen.AllScreens;
         foreach (var screen in screens)
         {
            var workingArea = screen.WorkingArea;
            var screenTop = Math.Min(workingArea.Top, screen.WorkingArea.Bottom);
            var screenBottom = Math.Max(workingArea.Top, screen.WorkingArea.Bottom);
            // Limits the checks to screens whose horizontal span covers centerX. It is tested at
            // the screen's own top, so any screen with non-zero height that spans that X
            // qualifies.
            var isCenterVisibility = screen.WorkingArea.Contains(centerX, screenTop);

            if (screenTop <= titlePointY && screenBottom > titlePointY)
            {
               if (isCenterVisibility)
               {
                  isTitleVisibility |= (screenTop <= titlePointY && screenBottom > titlePointY);
               }
            }
            if (screenTop <= bodyPointY && screenBottom > bodyPointY)
            {
               if (isCenterVisibility)
               {
                  isBodyVisibility |= (screenTop <= bodyPointY && screenBottom > bodyPointY);
               }
            }
            if (screenTop <= bottomPointY && screenBottom > bottomPointY)
            {
               if (isCenterVisibility)
               {
                  isBottomVisibility |= (screenTop <= bottomPointY && screenBottom > bottomPointY);
               }
            }
         }
         // True when neither the body top nor the bottom lands on a qualifying screen. For
         // example, area.Y 2000 with height 400 on a single 1080-high screen leaves both flags
         // false, so the form is recentered.
         hasActiveVisibility = !(isBodyVisibility || isBottomVisibility);
         if (hasActiveVisibility)
         {
            if (!owner.Visible)
            {
               // Before the first show, Windows centers the form, and Location and Size are left
               // unchanged.
               owner.StartPosition = FormStartPosition.CenterScreen;
               return;
            }
            // Already visible: center the form on the screen it is on now. If the form is larger
            // than the working area, the computed corner falls outside it, and the form goes 10
            // pixels in from the corner instead.
            var activeDesktopSize = Screen.GetWorkingArea(owner);
            var left = activeDesktopSize.X + ((activeDesktopSize.Width - owner.Width) / 2);
            var top = activeDesktopSize.Y + ((activeDesktopSize.Height - owner.Height) / 2);
            if (!activeDesktopSize.Contains(left, top))
            {
               left = activeDesktopSize.X + 10;
               top = activeDesktopSize.Y + 10;
            }
            owner.Location = new Point(left, top);
            return;
         }
         
         // For a visible form whose rectangle is on screen, nothing changes. The rectangle is
         // applied only before show, with Manual start position so Windows keeps the given
         // location.
         if (!owner.Visible)
         {
            owner.StartPosition = FormStartPosition.Manual;
            owner.Location = new Point(area.X, area.Y);
            owner.Size = new Size(area.Width, area.Height);
         }
      }

      /// <summary>
      /// Minimized or maximized forms are skipped so their stored normal bounds stay. Otherwise the
      /// method stores bounds and opacity, writes the file, and clears the showing mark so the next
      /// open of this name uses the saved spot without an offset.
      /// </summary>
      public static void SaveWindow(Form owner, string name)
      {
         if (owner.WindowState != FormWindowState.Normal)
         {
            return;
         }
         var key = name.ToLower();
         WinPosEventArgs events = new WinPosEventArgs(key);
         events.X = owner.Left;
         events.Y = owner.Top;
         events.Width = owner.Width;
         events.Height = owner.Height;
         events.Opacity = owner.Opacity;
         SetPosData(owner, events);
         if (showingWinList.Contains(key))
         {
            showingWinList.Remove(key);
         }
      }

      #endregion
      #region Private/protected functions

      /// <summary>
      /// Fills e from the stored entry. If a window of that name is already showing, the stored
      /// bounds are shifted by 25 pixels. When the shifted rectangle fits its screen's working area
      /// it is used; otherwise the same size is centered on that screen. Either way the result is
      /// stored and written, so a third window cascades from the second.
      /// </summary>
      static void GetPosData(object sender, WinPosEventArgs e)
      {
         string name = e.NickName.ToLower();
         if (winDic.ContainsKey(name))
         {
            WinInfo findInfo = winDic[name];
            if (showingWinList.Contains(name))
            {
               findInfo = winDic[name];
               // Example: a stored position of (100,100) becomes (125,125).
               var tmpBounds = new Rectangle(findInfo.X + 25, findInfo.Y + 25, findInfo.Width, findInfo.Height);
               var findScreen = Screen.FromRectangle(tmpBounds);
               if (findScreen.WorkingArea.Contains(tmpBounds))
               {
                  e.X = tmpBounds.X;
                  e.Y = tmpBounds.Y;
                  e.Width = tmpBounds.Width;
                  e.Height = tmpBounds.Height;
                  e.Opacity = findInfo.Opacity;
                  e.HasData = true;
                  SetPosData(sender, e);
               }
               else
               {
                  var workArea = findScreen.WorkingArea;
                  // Centers the window in the working area. For example, a working area 0 to 1920
                  // wide and a width of 800 give X = 1920 - 960 - 400 = 560.
                  e.X = (workArea.Right - (workArea.Width / 2)) - (tmpBounds.Width / 2);
                  e.Y = (workArea.Bottom - (workArea.Height / 2)) - (tmpBounds.Height / 2);
                  e.Width = tmpBounds.Width;
                  e.Height = tmpBounds.Height;
                  e.Opacity = findInfo.Opacity;
                  e.HasData = true;
               }
               SetPosData(sender, e);
            }
            else
            {
               // No other window of this name is showing, so the stored bounds are used unchanged.
               e.X = findInfo.X;
               e.Y = findInfo.Y;
               e.Width = findInfo.Width;
               e.Height = findInfo.Height;
               e.Opacity = findInfo.Opacity;
               e.HasData = true;
            }
            LogUtil.DLog.DEBUG(string.Format("[WindowPosManager.GetPosData] Name: {0}, Info: {1}", name, findInfo));
            return;
         }
         // No stored entry: HasData stays false. For a form in Normal state, its bounds are
         // recorded once it is first shown, which creates the entry and writes the file.
         e.HasData = false;
         var frm = sender as Form;
         if (frm != null && !frm.IsDisposed && frm.WindowState == FormWindowState.Normal)
         {
            frm.Shown += (snd, ev) =>
            {
               WinPosEventArgs events = new WinPosEventArgs(name);
               events.X = frm.Left;
               events.Y = frm.Top;
               events.Width = frm.Width;
               events.Height = frm.Height;
               events.Opacity = frm.Opacity;
               SetPosData(frm, events);
            };
         }
      }

      /// <summary>
      /// Clamps iP1 to the range iM1..iM2. For example, (5, 10, 20) gives 10, and (25, 10, 20)
      /// gives 20.
      /// </summary>
      private int NormalizeInside(int iP1, int iM1, int iM2)
      {
         if (iP1 <= iM1)
         {
            return iM1;
         }
         if (iP1 >= iM2)
         {
            return iM2;
         }
         return iP1;
      }

      /// <summary>
      /// Inserts or updates the entry under the lowercased name, then rewrites the whole file, so
      /// every call costs one file write.
      /// </summary>
      private static void SetPosData(object sender, WinPosEventArgs e)
      {
         string name = e.NickName.ToLower();
         if (winDic.ContainsKey(name))
         {
            WinInfo findInfo = winDic[name];
            findInfo.X = e.X;
            findInfo.Y = e.Y;
            findInfo.Width = e.Width;
            findInfo.Height = e.Height;
            findInfo.Opacity = e.Opacity;
            winDic[name] = findInfo;
         }
         else
         {
            WinInfo findInfo = new WinInfo();
            findInfo.X = e.X;
            findInfo.Y = e.Y;
            findInfo.Width = e.Width;
            findInfo.Height = e.Height;
            findInfo.Opacity = e.Opacity;
            winDic.Add(name, findInfo);
         }
         Write();
      }

      /// <summary>
      /// Applies the saved display index and width to each column whose name is stored, then sorts
      /// the list by DisplayIndex. Columns with no stored entry keep their values, and an unknown
      /// table name leaves the list untouched.
      /// </summary>
      public static void GetColumnData(string name, ref List<SmartColumnHeader> columns)
      {
         if (colDic.ContainsKey(name))
         {
            var findInfoList = colDic[name];
            foreach (var col in columns)
            {
               if (!findInfoList.ContainsKey(col.Name))
               {
                  continue;
               }
               var findInfo = findInfoList[col.Name];
               col.DisplayIndex = findInfo.Index;
               col.Width = findInfo.Width;
            }
            // List.Sort is not stable, so columns with equal DisplayIndex may change their
            // relative order.
            columns.Sort(CompareColumnInfo);

         }
      }

      private static int CompareColumnInfo(SmartColumnHeader x, SmartColumnHeader y)
      {
         return x.DisplayIndex.CompareTo(y.DisplayIndex);
      }

      /// <summary>
      /// Updates the in-memory layout only; it reaches disk with the next Write, i.e. the next
      /// window position save. If any column is new to the stored set, the whole set is rebuilt
      /// from the current list. Otherwise indexes and widths are updated in place, and stored
      /// columns missing from the list are kept.
      /// </summary>
      public static void SetColumnData(string name, List<SmartColumnHeader> columns)
      {
         if (colDic.ContainsKey(name))
         {
            var findInfoList = colDic[name];
            //--추가된 항목이 있을 경우.
            foreach (var col in columns)
            {
               if (!findInfoList.ContainsKey(col.Name))
               {
                  findInfoList.Clear();
                  foreach (var innerCol in columns)
                  {
                     ColumnInfo newInfo = new ColumnInfo()
                     {
                        ColName = innerCol.Name,
                        Index = innerCol.DisplayIndex,
                        Width = innerCol.Width,
                     };
                     findInfoList.Add(innerCol.Name, newInfo);
                  }
                  // The rebuild already covered every column, so the loop ends here.
                  break;
               }
               var findInfo = findInfoList[col.Name];
               findInfo.Index = col.DisplayIndex;
               findInfo.Width = col.Width;
            }
         }
         else
         {
            // An empty list creates no entry for a table not seen before.
            if (columns.Count == 0)
            {
               return;
            }
            var cols = new Dictionary<string, ColumnInfo>();
            foreach (var col in columns)
            {
               var info = new ColumnInfo()
               {
                  ColName = col.Name,
                  Index = col.DisplayIndex,
                  Width = col.Width,
               };
               // Two columns with the same Name make Dictionary.Add throw.
               cols.Add(col.Name, info);
            }
            colDic.Add(name, cols);
         }
      }

      /// <summary>
      /// Replaces the window entries from the file; a missing file leaves them empty. Only winDic
      /// is cleared here. Any IO or JSON error is logged, and entries added before the error
      /// remain.
      /// </summary>
      internal static void Read()
      {
         winDic.Clear();
         if (!File.Exists(fileName))
         {
            return;
         }
         try
         {
            WinPosRapper posRap = JsonConvert.DeserializeObject<WinPosRapper>(File.ReadAllText(fileName));
            if (posRap.WinPosInfos != null && posRap.WinPosInfos.Count > 0)
            {
               posRap.WinPosInfos.ForEach(info =>
               {
                  if (string.IsNullOrEmpty(info.Name))
                  {
                     return;
                  }
                  // Names go in as stored in the file. Write always saves the lowercased
                  // dictionary keys. A repeated name makes Add throw, which stops the load at that
                  // entry.
                  winDic.Add(info.Name, info);
               });
            }
            if (posRap.ColumnInfos != null && posRap.ColumnInfos.Count > 0)
            {
               posRap.ColumnInfos.ForEach(infoRap =>
               {
                  if (infoRap.Columns == null || infoRap.Columns.Count == 0)
                  {
                     return;
                  }
                  Dictionary<string, ColumnInfo> headers = new Dictionary<string, ColumnInfo>();
                  infoRap.Columns.ForEach(info =>
                  {
                     headers.Add(info.ColName, info);
                  });
                  colDic.Add(infoRap.TableName, headers);
               });
            }
         }
         catch (Exception ex)
         {
            LogUtil.DLog.ERROR(string.Format("WindowPosManager.Read Exception: {0}", ex));
         }
      }

      /// <summary>
      /// Serializes every window and column entry into one JSON object and overwrites the file in
      /// UTF-8. Exceptions, such as a null fileName or a locked file, are logged instead of thrown.
      /// </summary>
      internal static void Write()
      {
         try
         {
            WinPosRapper posRap = new WinPosRapper(winDic, colDic);
            using (TextWriter _tw = new StreamWriter(fileName, false, Encoding.UTF8, 8192))
            {
               _tw.Write(JsonConvert.SerializeObject(posRap));
               _tw.Dispose();
            }
         }
         catch (Exception ex)
         {
            LogUtil.DLog.ERROR(string.Format("WindowPosManager.Write Exception: {0}", ex));
         }
      }
      #endregion
      #region Rappers

      /// <summary>
      /// Shape of the JSON file: a list of window entries and a list of per-table column lists,
      /// converted from the two dictionaries on save.
      /// </summary>
      private class WinPosRapper
      {
         /// <summary>
         /// Starts with empty lists, so a document that lacks either property leaves an empty list,
         /// not null.
         /// </summary>
         public WinPosRapper()
         {
            this.WinPosInfos = new List<WinInfo>();
            this.ColumnInfos = new List<ColumnInfoRapper>();
         }

         public WinPosRapper(Dictionary<string, WinInfo> winDic, Dictionary<string, Dictionary<string, ColumnInfo>> colDic)
            : this()
         {
            if (winDic != null)
            {
               WinInfo info = null;
               foreach (var key in winDic.Keys)
               {
                  info = winDic[key];
                  if (info != null)
                  {
                     // Copies the dictionary key into Name so each entry carries its key in the
                     // file; this changes the same WinInfo objects held in winDic.
                     info.Name = key;
                     this.WinPosInfos.Add(info);
                  }
               }
            }
            if (colDic != null)
            {
               ColumnInfoRapper columnInfo = null;
               ColumnInfo[] cols = null;
               Dictionary<string, ColumnInfo> valueColumns = null;
               foreach (var tbisName in colDic.Keys)
               {
                  valueColumns = colDic[tbisName];
                  if (valueColumns != null)
                  {
                     cols = new ColumnInfo[valueColumns.Values.Count];
                     valueColumns.Values.CopyTo(cols, 0);
                     columnInfo = new ColumnInfoRapper();
                     columnInfo.TableName = tbisName;
                     columnInfo.Columns.AddRange(cols);
                     this.ColumnInfos.Add(columnInfo);
                  }
               }
            }
         }

         public List<WinInfo> WinPosInfos { get; set; }
         public List<ColumnInfoRapper> ColumnInfos { get; set; }
      }
      /// <summary>
      /// One window's saved bounds and opacity. In memory, the dictionary key identifies the entry;
      /// Name is filled from it when saving.
      /// </summary>
      private class WinInfo
      {
         public string Name { get; set; }

         public int X { get; set; }
         public int Y { get; set; }

         public int Width { get; set; }
         public int Height { get; set; }

         public double Opacity { get; set; }

         /// <summary>
         /// Formats the values for the debug log in GetPosData.
         /// </summary>
         public override string ToString()
         {
            StringBuilder result = new StringBuilder();
            result.AppendFormat("x: {0}, ", this.X);
            result.AppendFormat("y: {0}, ", this.Y);
            result.AppendFormat("Width: {0}, ", this.Width);
            result.AppendFormat("Height: {0}, ", this.Height);
            result.AppendFormat("Opacity: {0}", this.Opacity);
            return result.ToString();
         }

      }
      private class ColumnInfoRapper
      {
         public string TableName { get; set; }
         public List<ColumnInfo> Columns { get; set; }

         public ColumnInfoRapper()
         {
            this.Columns = new List<ColumnInfo>();
         }
      }
      /// <summary>
      /// One column's saved display index and width, stored under its column name.
      /// </summary>
      private class ColumnInfo
      {

         public string ColName { get; set; }

         public int Index { get; set; }

         public int Width { get; set; }

         public override string ToString()
         {
            var result = string.Format("{0},{1},{2}", this.ColName, this.Index, this.Width);
            return result;
         }

         /// <summary>
         /// Parses the ToString format "name,index,width". Input that does not split into exactly
         /// three parts is ignored. A number that fails to parse keeps its old value, so "Name,2,x"
         /// sets ColName and Index only.
         /// </summary>
         public void FromString(string data)
         {
            var infos = data.Split(',');
            if (infos.Length != 3)
            {
               return;
            }
            this.ColName = infos[0];
            int tmp = 0;
            if (int.TryParse(infos[1], out tmp))
            {
               this.Index = tmp;
            }
            if (int.TryParse(infos[2], out tmp))
            {
               this.Width = tmp;
            }
         }
      }
      #endregion
   }
   #endregion
}
