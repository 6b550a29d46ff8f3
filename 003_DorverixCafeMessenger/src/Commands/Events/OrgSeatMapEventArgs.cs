namespace Dorverix.CafeMessenger.Commands.Events
{
    using Dorverix.CafeMessenger.Core.Commands;
    using Dorverix.CafeMessenger.Data;

    /// <summary>
    /// Success is set first; the URL is stored as given, and null or empty is not rejected.
    /// </summary>
    public class OrgSeatMapEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 대상 조직 그룹 아이디
        /// </summary>
        public int GroupID { get; set; }

        /// <summary>
        /// 대상 조직 그룹 타입
        /// </summary>
        public GroupType GroupType { get; set; }

        /// <summary>
        /// 조직도 URL
        /// </summary>
        public string OrgSeatMapUrl { get; set; }

        public OrgSeatMapEventArgs(bool success, int gID, GroupType gTY, string url)
        {
            this.Success = success;
            this.GroupID = gID;
            this.GroupType = gTY;
            this.OrgSeatMapUrl = url;
        }
    }
}
