using System;
using DevExpress.XtraBars;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 메신저 화면에 표시 되는 Page 인터페이스
    /// </summary>
    public interface IMainPage : IDisposable
    {
        /// <summary>
        /// 이 Page의 Name.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// 이 Page의 Caption
        /// </summary>
        String Caption { get; }

        /// <summary>
        /// 이 Page의 Hint
        /// </summary>
        String Hint { get; }

        /// <summary>
        /// Resource에서 가져오는 Icon의 Name
        /// ex) Name@MenuIcon.ico
        /// </summary>
        String Icon { get; }

        /// <summary>
        /// Resource에서 가져오는 Icon의 Small Name
        /// ex) Name@MenuIcon.ico
        /// </summary>
        String IconSilver { get; }

        /// <summary>
        /// 로컬에서 가져오는 Icon의 Path
        /// ex) .\Resources\MenuIcon.ico
        /// </summary>
        String IconPath { get; }

        /// <summary>
        /// Local에서 Icon을 가져오지 바다 들이는지 체크
        /// </summary>
        Boolean IsIconLocal { get; }

        /// <summary>
        /// DataSource Xml
        /// </summary>
        String DataSource { get; }

        /// <summary>
        /// DataSource의 Type
        /// </summary>
        String DataSourceType { get; }

        /// <summary>
        /// DataSource 가 있는지 체크
        /// </summary>
        Boolean HasDataSource { get; }

        /// <summary>
        /// 페이지의 타입 정보
        /// Ex) BookPage, BookMarkPage, PCTalkPage, NetSafePage
        /// </summary>
        string PageType { get; }

        /// <summary>
        /// 툴팁 표시 여부
        /// </summary>
        bool ShowToolTip { get; }

        /// <summary>
        /// Caption 표시 여부
        /// </summary>
        bool ShowCaption { get; }

        /// <summary>
        /// Page의 Initialize Method
        /// </summary>
        void PageInitialize();

        /// <summary>
        /// Page의 Load Method
        /// </summary>
        void PageLoad();

        /// <summary>
        /// Page의 Show Method
        /// </summary>
        void PageShow();

        /// <summary>
        /// Page의 Closed Method
        /// </summary>
        void PageClosed();

        /// <summary>
        /// Page의 Destroy Method
        /// </summary>
        void PageDispose();

        /// <summary>
        /// 로그인 후에 호출하고 로직은 IMainPage에서 구현해 줘야 함.
        /// </summary>
        /// <param name="sender">전송자</param>
        /// <param name="e">전달인자</param>
        void Login(Object sender, Object e);

        /// <summary>
        /// 로그아웃 후에 호출하고 로직은 IMainPage에서 구현해 줘야 함.
        /// </summary>
        /// <param name="sender">전송자</param>
        /// <param name="e">전달인자</param>
        void Logout(Object sender, Object e);

        /// <summary>
        /// DataSource 바인딩을 실시함.
        /// </summary>
        /// <param name="source">바인딩 정보</param>
        void DataSourceBind(Object source);
    }

}
