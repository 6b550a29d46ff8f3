using System;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using System.IO;

namespace Dorverix.CafeMessenger.Commands.Events
{
	public class MyInfoEventArgs : CommandEventArgs
	{
        /// <summary>
        /// This readonly field is set by the six-argument constructor but never read; the Picture
        /// property is set there to the same value.
        /// </summary>
        private readonly string _picture = null;

		/// <summary>
		/// 아이디
		/// </summary>		
		public string UserId { get; internal set; }

		/// <summary>
		/// 휴대폰번호
		/// </summary>		
		public string MobileNo { get; internal set; }

		/// <summary>
		/// 이메일 1
		/// </summary>		
		public string Email1 { get; internal set; }

		/// <summary>
		/// 이메일 2
		/// </summary>		
		public string Email2 { get; internal set; }

		/// <summary>
		/// 업종 구분 Set
		/// 0: 기타
		/// 1: 소매/유통/운수
		/// 2: 서비스/교육
		/// 3: 금융/건설/부동산
		/// 4: 의료/공공/단체
		/// 5: 해외
		/// </summary>		
		public string Business { get; internal set; }

		/// <summary>
		/// 직위
		/// </summary>		
		public string Position { get; internal set; }

		/// <summary>
		/// 사진 - 서버에서 어떤 포맷으로 보내지는지 알 수 없다.
		/// </summary>		
		public string Picture { get; set; }

		/// <summary>
		/// 가져온 사진 정보가 이미 Local에 저장이 되어 있는지 확인한다.
		/// </summary>
		public bool IsLocalPicture
		{
			get
			{
				if (string.IsNullOrEmpty(Picture))
				{
					return false;
				}

				// String.Split never returns an empty array, so this length check never returns
				// false.
				string[] picInfo = Picture.Split(',');
				if (picInfo.Length == 0)
					return false;

				return Picture.IndexOf(":\\") > -1 && File.Exists(Picture);
			}
		}

        public MyInfoEventArgs()
            : base()
        {

        }

        /// <summary>
        /// Creates a failed result that carries only the error message.
        /// </summary>
        public MyInfoEventArgs(string errorMsg) : base(false)
        {
            ErrorMessage = errorMsg;
        }

        /// <summary>
        /// Position is not set here, so ToUserInfo copies null for it unless it
        /// is set later.
        /// </summary>
        public MyInfoEventArgs(string userId, string mobile1, string email1, string email2, string business,
            string pictrue) : base()
        {
            this.UserId = userId;
            this.MobileNo = mobile1;
            this.Email1 = email1;
            this.Email2 = email2;
            this.Business = business;
            this._picture = pictrue;
            this.Picture = pictrue;
        }

        /// <summary>
        /// Builds a new UserInfo from myinfo and then overwrites its fields with this event's
        /// values, always as UcUser.
        /// </summary>
        public UserInfo ToUserInfo(MyInfo myinfo)
        {
            UserInfo user = new UserInfo(myinfo) 
            { 
                ID = this.UserId, 
                MobileNo = this.MobileNo, 
                Email1 = this.Email1, 
                Email2 = this.Email2, 
                Business = this.Business, 
                Position = this.Position, 
                Picture = this.Picture, 
                UserType = UserType.UcUser 
            };

            return user;
		}
		
	}
}
