using System;
using System.Windows.Forms;
using DevExpress.XtraNavBar;

using Dorverix.CafeMessenger.Data;


namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// Controller 페이지 - 
    /// </summary>
    internal class MainListPage : Control, IMainPage
    {
        /// <summary>
        /// MainPageInfo is a reference type here. The private setters write back into the caller's
        /// object, and the caller sees those changes.
        /// </summary>
        private MainPageInfo PageInfo { get; set; }
        /// <summary>
        /// MainPageInfo를 받아 UI 컨트롤러를 생성합니다.
        /// </summary>
        /// <param name="info">MainPageInfo 세팅정보에서 받은 데이터 폼</param>
        public static MainListPage FromMainPageInfo(MainPageInfo info) { return new MainListPage(info); }
        /// <summary>
        /// MainPageInfo를 받아 MainListPage를 생성 합니다. 실제 생성은 FromMainPageInfo() 를 통해서 이루어 집니다.
        /// </summary>
        /// <param name="info"></param>
        private MainListPage(MainPageInfo info) { PageInfo = info; }

        /// <summary>
        /// 페이지의 식별 이름을 가져옵니다.
        /// </summary>
        public String Name { get { return PageInfo.Name; } private set { PageInfo.Name = value; } }
        /// <summary>
        /// 페이지의 이름을 가져옵니다.
        /// </summary>
        /// <remarks>
        /// <para>캡션이 보이지 않는 페이지의 경우 이 값은 무시됩니다.</para>
        /// </remarks>
        public String Caption { get { return PageInfo.Caption; } private set { PageInfo.Caption = value; } }
        /// <summary>
        /// 페이지를 나타내는 힌트 문자열을 가져옵니다.
        /// </summary>
        /// <remarks>
        /// <para>ToolTip이 보이지 않는 페이지의 경우 이 값은 무시됩니다.</para>
        /// </remarks>
        public String Hint { get { return PageInfo.Hint; } private set { PageInfo.Hint = value; } }
        /// <summary>
        /// 페이지 아이콘의 이미지 URI를 가져옵니다.
        /// </summary>
        public String Icon { get { return PageInfo.Icon; } private set { PageInfo.Icon = value; } }
        /// <summary>
        /// 페이지 아이콘에 대하여 스킨이 실버모드일때 사용할 이미지 URI를 가져옵니다.
        /// </summary>
        public String IconSilver { get { return PageInfo.IconSilver; } private set { PageInfo.IconSilver = value; } }
        /// <summary>
        /// PageIcon의 경로
        /// </summary>
        public String IconPath { get { return PageInfo.IconPath; } private set { PageInfo.IconPath = value; } }
        /// <summary>
        /// 페이지의 아이콘이 로컬에서 존재하는 파일인지 알 수 있도록 합니다.
        /// </summary>
        public bool IsIconLocal { get { return !String.IsNullOrEmpty(IconPath); } }

        /// <summary>
        /// Always empty, so HasDataSource below is always false.
        /// </summary>
        [Obsolete("이 속성은 사용할 수 없습니다.")]
        public string DataSource { get { return String.Empty; } }

        [Obsolete("이 속성은 사용할 수 없습니다.")]
        public string DataSourceType { get { return String.Empty; } }

        [Obsolete("이 속성은 사용할 수 없습니다.")]
        public bool HasDataSource { get { return !String.IsNullOrEmpty(DataSource); } }

        /// <summary>
        /// 페이지의 메뉴타입을 가져옵니다.
        /// </summary>
        public string PageType { get { return PageInfo.PageType; } }
        /// <summary>
        /// 페이지의 설명을 ToolTipText로 보여 줄 것인지 여부
        /// </summary>
        public bool ShowToolTip { get { return PageInfo.ShowToolTip; } private set { PageInfo.ShowToolTip = value; } }
        /// <summary>
        /// 페이지의 이름을 보여 줄 것인지 여부
        /// </summary>
        public bool ShowCaption { get { return PageInfo.ShowCaption; } private set { PageInfo.ShowCaption = value; } }

        /// <summary>
        /// Only PageShow and PageClosed do anything on this page. They switch Visible, and every
        /// other lifecycle member is a no-op.
        /// </summary>
        public void PageInitialize() { }

        public void PageLoad() { }

        public void PageShow() { Visible = true; }

        public void PageClosed() { Visible = false; }

        public void PageDispose() { }

        public void Login(object sender, object e) { }

        public void Logout(object sender, object e) { }

        public void DataSourceBind(object source) { }

        public void Dispose() { }
    }
}
