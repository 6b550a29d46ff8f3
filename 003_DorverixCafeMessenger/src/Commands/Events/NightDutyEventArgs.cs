namespace Dorverix.CafeMessenger.Commands.Events
{
    using Dorverix.CafeMessenger.Data;

    public class NightDutyEventArgs : CommandEventArgs
    {
        private Auth_NightDuty _nightDutyActive;
        /// <summary>
        /// 현재 당직 여부
        /// </summary>
        public Auth_NightDuty NightDutyActive
        {
            get { return _nightDutyActive; }
        }

        /// <param name="success">결과 </param>
        /// <param name="active"> 당직 설정 여부</param>
        public NightDutyEventArgs(bool success, Auth_NightDuty active)
        {
            Success = success;
            _nightDutyActive = active;
        }
    }
}
