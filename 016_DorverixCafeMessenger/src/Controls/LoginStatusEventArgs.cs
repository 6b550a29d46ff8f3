using System;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 로그인창의 상태를 발생시키는 이벤트의 경우 전달한 이벤트 메세지입니다.
    /// </summary>
    internal sealed class LoginStatusEventArgs : EventArgs
    {
        /// <summary>
        /// 현재 상태를 나타냅니다.
        /// </summary>
        public LoginStatus Current { get; private set; }
        /// <summary>
        /// 이전 상태를 나타냅니다.
        /// </summary>
        public LoginStatus Past { get; private set; }
        /// <summary>
        /// 현재 상태와, 이전 상태 값을 받아 이벤트 메세지를 생성합니다.
        /// </summary>
        /// <param name="current">현재 상태 값</param>
        /// <param name="past">이전 상태 값</param>
        public LoginStatusEventArgs(LoginStatus current, LoginStatus past) { Past = past; Current = current; }
    }
}
