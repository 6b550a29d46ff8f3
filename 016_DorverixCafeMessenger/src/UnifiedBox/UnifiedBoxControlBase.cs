/*
 * Base for unified-box panels: holds skin and highlight colors, passes search text and type
 * through to a search bar, and offers empty virtual hooks for subclasses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.UnifiedBox
{
	public class UnifiedBoxControlBase : UserControl
	{
		/// <summary>
		/// Must be assigned before SkinColor is set or SearchText or SelectedSearchType is used, as
		/// each dereferences it.
		/// </summary>
		public UnifiedBoxSearchBar searchBar = null;

		#region property
		Color _skinColor;
		Color _highlightColor;

		#region virtual color property

		public virtual Color SkinColor
		{
			get
			{
				return _skinColor;
			}
			set
			{
				_skinColor = value;
				searchBar.SkinColor = value;
			}
		}

		public virtual Color HighlightColor
		{
			get
			{
				return _highlightColor;
			}
			set
			{
				_highlightColor = value;
			}
		}

		#endregion

		public string SearchText
		{
			set
			{
				this.searchBar.SearchText = value;
			}
			get
			{
				// Returned trimmed, so "  abc " reads back as "abc".
				return this.searchBar.SearchText.Trim();
			}
		}

		public UnifiedBoxSearchType SelectedSearchType
		{
			get
			{
				return this.searchBar.SearchType;
			}
		}

		#endregion

		#region virtual method
		internal virtual void SelectedUnifiedBoxPage(UnifiedBoxPages selectedPage)
		{
		}

		internal virtual void InitializeColumnHeader()
		{
		}

		internal virtual void UnSelectUnifiedBoxPage()
		{
		}

		#endregion
	}
}
