/*
 * Plain data holders for approval counts and portal entries; only PortalData has logic, filling
 * itself from a comma-separated key=value string.
 */
using System;
using System.Linq;

namespace Dorverix.CafeMessenger.SiteService.Appr
{
    #region 전자결재

    /// <summary>
    /// String-only fields; count stays text and is not parsed here.
    /// </summary>
    internal class ApprCountData
    {
        public string count
        { 
            get;
            set; 
        }

        public string description
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }
        public string sso
        {
            get;
            set;
        }
    }
    #endregion

    #region Portal

    internal class PortalCountData
    {
        public string LIST
        {
            get;
            set;
        }
        public string TITLE
        {
            get;
            set;
        }
    }
    /// <summary>
    /// TITLE and URL stay null if their keys are absent from the input.
    /// </summary>
    internal class PortalData
    {
        public string TITLE
        {
            get;
            set;
        }
        public string URL
        {
            get;
            set;
        }
        public int CNT
        {
            get;
            set;
        }

        /// <summary>
        /// For example "TITLE=Mail,CNT=7" gives TITLE "Mail" and CNT 7. Pieces without exactly one
        /// '=' are skipped, so a value containing '=' is dropped; unknown keys are ignored, and a
        /// CNT that fails to parse leaves 0. A null argument throws on Split.
        /// </summary>
        public PortalData(string portalData)
        {
            string[] DataArr = portalData.Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] dataArr = null;

            foreach (string data in DataArr)
            {
                dataArr = data.Split(new char[] {'='});
                if (dataArr.Count() == 2)
                {
                    switch (dataArr[0])
                    {
                        case "TITLE" : this.TITLE = dataArr[1]; break;
                        case "URL" : this.URL = dataArr[1]; break;
                        case "CNT" :
                            int cnt;
                            if (int.TryParse(dataArr[1], out cnt))
                                this.CNT = cnt;
                            break;
                    }
                }
            }
        }
    }

    #endregion
}
