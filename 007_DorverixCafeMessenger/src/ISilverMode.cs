using System;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 대표 Form크기의 변화를 받아들이고 알려주는 role을 하는 인터페이스
    /// </summary>
    public interface ISilverMode
    {
        /// <summary>
        /// 대표 Form의 모드가 바뀌었을 때, 받아들이는 이벤트 함수
        /// </summary>
        event EventHandler               SizeModeChanged;

        /// <summary>
        /// 대표 Form의 모드를 받아들이는 변수
        /// </summary>
        SizeMode                         SizeMode { get; set; }
    }
}
