/*
 * Command event data that exposes one AttachmentInfo, which the constructor creates.
 */
namespace Dorverix.CafeMessenger.Commands.Events {
	using Dorverix.CafeMessenger.Data.Info;

	public class AttachmentEventArgs : CommandEventArgs {
		#region Fields

		private AttachmentInfo _info;

		#endregion

		#region Properties

		/// <summary>
		/// The property is read-only, so callers fill the existing AttachmentInfo's fields instead
		/// of replacing it.
		/// </summary>
		public AttachmentInfo Info {
			get {
				return _info;
			}
		}

		#endregion

		#region Constructors

		public AttachmentEventArgs()
			: base() {
			_info = new AttachmentInfo ();
		}

		#endregion
	}
}
