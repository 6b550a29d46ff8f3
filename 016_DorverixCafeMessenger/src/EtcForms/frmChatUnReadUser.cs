/*
 * A borderless form that lists the chatters passed to its constructor. The constructor keeps the
 * list, colors the header strip with the skin start color, then fills the user list box once; the
 * list is not read again afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger.EtcForms
{
    /// <summary>
    /// frmChatUnReadUser.cs
    /// 채팅의 읽지않은 사용자를 표시해주는 폼입니다.
    /// </summary>
    public partial class frmChatUnReadUser : Form
    {
        #region member variables

        /// <summary>
        /// Read only by ShowUnreadUser during construction.
        /// </summary>
        private List<JsonSerializableData.ChatRoomDetailData.ChatterSeqInfo> UnReadUser;

        #endregion

        public Color SkinColor
        {
            get { return pnl_top.BackColor; }
            set
            {
                // Only the header strip is recolored; the list box keeps its designer colors.
                pnl_top.BackColor = value;
            }
        }

        public frmChatUnReadUser( List<JsonSerializableData.ChatRoomDetailData.ChatterSeqInfo> _unreadUser )
        {
            InitializeComponent();

            UnReadUser = _unreadUser;

            // Set directly rather than through SkinColor; a later SkinColor assignment replaces
            // this color.
            pnl_top.BackColor = SkinUtil.StartColor;
            ShowUnreadUser();
        }

        /// <summary>
        /// 읽지 않는 사용자들을 표시합니다.
        /// </summary>
        private void ShowUnreadUser()
        {
            // Each entry adds its chatterId as a Normal user, in list order; an empty list leaves
            // the box empty.
            foreach ( var _user in UnReadUser )
            {
                lstUser.AddUser( _user.chatterId, UserType.Normal );
            }
        }
    }
}
