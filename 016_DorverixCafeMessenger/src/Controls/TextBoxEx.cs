using System.Windows.Forms;

using DateTime = System.DateTime;
using EventArgs = System.EventArgs;

namespace Dorverix.CafeMessenger.Controls {

    // IME 문제를 보완한 텍스트박스
    // IME 관련 설정 및 이벤트 처리 코드 포함
    class TextBoxEx : TextBox {

        Form _parentForm;

        /// <summary>
        /// Starts true so a focus loss before any IME change saves nothing.
        /// </summary>
        bool _imeChangeHandled = true;
        bool _initEventJoin;
        bool _isParentActive;

        DateTime _imeChangedTime;
        ImeMode _imeMode;
        bool _isSaved = false;
        bool _imeModeSeeded = false;

        Timer _timer;
        
        public TextBoxEx() {
            // The form is unknown at construction, so a 100 ms timer polls FindForm until the box
            // is placed on one, then hooks its events once.
            _timer = new Timer();
            _timer.Interval = 100;
            _timer.Tick += (sender, e) => {
                var form = this.FindForm();
                if (form == null) {
                    return;
                }

                _parentForm = form;
                ParentFormEventJoin();

                if (_initEventJoin) {
                    _timer.Stop();
                    _timer.Dispose();
                    _timer = null;
                }
            };
            _timer.Start();
        }

        protected override void Dispose(bool disposing) {
            // The timer is cleaned up only on explicit disposal.
            base.Dispose(disposing);
            if (disposing == false) {
                return;
            }

            if (_timer != null) {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        void ParentFormEventJoin() {
            if (_initEventJoin == true) {
                return;
            }

            // 부모폼이 비활성화 되는 경우 IME 설정을 그대로 보존
            // 부모폼이 활성화 되는 경우 원래 설정해둔 IME 값으로 설정
            if (_parentForm == null) {
                return;
            }

            _parentForm.Activated += (sender, e) => {
                _isParentActive = true;
                _isSaved = false;
                this.ImeMode = _imeMode;
            };

            _parentForm.Deactivate += (sender, e) => {
                _isParentActive = false;
                // After a focus-loss save, deactivation keeps that value; Activated clears the
                // flag and restores it.
                if (_isSaved == true) {
                    return;
                }
                _imeMode = this.ImeMode;
            };

            _isParentActive = true;
            _initEventJoin = true;
        }

        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            if (_imeModeSeeded == false) {
                _imeModeSeeded = true;
                _imeMode = this.ImeMode;
            }
            this.ImeMode = _imeMode;
        }

        protected override void OnLostFocus(EventArgs e) {
            base.OnLostFocus(e);

            // IME 전환시 포커셋 이탈현상을 방지하기 위해
            // IME가 전환된 후 300ms가 지나 포커스셋 이탈이 일어나면 현재 ImeMode를 저장해 둔다.
            // NOTE: 
            // 조합 중에 IME 입력키가 전해진 경우 Windows에서 포커스셋 이탈현상이 일어난다.
            // 한자 전환, 히라가나, 카타가나 전환, 한글 변환 시 포커스셋 이탈현상이 일어난다.
            // 위와 같은 경우는 개발자가 예측 컨트롤 할 수 없는 상황이어서 이에 대처하여 프로그램이 정상적으로
            // 동작하도록 설계하였다.

            if (_isParentActive == false) {
                return;
            }

            // Only a focus loss more than 300 ms after an IME change stores the mode, once per
            // change; quicker losses are taken as the IME switch effect and ignored.
            if (DateTime.Now.Subtract(_imeChangedTime).TotalMilliseconds > 300 && !_imeChangeHandled) {
                _imeChangeHandled = true;
                _isSaved = true;
                _imeMode = this.ImeMode;
            }
        }

        protected override void OnImeModeChanged(EventArgs e) {
            base.OnImeModeChanged(e);
            _imeChangedTime = DateTime.Now;
            _imeChangeHandled = false;
        }
    }
}
