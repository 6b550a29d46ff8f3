/*
 * A skinned push button that implements IButtonControl so that a form can use it as its accept or
 * cancel button. A left click, or a click with no mouse data such as one from PerformClick or a
 * mnemonic key, copies DialogResult onto the containing form before Click is raised. Border
 * rounding is fixed in the constructor, and the BorderRound setter throws away any assignment.
 */
using System; 
using System.Windows.Forms;
using System.ComponentModel;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.Windows.Forms {
	[ToolboxItem(true)]
	public class SkinButton : SkinButtonBase, IButtonControl {

		#region Events

		[Description("FlatStyle이 변경되면 이벤트가 발생합니다.")]
		public event EventHandler FlatStyleChanaged;

		#endregion

		#region Attribute

		private DialogResult _dialogResult;
		private bool _isDefault;

		#endregion

		#region Props

		/* ButtonBase compatability Props*/

		[Browsable(false)]
		public override SkinBorderRound BorderRound {
			get { return base.BorderRound; }
			// The setter ignores assignments, which keeps the rounding the constructor set.
			set { }
		}

		#endregion

		#region ctor, Dispose

		public SkinButton() {
			// This runs after SkinButtonBase's constructor, so these radius 1 values replace the
			// base's radius 4 until ButtonStyle next changes.
			base.BorderRound.Top.Radius = 1;
			base.BorderRound.Top.Tension = 0.4f;
			base.BorderRound.Top.ControlPoint = 1;
			base.BorderRound.Bottom.Radius = 1;
			base.BorderRound.Bottom.Tension = 0.4f;
			base.BorderRound.Bottom.ControlPoint = 1;
		}

		#endregion

		/// <summary>
		/// A non-left mouse click is ignored: it neither sets the form's DialogResult nor raises
		/// Click. Assigning a value other than None closes a modal form.
		/// </summary>
		protected override void OnClick(EventArgs e) {
			MouseEventArgs _e = e as MouseEventArgs;
			if(_e != null)
				if(_e.Button != MouseButtons.Left)
					return;

			Form _form = FindForm();
			if(_form != null)
				_form.DialogResult = _dialogResult;
			base.OnClick(e);
		}

		#region Impletment for IButtonControll

		public DialogResult DialogResult {
			get { return _dialogResult; }
			set {
				// Values not defined in DialogResult are ignored, and the previous result is kept.
				if(Enum.IsDefined(typeof(DialogResult), value)) {
					this._dialogResult = value;
				}
			} 
		}

		/// <summary>
		/// Stores the default state in this class's own field, which is separate from the
		/// SkinButtonBase.IsDefault flag that painting reads.
		/// </summary>
		public void NotifyDefault(bool value) {
			if(_isDefault != value)
				_isDefault = value;
		}

		public void PerformClick() {
			// Buttons that cannot be selected, such as disabled or hidden ones, ignore
			// programmatic clicks.
			if(this.CanSelect)
				OnClick(EventArgs.Empty);
		}

		protected override bool ProcessMnemonic(char charCode) {
			// A key matching the ampersand-marked character in Text clicks the button and reports
			// the key as handled.
			if(Control.IsMnemonic(charCode, this.Text)) {
				PerformClick();
				return true;
			}
			return base.ProcessMnemonic(charCode);
		}

		#endregion
	}
}
