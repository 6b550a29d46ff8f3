using System;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Manager;

namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	/// <summary>
	/// 내 정보 페이지: 로그인한 사용자의 정보와 사진을 보여 주고, 새 사진을 고르면 저장할 때 사진을
	/// 파일 서버로 올린다.
	/// </summary>
	public partial class EnvMyInfoPage : UserControl, IEnvPage, ISupportPicture
	{
		/// <summary>
		/// Full path of a picture chosen on this page and not yet uploaded; null when none.
		/// </summary>
		private string _newPicturePath;

		public EnvMyInfoPage()
		{
			InitializeComponent();

			btnPicture.Click += this.PictureClick;
		}

		private static bool UsePictureMaxBase
		{
			get { return SystemLoader.SiteInfo.Basic.Etc.UsePictureMaxBase; }
		}

		private void PictureClick(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = CoreUtils.CreateOpenFileDialog())
			{
				dialog.CheckFileExists = true;
				dialog.Multiselect = false;
				dialog.Filter = "Image|*.jpg;*.jpeg;*.png;*.bmp;*.gif";

				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;

				_newPicturePath = dialog.FileName;
				this.SetPicture(MyInfo.Instance.ID, _newPicturePath);
			}
		}

		/// <summary>
		/// 사진을 그린다. PictureManager가 내려받은 사진이나 새로 고른 파일을 넘긴다.
		/// </summary>
		public void SetPicture(string userId, string filePath)
		{
			Bitmap profile;
			Image old = picture.Image;
			picture.Image = ImagePaint.GetDorverixPicture(filePath, picture.Width, picture.Height, Color.White, UsePictureMaxBase, out profile);
			profile.Dispose();

			if (old != null)
				old.Dispose();
		}

		#region IEnvPage

		public void Load()
		{
			DataBind();
		}

		public void DataBind()
		{
			MyInfo me = MyInfo.Instance;

			lblNameValue.Text = string.Format("{0} ({1})", me.Name, me.LoginId);
			lblDeptValue.Text = me.GroupFullName;
			lblPositionValue.Text = me.Position;
			lblTelValue.Text = me.Telephone1;
			lblMobileValue.Text = me.MobileNo;
			lblEmailValue.Text = me.Email1;

			_newPicturePath = null;
			// The picture arrives later through SetPicture.
			PictureManager.RequestPicture(this, me.ID, me.PictureInfo);
		}

		/// <summary>
		/// Uploads a newly chosen picture; once the upload completes PictureManager asks the server
		/// for my details again, so the new picture is shown everywhere.
		/// </summary>
		public void Save()
		{
			if (string.IsNullOrEmpty(_newPicturePath))
				return;

			PictureManager.UploadUserPicture(MyInfo.Instance.GetUserInfo(), MyInfo.Instance.ID, FileDestType.Picture, _newPicturePath);
			_newPicturePath = null;
		}

		#endregion
	}
}
