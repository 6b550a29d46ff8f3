/*
 * Checks that required files exist in the application's startup folder. If any is missing, msg
 * gets a numbered list of their paths followed by a localized explanation, and the method returns
 * false. It returns true, with msg null, when all files are present.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Linq;

namespace Dorverix.CafeMessenger.Manager
{
    internal static class RequirementCheck
    {
        public static bool Check(out string msg)
        {
            StringBuilder sb = new StringBuilder();

            //
            // 필수 파일 체크
            //
            string exePath = Application.StartupPath;
            int errCount = 0;
            List<string> list = new List<string>();
            list.Add(exePath + @"\" + Localizer.GetString(StringID.Fname_SiteInfo));
            foreach (var it in list)
            {
                if (File.Exists(it) == false)
                {
                    errCount++;
                    // Numbers each missing path with two digits, as in #01, one path per line.
                    sb.AppendFormat("#{0:D2} {1}{2}", errCount, it, Environment.NewLine);
                }
            }
            if (errCount == 0)
            {
                msg = null;
                return true;
            }

            sb.Append(Environment.NewLine);
            sb.Append(Localizer.GetString(StringID.Frm_Requirement_Info));

            msg = sb.ToString();
            return false;
        }
    }
}
