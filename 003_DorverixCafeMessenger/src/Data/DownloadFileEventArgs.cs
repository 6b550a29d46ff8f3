/*
 * Carries a DownloadFileInfo to event handlers through a read-only Info property that is set once
 * in the constructor.
 */
using System;

using Dorverix.CafeMessenger.Core;

using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Data.EFax;
using Dorverix.CafeMessenger.Data.FileInfo;


namespace Dorverix.CafeMessenger.Data
{
	public class DownloadFileEventArgs : EventArgs
	{
		// member fields
        private DownloadFileInfo _info;

		//property

		public DownloadFileInfo Info
		{
			get 
			{ return _info; }
		}

		public DownloadFileEventArgs(DownloadFileInfo info)
		{
			this._info = info;
		}
	}

}
