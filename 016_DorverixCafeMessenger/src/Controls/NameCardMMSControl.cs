/*
 * Builds a business-card editing panel: a shape canvas (nameCardEditor) with font and shape
 * toolbars, a color palette, and a strip of background image thumbnails. A nested DataTable holds
 * the background choices: an empty slot, five built-in resource images, and user-added custom
 * images that are kept as Base64 PNG in an XML file under Path. Six named text shapes are found
 * after each card load and bound to write-only properties, so callers can push company, name,
 * group, phone, e-mail and memo text onto the card. Toolbar buttons are found by their action tag,
 * and selection changes switch them on or off. On Dispose the custom images are saved if they
 * changed, and the card layout is always written to Path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Core;
using Dorverix.Windows.Forms;
using Dorverix.Windows.Forms.VisualShape;

namespace Dorverix.CafeMessenger.Controls
{
	/// <summary>
	/// UserControl that joins the editor canvas, the toolbars and the background list. Its state is
	/// shared through fields that the constructor fills in order.
	/// </summary>
	internal class NameCardMMSControl : UserControl
	{
		/// <summary>
		/// Bit flags for the rows of the background table. Empty marks the single "no image" slot,
		/// Image marks a row with a picture, and Custom marks a user-added row that can be removed
		/// and saved. For example, Image | Custom is 2 + 16 = 18.
		/// </summary>
		[Flags()]
		public enum ImageType
		{
			Empty = 1,
			Image = 2,
			Custom= 16,
		}

		#region Constant Define

		/// <summary>
		/// Stored in _colorPicker.Tag when the popup opens, so the color handlers know whether to
		/// change ForeColor or BackColor of the selected shapes.
		/// </summary>
		private const int TAG_FORE = 1;
		private const int TAG_BACK = 2;

		/// <summary>
		/// Lower-case shape names that EssentialShapeBind, SetShapeText and ShapeDeleting compare
		/// against after calling ToLower on the incoming name or tag.
		/// </summary>
		public const string SP_CORP_NM = "corp";
		public const string SP_NAME	= "name";
		public const string SP_GROUP	= "group";
		public const string SP_TEL	= "tel";
		public const string SP_EMAIL	= "email";
		public const string SP_MEMO	= "memo";

		#endregion

		#region ImageTable

		/// <summary>
		/// Holds the background choices in display order. Row index N here is item N in
		/// lstBackImage, because the DataView over it has no sort or filter.
		/// </summary>
		private class ImageTable : DataTable
		{
			/// <summary>
			/// Auto-increment key. It serves as both value and display member of the list; the
			/// owner-drawn items never show it as text.
			/// </summary>
			public const string ColID	= "id";
			public const string ColImage	= "img";
			public const string ColType	= "iTy";

			/// <summary>
			/// Joined to Path, so with Path "C:\App" the file is "C:\App\NameCard\namecard_bg.xml".
			/// </summary>
			private const string FileName	= "\\NameCard\\namecard_bg.xml";
			private string _path;
			/// <summary>
			/// Dirty flag for the custom images. It is raised only by the file-based AddRow and by
			/// a successful RemoveRow, so rows loaded from XML or built-in resources never trigger
			/// a rewrite on their own.
			/// </summary>
			private bool _hasChangedImage;

			public string Path
			{
				get { return _path; }
				set { _path = value; }
			}

			public string FileFullName
			{
				get { return Path + FileName; }
			}

			public bool HasChangedImage
			{
				get { return _hasChangedImage; }
				private set
				{
					if (_hasChangedImage != value) {
						_hasChangedImage = value;
					}
				}
			}

			/// <summary>
			/// Column order and types are fixed here. The other members read the cells by these
			/// column names and cast them to Bitmap and ImageType.
			/// </summary>
			public ImageTable() : base()
			{
				Columns.Add(ColID, typeof(int)).AutoIncrement = true;
				Columns.Add(ColImage, typeof(Bitmap));
				Columns.Add(ColType, typeof(ImageType));
			}

			/// <summary>
			/// Appends an already-loaded bitmap. It leaves HasChangedImage untouched, which is why
			/// the constructor and ReadImageFromXml can use it without forcing a save.
			/// </summary>
			public void AddRow(Bitmap bmp, ImageType type)
			{	
				DataRow newRow = NewRow();
				newRow[ColImage]	= bmp;
				newRow[ColType]	= type;
				Rows.Add(newRow);
			}

			/// <summary>
			/// Loads a user-chosen file. If it is wider or taller than the limit, it is scaled to
			/// exactly width x height without keeping its aspect ratio: for example, 800x400 with a
			/// 255x142 card becomes 255x142, while 200x100 is kept as is.
			/// </summary>
			public void AddRow(string fileName, ImageType type, int width, int height)
			{
				Bitmap bmp = null;

				try {
					bmp = new Bitmap(fileName);

					if (bmp.Width > width || bmp.Height > height) {
						bmp = new Bitmap(bmp, new Size(width, height));
					}
				}
				catch (System.Exception){}

				DataRow newRow = NewRow();
				newRow[ColImage]	= bmp;
				newRow[ColType]	= type;

				Rows.Add(newRow);

				// Marks the table dirty so InternalDispose rewrites the XML file.
				HasChangedImage	= true;
			}

			/// <summary>
			/// Removes a row only when its type carries the Custom bit. Built-in and empty rows,
			/// out-of-range indexes and rows with a null type are silently left alone.
			/// </summary>
			public void RemoveRow(int index)
			{
				if (index < 0) {
					return;
				}

				if (index > Rows.Count - 1) {
					return;
				}

				DataRow rowRemove = null;

				try {
					rowRemove = Rows[index];
				}
				catch (System.Exception) {
					return;
				}

				if (rowRemove.IsNull(ImageTable.ColType)) {
					return;
				}

				ImageType type	= (ImageType) rowRemove[ImageTable.ColType];

				// For example, type 18 (Image | Custom) gives 18 & 16 = 16, so the row is removed;
				// a built-in row with type 2 gives 0 and stays.
				if ((type & ImageType.Custom) == ImageType.Custom) {
					Rows.Remove(rowRemove);
					HasChangedImage	= true;
				}
			}

			/// <summary>
			/// Appends the custom images stored at FileFullName, and does nothing when the file is
			/// missing. Rows are added after any rows already present; no existing row is replaced.
			/// </summary>
			public void ReadFromBase64Xml()
			{
				if (!System.IO.File.Exists(FileFullName)) {
					return;
				}

				System.IO.FileInfo file	= new System.IO.FileInfo(FileFullName);

				using (System.IO.FileStream fs = file.OpenRead()) {
					// Dropping comments, whitespace and processing instructions means that, inside
					// imgs, the reader stops only on element nodes, which ReadImageFromXml relies
					// on.
					System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
					settings.IgnoreComments				= true;
					settings.IgnoreWhitespace				= true;
					settings.IgnoreProcessingInstructions	= true;

					System.Xml.XmlReader reader				= null;

					try {
						reader = System.Xml.XmlReader.Create(fs, settings);
					}
					catch (System.Exception ex) {
						LogUtil.ERROR("[frmNameCard.ImageTable.ReadFromBase64Xml] Ex: {0}", ex);
						return;
					}

					reader.MoveToContent();

					while (reader.Read()) {
						// Only a non-empty imgs element holds images. A self-closing imgs, as
						// written when no custom images exist, is skipped.
						if (reader.NodeType == System.Xml.XmlNodeType.Element && !reader.IsEmptyElement) {
							if (reader.Name == "imgs") {
								ReadImageFromXml(reader);
							}
						}
					}

					try {
						reader.Close();
						fs.Close();
						fs.Dispose();
					}
					catch (System.Exception ex) {
						LogUtil.ERROR("[frmNameCard.ImageTable.ReadFromBase64Xml] Ex: {0}", ex);
					}
				}
			}

			/// <summary>
			/// Expects the reader on the imgs start tag and reads the run of img siblings that
			/// WriteToBase64Xml produces.
			/// </summary>
			private void ReadImageFromXml(System.Xml.XmlReader reader)
			{
				// Steps from imgs onto its first child, which is the first img when any are
				// present.
				reader.Read();

				do {
					// If the first child is not img, the loop body does nothing and the while
					// condition ends the loop at once.
					if (reader.Name == ImageTable.ColImage) {
						byte[] buffer			= new byte[8192];
						System.IO.MemoryStream ms = new System.IO.MemoryStream();

						int readSize  = 0;

						// Decodes the CDATA Base64 in 8192-byte chunks until a read returns 0.
						// That final call also moves the reader past the img end tag onto the next
						// sibling, which the outer while then checks.
						do {
							readSize = reader.ReadElementContentAsBase64(buffer, 0, buffer.Length);
							if (readSize > 0) {
								ms.Write(buffer, 0, readSize);
							}
						} while (readSize > 0);

						// The MemoryStream is rewound and then left open, because a GDI+ image
						// loaded with Image.FromStream needs its stream to stay alive as long as
						// the image.
						ms.Position = 0;
						Bitmap bmp = (Bitmap) System.Drawing.Image.FromStream(ms);

						if (bmp != null) {
							// Tagged Image | Custom so the user can remove it again and so it is
							// written back on the next save.
							AddRow(bmp, ImageType.Image | ImageType.Custom);
						}
					}
				} while (reader.Name == ImageTable.ColImage);
			}

			/// <summary>
			/// Rewrites the whole file from the current rows. Only rows that have the Custom bit
			/// set and the Empty bit clear are written; built-in images are never saved.
			/// </summary>
			public void WriteToBase64Xml()
			{
				System.Drawing.Imaging.ImageFormat format	= System.Drawing.Imaging.ImageFormat.Png;

				System.IO.FileInfo file		= new System.IO.FileInfo(FileFullName);

				if (file.Exists) {
					// The old file is deleted before the new one is created, so a failure after
					// this point leaves no background file.
					file.Delete();
				}

				System.IO.FileStream fs		= null;
				System.IO.StreamWriter sw	= null;

				try {
					// The NameCard subfolder under Path may not exist on the first save.
					if (!System.IO.Directory.Exists(file.DirectoryName)) {
						System.IO.Directory.CreateDirectory(file.DirectoryName);
					}

					fs = file.Create();
					sw = new System.IO.StreamWriter(fs);
				}
				catch (System.Exception ex) {
					LogUtil.ERROR("[frmNameCard.ImageTable.WriteToBase64Xml] Ex: {0}", ex);
					return;
				}

				sw.Write("<?xml version='1.0' encoding='utf-8' ?>");
				// The layout matches what ReadFromBase64Xml expects:
				// <root><imgs><img>Base64</img>...</imgs></root>.
				sw.Write("<root><imgs>");

				foreach (DataRow row in Rows) {
					ImageType type = (ImageType) row[ImageTable.ColType];

					// For example, 18 has the Empty bit clear and the Custom bit set, so it is
					// written; 2 and 1 are skipped.
					if ((type & ImageType.Empty) != ImageType.Empty && (type & ImageType.Custom) == ImageType.Custom) {
						Bitmap bmp	= row.IsNull(ImageTable.ColImage) ? null : (Bitmap) row[ImageTable.ColImage];

						if (bmp != null) {
							System.IO.MemoryStream ms = new System.IO.MemoryStream();

							try {
								bmp.Save(ms, format);

								byte[] bytes	= ms.ToArray();
								try {
									// Line breaks every 76 characters keep the file readable. The
									// Base64 alphabet cannot contain "]]>", so the CDATA wrapper
									// always stays well-formed.
									string temp	= Convert.ToBase64String(bytes, Base64FormattingOptions.InsertLineBreaks);
									sw.Write("<img>");
									sw.Write("<![CDATA[");
									sw.Write(temp);
									sw.Write("]]>");
									sw.Write("</img>");
									sw.Flush();
								}
								catch (System.Exception) {
								}
							}
							finally {
								if (ms != null) {
									ms.Dispose();
								}
							}
						}
					}
				}

				sw.Write("</imgs></root>");
				sw.Flush();

				try {
					sw.Close();
					fs.Close();
				}
				catch (System.Exception ex) {
					LogUtil.ERROR("[frmNameCard.ImageTable.WriteToBase64Xml] Ex: {0}", ex.ToString());
				}
			}
		}

		#endregion

		#region Variable & Property

		/// <summary>
		/// Folder under which both the card layout and the background XML are saved. Until it is
		/// set, it is null and both file names start with a bare backslash.
		/// </summary>
		private string _path;

		public string Path
		{
			get { return _path; }
			// Only a real change does any work, so assigning the same path again reloads nothing.
			set {
				if (_path != value) {
					_path				= value;
					_dtBackImage.Path	= value;
					// Appends the custom backgrounds found under the new folder to the rows
					// already loaded.
					_dtBackImage.ReadFromBase64Xml();

					// A card saved under the new folder (see InternalDispose) replaces the one
					// read from the startup folder.
					if (System.IO.File.Exists(CardFileFullName)) {
						// The old shapes are cleared before ReadXml so the loaded card does not
						// pile on top of them. EssentialShapeBind must then run again, because the
						// text-shape fields still point to the removed shapes.
						nameCardEditor.Controls.Clear();
						nameCardEditor.ReadXml(CardFileFullName);
						EssentialShapeBind();
					}
				}
			}
		}

		/// <summary>
		/// Relative file name of the card layout. It is joined to StartupPath when loading and to
		/// Path when saving.
		/// </summary>
		private string _fileName	= @"\NameCard\namecard.xml";

		public string CardFileName
		{
			get { return _fileName; }
			// Changing the name reloads the card from the startup folder right away. Unlike the
			// Path setter, it neither clears existing shapes nor rebinds the essential fields.
			set {
				if (_fileName != value) {
					_fileName	= value;

					nameCardEditor.ReadXml(System.Windows.Forms.Application.StartupPath + CardFileName);
				}
			}
		}

		public string CardFileFullName
		{
			get { return Path + _fileName; }
		}

		/// <summary>
		/// Write-only pass-through to the bound corporate-name shape. It does nothing until
		/// EssentialShapeBind has found that shape, and it repaints only when the text actually
		/// differs. FromName, GroupName, PhoneNumber, Email and Memo work the same way for their
		/// own shapes.
		/// </summary>
		public string CorpName
		{
			set {
				if (_txtShapeCorpName == null) {
					return;
				}

				if (_txtShapeCorpName.Text != value) {
					_txtShapeCorpName.Text = value;
					nameCardEditor.Invalidate();
				}
			}
		}

		public string FromName
		{
			set {
				if (_txtShapeName == null) {
					return;
				}

				if (_txtShapeName.Text != value) {
					_txtShapeName.Text = value;
					nameCardEditor.Invalidate();
				}
			}
		}

		public string GroupName
		{
			set {
				if (_txtShapeGroup == null) {
					return;
				}

				if (_txtShapeGroup.Text != value) {
					_txtShapeGroup.Text = value;
					nameCardEditor.Invalidate();
				}
			}
		}

		public string PhoneNumber
		{
			set {
				if (_txtShapeTel == null) {
					return;
				}

				if (_txtShapeTel.Text != value) {
					_txtShapeTel.Text = value;
					nameCardEditor.Invalidate();
				}
			}
		}

		public string Email
		{
			set {
				if (_txtShapeEmail == null) {
					return;
				}

				if (_txtShapeEmail.Text != value) {
					_txtShapeEmail.Text = value;
					nameCardEditor.Invalidate();
				}
			}
		}

		public string Memo
		{
			set {
				if (_txtShapeMemo == null) {
					return;
				}

				if (_txtShapeMemo.Text != value) {
					_txtShapeMemo.Text = value;
					nameCardEditor.Invalidate();
				}
			}
		}

		#endregion

		#region ## Custom Text 属

		/// <summary>
		/// Null-safe wrappers over the toolbar buttons. A button whose action is missing from the
		/// toolbar definition leaves its field null, so the setters do nothing and the getters
		/// report false.
		/// </summary>
		private bool TextBoldChecked
		{
			set { if (_biBold != null) _biBold.Down = value; }
			get { return _biBold == null ? false : _biBold.Down; }
		}

		private bool TextItalicChecked
		{
			set { if (_biItalic != null) _biItalic.Down = value; }
			get { return _biItalic == null ? false : _biItalic.Down; }
		}

		private bool TextUnderLineChecked
		{
			set { if (_biUnderLine != null) _biUnderLine.Down = value; }
			get { return _biUnderLine == null ? false : _biUnderLine.Down; }
		}

		private bool TextAlignLeftChecked
		{
			set { if (_biTextLeft != null) _biTextLeft.Down = value; }
			get { return _biTextLeft == null ? false : _biTextLeft.Down; }
		}

		private bool TextAlignCenterChecked
		{
			set { if (_biTextCenter != null) _biTextCenter.Down = value; }
			get { return _biTextCenter == null ? false : _biTextCenter.Down; }
		}

		private bool TextAlignRightChecked
		{
			set { if (_biTextRight != null) _biTextRight.Down = value; }
			get { return _biTextRight == null ? false : _biTextRight.Down; }
		}

		private bool TextBoldEnabled
		{
			set { if (_biBold != null) _biBold.Enabled = value; }
			get { return _biBold == null ? false : _biBold.Enabled; }
		}

		private bool TextItalicEnabled
		{
			set { if (_biItalic != null) _biItalic.Enabled = value; }
			get { return _biItalic == null ? false : _biItalic.Enabled; }
		}

		private bool TextUnderLineEnabled
		{
			set { if (_biUnderLine != null) _biUnderLine.Enabled = value; }
			get { return _biUnderLine == null ? false : _biUnderLine.Enabled; }
		}

		private bool TextAlignLeftEnabled
		{
			set { if (_biTextLeft != null) _biTextLeft.Enabled = value; }
			get { return _biTextLeft == null ? false : _biTextLeft.Enabled; }
		}

		private bool TextAlignCenterEnabled
		{
			set { if (_biTextCenter != null) _biTextCenter.Enabled = value; }
			get { return _biTextCenter == null ? false : _biTextCenter.Enabled; }
		}

		private bool TextAlignRightEnabled
		{
			set { if (_biTextRight != null) _biTextRight.Enabled = value; }
			get { return _biTextRight == null ? false : _biTextRight.Enabled; }
		}

		private bool TextForeColorEnabled
		{
			set { if (_biForeColor != null) _biForeColor.Enabled = value; }
			get { return _biForeColor == null ? false : _biForeColor.Enabled; }
		}

		private bool TextBackColorEnabled
		{
			set { if (_biBackColor != null) _biBackColor.Enabled = value; }
			get { return _biBackColor == null ? false : _biBackColor.Enabled; }
		}

		#endregion

		#region ## Custom Shape 属

		/// <summary>
		/// The same null-safe pattern for the shape toolbar.
		/// </summary>
		private bool ShapeRotateLeftEnabled
		{
			set { if (_biShapeRotateLeft != null) _biShapeRotateLeft.Enabled = value; }
			get { return _biShapeRotateLeft == null ? false : _biShapeRotateLeft.Enabled; }
		}

		private bool ShapeRotateRightEnabled
		{
			set { if (_biShapeRotateRight != null) _biShapeRotateRight.Enabled = value; }
			get { return _biShapeRotateRight == null ? false : _biShapeRotateRight.Enabled; }
		}

		private bool ShapeBringToFrontEnabled
		{
			set { if (_biShapeBringToFront != null) _biShapeBringToFront.Enabled = value; }
			get { return _biShapeBringToFront == null ? false : _biShapeBringToFront.Enabled; }
		}

		private bool ShapeSendToBackEnabled
		{
			set { if (_biShapeSendToBack != null) _biShapeSendToBack.Enabled = value; }
			get { return _biShapeSendToBack == null ? false : _biShapeSendToBack.Enabled; }
		}

		private bool ShapeAlignLeftEnabled
		{
			set { if (_biShapeAlignLeft != null) _biShapeAlignLeft.Enabled = value; }
			get { return _biShapeAlignLeft == null ? false : _biShapeAlignLeft.Enabled; }
		}

		private bool ShapeAlignCenterEnabled
		{
			set { if (_biShapeAlignCenter != null) _biShapeAlignCenter.Enabled = value; }
			get { return _biShapeAlignCenter == null ? false : _biShapeAlignCenter.Enabled; }
		}

		private bool ShapeAlignRightEnabled
		{
			set { if (_biShapeAlignRight != null) _biShapeAlignRight.Enabled = value; }
			get { return _biShapeAlignRight == null ? false : _biShapeAlignRight.Enabled; }
		}

		private bool ShapeAlignTopEnabled
		{
			set { if (_biShapeAlignTop != null) _biShapeAlignTop.Enabled = value; }
			get { return _biShapeAlignTop == null ? false : _biShapeAlignTop.Enabled; }
		}

		private bool ShapeAlignMiddleEnabled
		{
			set { if (_biShapeAlignMiddle != null) _biShapeAlignMiddle.Enabled = value; }
			get { return _biShapeAlignMiddle == null ? false : _biShapeAlignMiddle.Enabled; }
		}
		 
		private bool ShapeAlignBottomEnabled
		{
			set { if (_biShapeAlignBottom != null) _biShapeAlignBottom.Enabled = value; }
			get { return _biShapeAlignBottom == null ? false : _biShapeAlignBottom.Enabled; }
		}

		private bool ShapeImageAddEnabled
		{
			set { if (_biShapeImageAdd != null) _biShapeImageAdd.Enabled = value; }
			get { return _biShapeImageAdd == null ? false : _biShapeImageAdd.Enabled; }
		}

		private bool ShapeImageRemoveEnabled
		{
			set { if (_biShapeImageRemove != null) _biShapeImageRemove.Enabled = value; }
			get { return _biShapeImageRemove == null ? false : _biShapeImageRemove.Enabled; }
		}

		#endregion

		/// <summary>
		/// Fixed choices loaded into the font-size combo, 16 values from 8 to 48 points.
		/// </summary>
		private float[] _fontSizeList		= new float[] { 8.0f, 9.0f, 10.0f, 11.0f, 12.0f, 14.0f, 16.0f, 18.0f, 20.0f, 24.0f, 28.0f, 32.0f, 36.0f, 40.0f, 44.0f, 48.0f };
		/// <summary>
		/// Raised while SetShapeFont copies a shape's font into the toolbar, so that the combo and
		/// button handlers fired by those assignments do not write the font back onto the
		/// selection.
		/// </summary>
		private bool _avoidTextEvent		= false;
		/// <summary>
		/// Background table and the view bound to lstBackImage. Both follow the same row order.
		/// </summary>
		private ImageTable _dtBackImage;
		private DataView _dvBackImage;

		/// <summary>
		/// References to the card's named text shapes, filled by EssentialShapeBind. Any of them
		/// stays null when the loaded card has no shape of that name, or when that shape is not a
		/// TextShape.
		/// </summary>
		private TextShape _txtShapeCorpName;
		private TextShape _txtShapeName;
		private TextShape _txtShapeGroup;		
		private TextShape _txtShapeTel;		
		private TextShape _txtShapeEmail;
		private TextShape _txtShapeMemo;

		/// <summary>
		/// Shapes with these names are protected from deletion by ShapeDeleting.
		/// </summary>
		private string[] _essentialFields	= new string[] {SP_CORP_NM, SP_NAME, SP_GROUP, SP_TEL, SP_EMAIL, SP_MEMO};		

		// BarButton{Text}
		private BarItem _biBold;
		/// <summary>
		/// Filled in the constructor by matching each bar item's UxBarItem.Action string.
		/// </summary>
		private BarItem _biItalic;
		private BarItem _biUnderLine;
		private BarItem _biTextLeft;
		private BarItem _biTextCenter;
		private BarItem _biTextRight;
		private BarItem _biForeColor;
		private BarItem _biBackColor;

		// BarButton{Shape}
		private BarItem _biShapeRotateLeft;
		private BarItem _biShapeRotateRight;
		private BarItem _biShapeBringToFront;
		private BarItem _biShapeSendToBack;
		private BarItem _biShapeAlignLeft;
		private BarItem _biShapeAlignCenter;
		private BarItem _biShapeAlignRight;
		private BarItem _biShapeAlignTop;
		private BarItem _biShapeAlignMiddle;
		private BarItem _biShapeAlignBottom;
		private BarItem _biShapeImageAdd;
		private BarItem _biShapeImageRemove;

		// ColorPickerPanel{}
		private PopupControlContainer _colorPickupContainer;
		private ColorPickerPanel _colorPicker;
		/// <summary>
		/// Set to false when the color popup opens and to true only when a color is clicked. When
		/// the popup hides while it is still false, the backed-up colors are restored.
		/// </summary>
		private bool _isSelectedColor		= false;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Card color saved when the mouse enters the palette, so that hover previews can be undone
		/// on leave.
		/// </summary>
		private Color _cardColor			= Color.Empty;

		/// <summary>
		/// Runs from Dispose whatever the disposing flag is. It saves the custom backgrounds only
		/// when they changed, then always writes the card layout under Path.
		/// </summary>
		private void InternalDispose()
		{
			if (_dtBackImage != null && _dtBackImage.HasChangedImage) {
				_dtBackImage.WriteToBase64Xml();
			}

			nameCardEditor.WriteXml(CardFileFullName);
		}

		/// <summary>
		/// Hands the Base64 serialization of the current card straight through from the editor.
		/// </summary>
		public string NameCardSaveToBase64String()
		{
			return nameCardEditor.NameCardSaveToBase64String();
		}

		/// <summary>
		/// Copies a control's Text onto the card shape named by its Tag, matched without regard to
		/// case: for example, a label tagged "Tel" updates _txtShapeTel. Senders without a string
		/// Tag, or with an unknown tag, are ignored.
		/// </summary>
		public void SetShapeText(object sender)
		{
			Control lbl	= sender as Control;
			if (lbl == null) {
				return;
			}

			string tag	= lbl.Tag as string;
			if (tag == null) {
				return;
			}

			TextShape shapeTxt	= null;

			switch (tag.ToLower()) {
				case NameCardMMSControl.SP_CORP_NM:	shapeTxt	= _txtShapeCorpName;	break;
				case NameCardMMSControl.SP_NAME:		shapeTxt	= _txtShapeName;		break;
				case NameCardMMSControl.SP_GROUP:		shapeTxt	= _txtShapeGroup;		break;
				case NameCardMMSControl.SP_TEL:		shapeTxt	= _txtShapeTel;		break;
				case NameCardMMSControl.SP_EMAIL:		shapeTxt	= _txtShapeEmail;		break;
				case NameCardMMSControl.SP_MEMO:		shapeTxt	= _txtShapeMemo;		break;
			}

			if (shapeTxt != null) {
				shapeTxt.Text	= lbl.Text;
				nameCardEditor.Invalidate();
			}
		}

		#region Color Pickup 关

		/// <summary>
		/// Builds the color popup at run time and hangs it on barManager, so it has to run after
		/// InitializeComponent. A container is created first if none exists, to own the popup.
		/// </summary>
		private void CreateColorPickup()
		{
			if (components == null) {
				components	= new System.ComponentModel.Container();
			}

			_colorPickupContainer						= new PopupControlContainer(this.components);
			this._colorPicker								= new Dorverix.Windows.Forms.ColorPickerPanel();

			this._colorPickupContainer.AutoSize		= true;
			this._colorPickupContainer.AutoSizeMode	= System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._colorPickupContainer.BorderStyle		= BorderStyles.NoBorder;
			this._colorPickupContainer.Controls.Add(this._colorPicker);
			this._colorPickupContainer.Location			= new System.Drawing.Point(0, 0);
			this._colorPickupContainer.Manager			= this.barManager;
			this._colorPickupContainer.Name				= "colorPickupContainer";
			this._colorPickupContainer.Size				= new System.Drawing.Size(200, 181);
			this._colorPickupContainer.Visible			= false;

			this._colorPicker.BackColor					= System.Drawing.Color.FromArgb(240, 240, 240);
			this._colorPicker.CurrentColor				= System.Drawing.Color.FromArgb(32, 31, 53);
			this._colorPicker.Location					= new System.Drawing.Point(0, 0);
			this._colorPicker.Name						= "colorPicker";
			this._colorPicker.NewColor					= System.Drawing.Color.Empty;
			this._colorPicker.Size						= new System.Drawing.Size(197, 178);

			this.Controls.Add(this._colorPickupContainer);

			// Hover previews, click commits, and hiding without a click rolls back. The handlers
			// below carry out these three steps.
			_colorPicker.ColorChanged						+= new EventHandler(OnColorChanged);
			_colorPicker.HoverColorChanged				+= new EventHandler(HoverColorChanged);
			_colorPickupContainer.Popup					+= new EventHandler(ColorPickupContainer_Popup);
			_colorPickupContainer.VisibleChanged			+= new EventHandler(this.ColorPickupContainer_VisibleChanged);
		}

		/// <summary>
		/// Each time the popup opens, the picker's pending color starts again from black.
		/// </summary>
		private void ColorPickupContainer_Popup(object sender, System.EventArgs e)
		{
			_colorPicker.NewColor							= Color.Black;
		}

		/// <summary>
		/// Also fires when the popup is shown. At that moment the backup has just been taken from
		/// the current colors, so restoring it changes nothing.
		/// </summary>
		private void ColorPickupContainer_VisibleChanged(object sender, System.EventArgs e)
		{
			if (_isSelectedColor) {
				return;
			}

			// The Tag was set to TAG_FORE or TAG_BACK by OnBarItemClick before the popup opened.
			int tag			= (int) _colorPicker.Tag;
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				switch (tag) {
					case TAG_FORE: shape.ForeColor = shape.BackupColor; break;
					case TAG_BACK: shape.BackColor = shape.BackupColor; break;
				}
			}
		}

		/// <summary>
		/// Applies the clicked color to every selected shape, on the side chosen by the Tag. It
		/// sets _isSelectedColor before hiding the popup, so the VisibleChanged handler keeps the
		/// new color.
		/// </summary>
		private void OnColorChanged(object sender, System.EventArgs e)
		{
			int tag			= (int) _colorPicker.Tag;
			Color color		= _colorPicker.NewColor;
			
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				switch (tag) {
					case TAG_FORE:	shape.ForeColor	= color;  	break;
					case TAG_BACK:	shape.BackColor	= color;		break;
				}
			}

			_isSelectedColor	= true;

			_colorPickupContainer.HidePopup();
		}

		/// <summary>
		/// Live preview: every hover step recolors the selection and repaints it. The previewed
		/// color is undone later by VisibleChanged unless a color is clicked.
		/// </summary>
		private void HoverColorChanged(object sender, System.EventArgs e)
		{
			int tag			= (int) _colorPicker.Tag;
			Color color		= _colorPicker.HoverColor;

			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				switch (tag) {
					case TAG_FORE:	shape.ForeColor = color;  break;
					case TAG_BACK:	shape.BackColor = color;	break;
				}
			}

			nameCardEditor.Invalidate();
		}

		#endregion

		/// <summary>
		/// Lets the user pick a picture and adds it as a new ImageShape centred on the card.
		/// SetImage is given the card size as its limits.
		/// </summary>
		private void InsertImageShape(object sender, EventArgs e)
		{
			OpenFileDialog openFile		= CoreUtils.CreateOpenFileDialog();
			openFile.CheckPathExists	= true;
			openFile.CheckFileExists	= true;
			openFile.Multiselect		= false;
			openFile.Filter				= "이미지 파일|*.jpg;*.jpeg;*.bmp;*.png;*.gif;";

			DialogResult result			= openFile.ShowDialog(this);
			
			if (result == DialogResult.OK)	{
				ImageShape imgShape		= new ImageShape();

				Size cardSize			= nameCardEditor.CardSize;
				imgShape.SetImage(openFile.FileName, cardSize.Width, cardSize.Height);

				// Centres the shape inside the card with integer division. For example, a 255x142
				// card and a 100x50 image give (77, 46), which is then shifted by the card's own
				// location on the canvas.
				Point shapeLocation	= new Point((cardSize.Width - imgShape.Size.Width)/2, (cardSize.Height - imgShape.Size.Height)/2);
				shapeLocation.Offset(nameCardEditor.CardLocation);
				imgShape.Location		= shapeLocation;

				nameCardEditor.Controls.Add(imgShape);
				nameCardEditor.Invalidate();
			}
		}

		/// <summary>
		/// Vetoes deletion of any shape whose name, after ToLower, is one of the essential field
		/// names. Unnamed shapes may always be deleted.
		/// </summary>
		private void ShapeDeleting(object sender, ShapeCancelEventArgs e)
		{
			if (e.Shape == null) {
				return;
			}

			if (string.IsNullOrEmpty(e.Shape.Name)) {
				return;
			}

			string name	= e.Shape.Name.ToLower();
			foreach (string sp in _essentialFields) {
				if (string.Equals(sp, name)) {
					e.Cancel	= true;
					break;
				}
			}
		}

		#region ## Event 处绢及 Method

		/// <summary>
		/// Central click handler for both toolbars, which routes on the clicked item's
		/// UxBarItem.Action string.
		/// </summary>
		private void OnBarItemClick(object sender, ItemClickEventArgs e)
		{
			UxBarItem uxItem	= e.Item.Tag as UxBarItem;

			switch (uxItem.Action) {
				case "txt_bold":			TextBold_CheckedChanged(sender, e);	break;
				case "txt_italic":		TextItalic_CheckedChanged(sender, e);	break;
				case "txt_underline":	TextUnderLine_CheckedChanged(sender, e);	break;
				case "txt_color":
				{
					// Before the popup opens, each selected shape's current fore color is saved in
					// BackupColor, so that hover previews can be rolled back.
					_isSelectedColor		= false;
					Point point				= (Point) ClientUtils.GetEnsureVisiblePoint(e.Link, _colorPickupContainer);
					_colorPicker.Tag		= TAG_FORE;

					foreach (IShape shape in nameCardEditor.SelectedShapes) {
						shape.BackupColor	= shape.ForeColor;
					}

					_colorPickupContainer.ShowPopup(point);
					break;
				}
				case "txt_back_color":
				{
					// The same flow as txt_color, but for the background side of the selected
					// shapes.
					_isSelectedColor		= false;
					Point point				= (Point) ClientUtils.GetEnsureVisiblePoint(e.Link, _colorPickupContainer);
					_colorPicker.Tag		= TAG_BACK;

					foreach (IShape shape in nameCardEditor.SelectedShapes) {
						shape.BackupColor	= shape.BackColor;
					}

					_colorPickupContainer.ShowPopup(point);
					break;
				}
				case "txt_align_left":		TextAlignLeft_Click(sender, e);		break;
				case "txt_align_center":	TextAlignCenter_Click(sender, e);	break;
				case "txt_align_right":		TextAlignRight_Click(sender, e);		break;

				// The layout commands work on the editor's current selection. Their buttons are
				// enabled only when at least two shapes are selected, as set in
				// SelectedShapeChanged.
				case "shape_align_left":			nameCardEditor.ShapeLeftAlign();		break;
				case "shape_align_center":			nameCardEditor.ShapeCenterAlign();	break;
				case "shape_align_right":			nameCardEditor.ShapeRightAlign();		break;
				case "shape_align_top":				nameCardEditor.ShapeTopAlign();		break;
				case "shape_align_middle":			nameCardEditor.ShapeMiddleAlign();	break;
				case "shape_align_bottom":			nameCardEditor.ShapeBottomAlign();	break;
				case "shape_bring_to_front":		nameCardEditor.ShapeBringToFront();	break;
				case "shape_send_to_back":			nameCardEditor.ShapeSendToBack();	break;

				case "shape_rotate_left":			break;
				case "shape_rotate_right":			break;

				case "shape_img_add":						InsertImageShape(sender, e);			break;
				case "shape_img_remove":					nameCardEditor.SelectedShapeRemove();	break;
			}
		}

		/// <summary>
		/// The order of steps matters. Controls must exist before the toolbars are built, bar items
		/// must be mapped before the buttons are disabled, the card must be read before
		/// EssentialShapeBind, and barManager must exist before CreateColorPickup.
		/// </summary>
		public NameCardMMSControl()
		{
			InitializeComponent();

			this.SuspendLayout();

			// 生己, Visible
			BaseMenuUtils.CreateToolBar(barManager, barFont.ItemLinks, "Sid.Tool_NameCard_Font", new ItemClickEventHandler(OnBarItemClick), false);
			BaseMenuUtils.CreateToolBar(barManager, barShape.ItemLinks, "Sid.Tool_NameCard_Shape", new ItemClickEventHandler(OnBarItemClick), false);

			// Finds the generated toolbar buttons by their action tags and keeps each one in its
			// field. Items without a UxBarItem tag, such as the two font combos, are skipped.
			foreach (BarItem item in barManager.Items) {
				if (item.Tag == null) {
					continue;
				}

				UxBarItem uxItem	= item.Tag as UxBarItem;

				if (uxItem == null) {
					continue;
				}

				switch (uxItem.Action) {
					case "txt_bold":					_biBold			= item;	break;
					case "txt_italic":				_biItalic		= item;	break;
					case "txt_underline":			_biUnderLine	= item;	break;
					case "txt_color":					_biForeColor	= item;	break;
					case "txt_back_color":			_biBackColor	= item;	break;
					case "txt_align_left":			_biTextLeft		= item;	break;
					case "txt_align_center":		_biTextCenter	= item;	break;
					case "txt_align_right":			_biTextRight	= item;	break;

					case "shape_align_left":		_biShapeAlignLeft = item;	break;
					case "shape_align_center":		_biShapeAlignCenter = item;	break;
					case "shape_align_right":		_biShapeAlignRight = item;	break;
					case "shape_align_top":			_biShapeAlignTop = item;		break;
					case "shape_align_middle":		_biShapeAlignMiddle = item;	break;
					case "shape_align_bottom":		_biShapeAlignBottom = item;	break;
					case "shape_bring_to_front":	_biShapeBringToFront = item;	break;
					case "shape_send_to_back":		_biShapeSendToBack = item;	break;
					case "shape_rotate_left":		_biShapeRotateLeft = item;	break;
					case "shape_rotate_right":		_biShapeRotateRight = item;	break;

					case "shape_img_add":			_biShapeImageAdd		= item;	break;
					case "shape_img_remove":		_biShapeImageRemove	= item;	break;
				}
			}

			// The handlers are attached to the repository item, so every combo editor built from
			// it raises them, and the sender is that ComboBoxEdit.
			RepositoryItemComboBox fontSize	= barFontSize.Edit as RepositoryItemComboBox;
			ComboBoxItemCollection items	= fontSize.Items;

			items.BeginUpdate();

			try {
				foreach (float fnt in _fontSizeList) {
					float font	= (float) fnt;
					items.Add(font);
				}

				fontSize.SelectedValueChanged	+= new EventHandler(FontSizeChanged);
			}
			finally {
				items.EndUpdate();
			}

			RepositoryItemComboBox fontName		= barFontName.Edit as RepositoryItemComboBox;
			items	= fontName.Items;

			items.BeginUpdate();

			try {
				// The font-name list is every font family installed on the machine, with
				// auto-complete so the user can type a name.
				System.Drawing.Text.InstalledFontCollection fontCollection	= new System.Drawing.Text.InstalledFontCollection();

				foreach (System.Drawing.FontFamily fontFamily in fontCollection.Families) {
					items.Add(fontFamily.Name);
				}

				fontName.AutoComplete			= true;
				fontName.SelectedValueChanged	+= new EventHandler(FontNameChanged);
			}
			finally {
				items.EndUpdate();
			}

			nameCardEditor.SelectedShapeChanged	+= new EventHandler(SelectedShapeChanged);

			nameCardEditor.ShapeDeleting		+= new EventHandler<ShapeCancelEventArgs>(ShapeDeleting);

			// ColorPalette Event
			colorPalette.MouseEnter				+= new EventHandler(PalletMouseEnter);
			colorPalette.MouseLeave				+= new EventHandler(PalletMouseLeave);
			colorPalette.HoverColorChanged		+= new EventHandler(PalletHoverColorChanged);
			colorPalette.ColorChanged			+= new EventHandler(PalletColorChanged);

			// Row 0 must be the Empty slot so the first thumbnail means "no background". The
			// built-in images follow at rows 1 to 5, and custom images are appended after them.
			_dtBackImage			= new ImageTable();
			_dtBackImage.AddRow(null, ImageType.Empty);
	
			_dtBackImage.AddRow(ResManager.GetBackgroundImage("namecard_basic_02"), ImageType.Image);
			_dtBackImage.AddRow(ResManager.GetBackgroundImage("namecard_basic_06"), ImageType.Image);
			_dtBackImage.AddRow(ResManager.GetBackgroundImage("namecard_basic_03"), ImageType.Image);
			_dtBackImage.AddRow(ResManager.GetBackgroundImage("namecard_basic_04"), ImageType.Image);
			_dtBackImage.AddRow(ResManager.GetBackgroundImage("namecard_basic_05"), ImageType.Image);

			// Path is copied into the table here, and again whenever the control's Path is set,
			// which also reads the background images from the new folder.
			_dtBackImage.Path	= Path;
			// At this point Path is still null, so this read looks for the file relative to the
			// drive root.
			_dtBackImage.ReadFromBase64Xml();

			_dvBackImage			= new DataView(_dtBackImage);

			// CardBackImage Event
			lstBackImage.DrawItem				+= new Gallatia.Windows.Forms.SmartDrawItemEventHandler(CardBackImage_DrawItem);
			lstBackImage.SelectedIndexChanged	+= new EventHandler(CardBackImage_SelectedIndexChanged);
			lstBackImage.ValueMember			= ImageTable.ColID;
			lstBackImage.DisplayMember			= ImageTable.ColID;
			// The list draws the rows itself in CardBackImage_DrawItem and reads them back by
			// index. The DataView adds no sort, so the list index equals the table row index.
			lstBackImage.DataSource				= _dvBackImage;
			lstBackImage.DataBinding();

            // btnBackImg Event
            btnBackImgAdd.Click +=new EventHandler(this.CustomBackImageAdd);
            btnBackImgRemove.Click +=new EventHandler(this.CustomBackImageRemove);

			// Every text and shape command starts disabled. SelectedShapeChanged switches them on
			// once something is selected.
			TextBoldEnabled			= false;
			TextItalicEnabled		= false;
			TextUnderLineEnabled	= false;
			TextForeColorEnabled	= false;
			TextBackColorEnabled	= false;
			TextAlignLeftEnabled	= false;
			TextAlignCenterEnabled	= false;
			TextAlignRightEnabled	= false;

			ShapeRotateLeftEnabled	= false;
			ShapeRotateRightEnabled	= false;
			ShapeAlignLeftEnabled	= false;
			ShapeAlignCenterEnabled	= false;
			ShapeAlignRightEnabled	= false;
			ShapeAlignTopEnabled	= false;
			ShapeAlignMiddleEnabled	= false;
			ShapeAlignBottomEnabled	= false;
			ShapeBringToFrontEnabled= false;
			ShapeSendToBackEnabled	= false;
			ShapeImageRemoveEnabled	= false;

			// NameCard Deserialize
			nameCardEditor.ReadXml(System.Windows.Forms.Application.StartupPath + CardFileName);
			EssentialShapeBind();

			CreateColorPickup();

			this.ResumeLayout();
		}

		/// <summary>
		/// Essential 处府老 历厘且 蓖胶飘甫 楷搬
		/// </summary>
		private void EssentialShapeBind()
		{
			// Walks the editor's shapes and stores each essential-named one in its field, also
			// setting IsWriteValue to false on it. A field is assigned only when a shape with its
			// name is found, and the continue statements just move on to the next shape.
			TextShape tempShape;
			foreach (IShape shape in nameCardEditor.Controls) {
				switch (shape.Name.ToLower()) {
					case SP_CORP_NM:
						tempShape				= shape as TextShape;
						this._txtShapeCorpName	= tempShape;
						if (tempShape == null)	continue;
						tempShape.IsWriteValue	= false;
						break;

					case SP_NAME:
						tempShape				= shape as TextShape;
						this._txtShapeName		= tempShape;
						if (tempShape == null)	continue;
						tempShape.IsWriteValue	= false;
						break;

					case SP_GROUP:
						tempShape				= shape as TextShape;
						this._txtShapeGroup		= tempShape;
						if (tempShape == null)	continue;
						tempShape.IsWriteValue	= false;
						break;

					case SP_TEL:
						tempShape				= shape as TextShape;
						this._txtShapeTel		= tempShape;
						if (tempShape == null)	continue;
						tempShape.IsWriteValue	= false;
						break;

					case SP_EMAIL:
						tempShape				= shape as TextShape;
						this._txtShapeEmail		= tempShape;
						if (tempShape == null)	continue;
						tempShape.IsWriteValue	= false;
						break;

					case SP_MEMO:
						tempShape				= shape as TextShape;
						this._txtShapeMemo		= tempShape;
						if (tempShape == null)	continue;
						tempShape.IsWriteValue	= false;
						break;
				}
			}
		}
		/// <summary>
		/// 急琶等 Shape狼 Font 包访阑 ComboBox, Button 措俊 悸泼茄促.
		/// </summary>
		private void SetShapeFont(TextShape shape)
		{
			// Copies the shape's font and horizontal alignment into the toolbar. The flag stops
			// the resulting change events from being applied back to the selection.
			this.SuspendLayout();
			_avoidTextEvent				= true;

			barFontName.EditValue		= shape.Font.Name;
			barFontSize.EditValue		= shape.Font.Size;
			TextBoldChecked				= shape.Font.Bold;
			TextItalicChecked			= shape.Font.Italic;
			TextUnderLineChecked		= shape.Font.Underline;

			// Near, Center and Far map to the left, center and right buttons, with exactly one of
			// them pressed. Any other value leaves the buttons as they were.
			switch (shape.TextHAlign) {
				case System.Drawing.StringAlignment.Near:
					TextAlignLeftChecked	= true;
					TextAlignCenterChecked	= false;
					TextAlignRightChecked	= false;
					break;
				case System.Drawing.StringAlignment.Center:
					TextAlignLeftChecked	= false;
					TextAlignCenterChecked	= true;
					TextAlignRightChecked	= false;
					break;
				case System.Drawing.StringAlignment.Far:
					TextAlignLeftChecked	= false;
					TextAlignCenterChecked	= false;
					TextAlignRightChecked	= true;
					break;
			}

			_avoidTextEvent					= false;
			this.ResumeLayout();
		}

		/// <summary>
		/// Puts the chosen family on every selected TextShape and keeps each shape's own size and
		/// its bold, italic and underline styles. Shapes that are not text are skipped.
		/// </summary>
		private void FontNameChanged(object sender, System.EventArgs e)
		{
			if (_avoidTextEvent) {
				return;
			}

			if (nameCardEditor.SelectedShapes == null) {
				return;
			}

			if (nameCardEditor.SelectedShapes.Count == 0) {
				return;
			}

			bool redrawRequired	= false;
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				TextShape txtShape	= shape as TextShape;
				if (txtShape != null) {
					Font font				= txtShape.Font;
					// The style is rebuilt flag by flag from the current font, so that only the
					// family changes.
					FontStyle fontStyle		= FontStyle.Regular;

					if (font.Bold) {
						fontStyle |= FontStyle.Bold;
					}
                     
					if (font.Italic) {
						fontStyle |= FontStyle.Italic;
					}

					if (font.Underline) {
						fontStyle |= FontStyle.Underline;
					}

					ComboBoxEdit comboBox	= sender as ComboBoxEdit;

					if (comboBox != null) {
						string fontName		= (string) comboBox.EditValue;
						txtShape.Font		= new Font(fontName, font.Size, fontStyle, GraphicsUnit.Point);
						redrawRequired		= true;
					}
				}
			}

			if (redrawRequired) {
				nameCardEditor.Invalidate();
			}
		}

		/// <summary>
		/// Same as FontNameChanged, but keeps each shape's family and styles and changes only the
		/// size, converting the combo's value with Convert.ToSingle.
		/// </summary>
		private void FontSizeChanged(object sender, System.EventArgs e)
		{
			if (_avoidTextEvent) {
				return;
			}

			if (nameCardEditor.SelectedShapes == null) {
				return;
			}

			if (nameCardEditor.SelectedShapes.Count == 0) {
				return;
			}

			bool redrawRequired	= false;
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				TextShape txtShape	= shape as TextShape;
				if (txtShape != null) {
					Font font				= txtShape.Font;
					FontStyle fontStyle		= FontStyle.Regular;

					if (font.Bold) {
						fontStyle |= FontStyle.Bold;
					}
                     
					if (font.Italic) {
						fontStyle |= FontStyle.Italic;
					}

					if (font.Underline) {
						fontStyle |= FontStyle.Underline;
					}

					ComboBoxEdit comboBox	= sender as ComboBoxEdit;

					if (comboBox != null) {
						float fontSize		= Convert.ToSingle(comboBox.EditValue);
						txtShape.Font		= new Font(font.Name, fontSize, fontStyle, GraphicsUnit.Point);
						redrawRequired		= true;
					}
				}
			}

			if (redrawRequired) {
				nameCardEditor.Invalidate();
			}
		}

		/// <summary>
		/// Sets or clears bold from the button's Down state and keeps each shape's italic and
		/// underline. For example, a bold, underlined font with the button up becomes Underline
		/// alone.
		/// </summary>
		private void TextBold_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_avoidTextEvent) {
				return;
			}

			if (nameCardEditor.SelectedShapes == null) {
				return;
			}

			if (nameCardEditor.SelectedShapes.Count == 0) {
				return;
			}

			bool redrawRequired	= false;
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				TextShape txtShape	= shape as TextShape;
				if (txtShape != null) {
					Font font			= txtShape.Font;
					FontStyle fontStyle	= FontStyle.Regular;

					if (TextBoldChecked) {
						fontStyle |= FontStyle.Bold;
					}
                     
					if (font.Italic) {
						fontStyle |= FontStyle.Italic;
					}

					if (font.Underline) {
						fontStyle |= FontStyle.Underline;
					}

					txtShape.Font	= new Font(font.Name, font.Size, fontStyle, GraphicsUnit.Point);
					redrawRequired	= true;
				}
			}

			if (redrawRequired) {
				nameCardEditor.Invalidate();
			}
		}

		/// <summary>
		/// Sets or clears italic from the button's Down state and keeps each shape's bold and
		/// underline. For example, a bold, underlined font with the button down becomes Bold |
		/// Italic | Underline.
		/// </summary>
		private void TextItalic_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_avoidTextEvent) {
				return;
			}

			if (nameCardEditor.SelectedShapes == null) {
				return;
			}

			if (nameCardEditor.SelectedShapes.Count == 0) {
				return;
			}

			bool redrawRequired	= false;
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				TextShape txtShape	= shape as TextShape;
				if (txtShape != null) {
					Font font			= txtShape.Font;
					FontStyle fontStyle	= FontStyle.Regular;

					if (font.Bold) {
						fontStyle |= FontStyle.Bold;
					}
                     
					if (TextItalicChecked) {
						fontStyle |= FontStyle.Italic;
					}

					if (font.Underline) {
						fontStyle |= FontStyle.Underline;
					}

					txtShape.Font	= new Font(font.Name, font.Size, fontStyle, GraphicsUnit.Point);
					redrawRequired	= true;
				}
			}

			if (redrawRequired) {
				nameCardEditor.Invalidate();
			}
		}

		/// <summary>
		/// Sets or clears underline from the button's Down state and keeps each shape's bold and
		/// italic, in the same way as the bold and italic handlers.
		/// </summary>
		private void TextUnderLine_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_avoidTextEvent) {
				return;
			}

			if (nameCardEditor.SelectedShapes == null) {
				return;
			}

			if (nameCardEditor.SelectedShapes.Count == 0) {
				return;
			}

			bool redrawRequired	= false;
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				TextShape txtShape	= shape as TextShape;
				if (txtShape != null) {
					Font font			= txtShape.Font;
					FontStyle fontStyle	= FontStyle.Regular;

					if (font.Bold) {
						fontStyle |= FontStyle.Bold;
					}
                     
					if (font.Italic) {
						fontStyle |= FontStyle.Italic;
					}

					if (TextUnderLineChecked) {
						fontStyle |= FontStyle.Underline;
					}

					txtShape.Font	= new Font(font.Name, font.Size, fontStyle, GraphicsUnit.Point);
					redrawRequired	= true;
				}
			}

			if (redrawRequired) {
				nameCardEditor.Invalidate();
			}
		}

		/// <summary>
		/// Left-aligns each selected text shape but keeps its vertical position: TextVAlign Near
		/// gives TopLeft, Center gives MiddleLeft and Far gives BottomLeft. An unexpected vertical
		/// value falls back to MiddleCenter.
		/// </summary>
		private void TextAlignLeft_Click(object sender, System.EventArgs e)
		{
			if (_avoidTextEvent) {
				return;
			}

			if (nameCardEditor.SelectedShapes == null) {
				return;
			}

			if (nameCardEditor.SelectedShapes.Count == 0) {
				return;
			}

			bool redrawRequired	= false;
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				TextShape txtShape			= shape as TextShape;
				if (txtShape != null) {
					ContentAlignment align	= ContentAlignment.MiddleCenter;

					switch (txtShape.TextVAlign) {
						case System.Drawing.StringAlignment.Near:	align	= ContentAlignment.TopLeft;		break;
						case System.Drawing.StringAlignment.Center:	align	= ContentAlignment.MiddleLeft;	break;
						case System.Drawing.StringAlignment.Far:	align	= ContentAlignment.BottomLeft;	break;
					}

					txtShape.TextAlign	= align;
					redrawRequired		= true;
				}
			}

			// The alignment buttons act like a radio group, so they are updated only when at least
			// one text shape was changed.
			if (redrawRequired) {
				TextAlignLeftChecked	= true;
				TextAlignCenterChecked	= false;
				TextAlignRightChecked	= false;

				nameCardEditor.Invalidate();
			}
		}

		/// <summary>
		/// Centers the text horizontally and keeps its vertical position: Near gives TopCenter,
		/// Center gives MiddleCenter and Far gives BottomCenter.
		/// </summary>
		private void TextAlignCenter_Click(object sender, System.EventArgs e)
		{
			if (_avoidTextEvent) {
				return;
			}

			if (nameCardEditor.SelectedShapes == null) {
				return;
			}

			if (nameCardEditor.SelectedShapes.Count == 0) {
				return;
			}

			bool redrawRequired	= false;
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				TextShape txtShape			= shape as TextShape;
				if (txtShape != null) {
					ContentAlignment align	= ContentAlignment.MiddleCenter;

					switch (txtShape.TextVAlign) {
						case System.Drawing.StringAlignment.Near:	align	= ContentAlignment.TopCenter;		break;
						case System.Drawing.StringAlignment.Center:	align	= ContentAlignment.MiddleCenter;	break;
						case System.Drawing.StringAlignment.Far:	align	= ContentAlignment.BottomCenter;	break;
					}

					txtShape.TextAlign	= align;
					redrawRequired		= true;
				}
			}

			if (redrawRequired) {
				TextAlignLeftChecked	= false;
				TextAlignCenterChecked	= true;
				TextAlignRightChecked	= false;

				nameCardEditor.Invalidate();
			}
		}

		/// <summary>
		/// Right-aligns the text and keeps its vertical position: Near gives TopRight, Center gives
		/// MiddleRight and Far gives BottomRight.
		/// </summary>
		private void TextAlignRight_Click(object sender, System.EventArgs e)
		{
			if (_avoidTextEvent) {
				return;
			}

			if (nameCardEditor.SelectedShapes == null) {
				return;
			}

			if (nameCardEditor.SelectedShapes.Count == 0) {
				return;
			}

			bool redrawRequired	= false;
			foreach (IShape shape in nameCardEditor.SelectedShapes) {
				TextShape txtShape			= shape as TextShape;
				if (txtShape != null) {
					ContentAlignment align	= ContentAlignment.MiddleCenter;

					switch (txtShape.TextVAlign) {
						case System.Drawing.StringAlignment.Near:	align	= ContentAlignment.TopRight;		break;
						case System.Drawing.StringAlignment.Center:	align	= ContentAlignment.MiddleRight;	break;
						case System.Drawing.StringAlignment.Far:	align	= ContentAlignment.BottomRight;	break;
					}

					txtShape.TextAlign	= align;
					redrawRequired		= true;
				}
			}

			if (redrawRequired) {
				TextAlignLeftChecked	= false;
				TextAlignCenterChecked	= false;
				TextAlignRightChecked	= true;

				nameCardEditor.Invalidate();
			}
		}

		/// <summary>
		/// Enables or disables all text controls together, including the two font combos, which are
		/// not wrapped in the null-safe properties.
		/// </summary>
		private void SetTextMenuEnable(bool enable)
		{
			barFontName.Enabled		= enable;
			barFontSize.Enabled		= enable;
			TextBoldEnabled			= enable;
			TextItalicEnabled		= enable;
			TextUnderLineEnabled	= enable;
			TextForeColorEnabled	= enable;
			TextBackColorEnabled	= enable;
			TextAlignLeftEnabled	= enable;
			TextAlignCenterEnabled	= enable;
			TextAlignRightEnabled	= enable;
		}

		/// <summary>
		/// Bring-to-front and send-to-back also need at least two shapes on the card, because
		/// reordering a single shape has no effect. The non-short-circuit &amp; gives the same
		/// result as &amp;&amp; here.
		/// </summary>
		private void SetShapeMenuEnable(bool enable)
		{
			ShapeRotateLeftEnabled	= enable;
			ShapeRotateRightEnabled	= enable;

			bool hasMultiShape		= nameCardEditor.Controls.Count > 1;
			ShapeBringToFrontEnabled= enable & hasMultiShape;
			ShapeSendToBackEnabled	= enable & hasMultiShape;
		}

		/// <summary>
		/// Alignment between shapes needs a group, so the caller passes true only when more than
		/// one shape is selected.
		/// </summary>
		private void SetShapeLayoutMenuEnable(bool enable)
		{
			ShapeAlignLeftEnabled	= enable;
			ShapeAlignCenterEnabled	= enable;
			ShapeAlignRightEnabled	= enable;
			ShapeAlignTopEnabled	= enable;
			ShapeAlignMiddleEnabled	= enable;
			ShapeAlignBottomEnabled	= enable;
		}

		/// <summary>
		/// Rebuilds the toolbar state whenever the selection changes. Layout buttons need two or
		/// more selected shapes, and shape buttons need at least one. The text and image-remove
		/// buttons depend only on the type of the editor's primary SelectedShape.
		/// </summary>
		private void SelectedShapeChanged(object sender, System.EventArgs e)
		{
			bool isText			= false;
			bool isImgShape		= false;

			int selShapeCount		= nameCardEditor.SelectedShapes.Count;
			SetShapeLayoutMenuEnable(selShapeCount > 1);
			SetShapeMenuEnable(selShapeCount != 0);

			if (selShapeCount != 0) {
				IShape shape	= nameCardEditor.SelectedShape;

				TextShape txtShape	= shape as TextShape;
				isText				= txtShape != null;

				// The toolbar shows the font of the primary shape only, even when several shapes
				// are selected.
				if (isText) {
					SetShapeFont(txtShape);
				}

				ImageShape imgShape	= shape as ImageShape;
				isImgShape			= imgShape != null;
			}

			ShapeImageRemoveEnabled	= isImgShape;

			SetTextMenuEnable(isText);
		}
		#endregion	

		#region ## Back Image 处府 Method

		/// <summary>
		/// Remembers the committed card color so that hover previews can be undone.
		/// </summary>
		private void PalletMouseEnter(object sender, System.EventArgs e)
		{
			_cardColor				= nameCardEditor.CardColor;
		}

		/// <summary>
		/// Leaving the palette without a click restores the remembered color. After a click,
		/// _cardColor already holds the new color.
		/// </summary>
		private void PalletMouseLeave(object sender, System.EventArgs e)
		{
			nameCardEditor.CardColor	= _cardColor;
		}

		private void PalletHoverColorChanged(object sender, System.EventArgs e)
		{
			nameCardEditor.CardColor	= colorPalette.HoverColor;
		}

		/// <summary>
		/// Commits the clicked color both to the card and to _cardColor, so the later MouseLeave
		/// keeps it.
		/// </summary>
		private void PalletColorChanged(object sender, System.EventArgs e)
		{
			nameCardEditor.CardColor	= colorPalette.Color;
			_cardColor					= colorPalette.Color;
		}

		/// <summary>
		/// Adds the picked file as a custom background. It is scaled down to the card's current
		/// size only when it is larger in either dimension.
		/// </summary>
		private void CustomBackImageAdd(object sender, System.EventArgs e)
		{
			OpenFileDialog openFile		= CoreUtils.CreateOpenFileDialog();
			openFile.CheckPathExists	= true;
			openFile.CheckFileExists	= true;
			openFile.Multiselect		= false;
			openFile.Filter				= "이미지 파일|*.jpg;*.jpeg;*.bmp;*.png;*.gif;";

			DialogResult result			= openFile.ShowDialog(this);

			if (result == DialogResult.OK)	{
				int width	= nameCardEditor.CardSize.Width;
				int height	= nameCardEditor.CardSize.Height;

				_dtBackImage.AddRow(openFile.FileName, ImageType.Image | ImageType.Custom, width, height);
			}
		}

		/// <summary>
		/// Passes the list's selected index on as the table row index. RemoveRow itself refuses to
		/// remove rows without the Custom bit.
		/// </summary>
		private void CustomBackImageRemove(object sender, System.EventArgs e)
		{
			int index	= lstBackImage.SelectedIndex;

			if (index == -1) {
				return;
			}

			_dtBackImage.RemoveRow(index);
		}

		/// <summary>
		/// Shows the selected background on the card; the Empty row sets CardOverImage to null. The
		/// remove button is enabled only for custom rows, and a row with a null type counts as
		/// Empty.
		/// </summary>
		private void CardBackImage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstBackImage.SelectedIndex == -1) {
                btnBackImgRemove.Enabled	= false;
				return;
			}

			DataRow dr	= _dtBackImage.Rows[lstBackImage.SelectedIndex];

			Bitmap imgBack	= dr.IsNull(ImageTable.ColImage) ? null : (Bitmap) dr[ImageTable.ColImage];
			nameCardEditor.CardOverImage	= imgBack;
			nameCardEditor.Invalidate();

			ImageType type	= dr.IsNull(ImageTable.ColType) ? ImageType.Empty : (ImageType) dr[ImageTable.ColType];
			btnBackImgRemove.Enabled	= (type & ImageType.Custom) == ImageType.Custom;
		}

		/// <summary>
		/// Owner-draws each thumbnail as a 79x46 card with a half-transparent gray shadow offset by
		/// 2 px, light top and left edges and darker right and bottom edges.
		/// </summary>
		private void CardBackImage_DrawItem(object sender, Gallatia.Windows.Forms.SmartDrawItemEventArgs e)
		{
			DataRow dr	= _dtBackImage.Rows[e.Index];

			if (dr == null) {
				return;
			}

			Bitmap imgOver	= dr.IsNull(ImageTable.ColImage) ? null : (Bitmap) dr[ImageTable.ColImage];
			ImageType type	= (ImageType) dr[ImageTable.ColType];

			Rectangle rectShadow	= new Rectangle(e.Bounds.X + 6, e.Bounds.Y + 6, 79, 46);
			Rectangle rectOver		= new Rectangle(e.Bounds.X + 4, e.Bounds.Y + 4, 79, 46);
			
			e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Gray)), rectShadow);
			e.Graphics.FillRectangle(new SolidBrush(Color.White), rectOver);

			e.Graphics.DrawLine(new Pen(Color.LightGray),	new Point(rectOver.X - 1, rectOver.Y - 1), new Point(rectOver.Right, rectOver.Y - 1));
			e.Graphics.DrawLine(new Pen(Color.LightGray),	new Point(rectOver.X - 1, rectOver.Y - 1),	new Point(rectOver.X - 1, rectOver.Bottom - 1));
			e.Graphics.DrawLine(new Pen(Color.Gray),		new Point(rectOver.Right, rectOver.Y - 1),	new Point(rectOver.Right, rectOver.Bottom));
			e.Graphics.DrawLine(new Pen(Color.Gray),		new Point(rectOver.X - 1, rectOver.Bottom),	new Point(rectOver.Right, rectOver.Bottom));

			// Only the exact Empty value gets the placeholder text. Any other row shows its bitmap
			// stretched into the thumbnail, or just the white card when the bitmap is null.
			if (type == ImageType.Empty) {
				e.Graphics.FillRectangle(new SolidBrush(Color.White), rectOver);

				StringFormat fmt		= new StringFormat();
				fmt.LineAlignment		= StringAlignment.Center;
				fmt.Alignment			= StringAlignment.Center;

				e.Graphics.DrawString("이미지 없음", new Font(Control.DefaultFont.Name, 8) , new SolidBrush(Color.DarkGray), new RectangleF(rectOver.Location, rectOver.Size), fmt);
			}
			else if (imgOver != null) {
				e.Graphics.DrawImage(imgOver, rectOver, new Rectangle(Point.Empty, imgOver.Size), GraphicsUnit.Pixel);
			}

			// Selection is shown by overlaying the item's back color at alpha 100 across the whole
			// item bounds.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
				e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, e.BackColor)), e.Bounds);
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// InternalDispose runs first, while nameCardEditor and the image table are still alive, so
		/// the card and backgrounds are saved before the components are released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			InternalDispose();

			if (disposing && (components != null)) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components						= new System.ComponentModel.Container();
			this.nameCardEditor					= new NameCardEditor();
			this.pnlBackImage					= new System.Windows.Forms.Panel();
			this.btnBackImgRemove				= new DevExpress.XtraEditors.SimpleButton();
			this.btnBackImgAdd					= new DevExpress.XtraEditors.SimpleButton();
			this.lstBackImage					= new Gallatia.Windows.Forms.SmartListBox();
			this.colorPalette					= new Dorverix.Windows.Forms.ColorPalette();
			this.lblLineTop						= new System.Windows.Forms.Label();
			this.barManager						= new DevExpress.XtraBars.BarManager(this.components);
			this.barToolBar						= new DevExpress.XtraBars.Bar();
			this.barFontName					= new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemComboBox1		= new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barFontSize					= new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemComboBox2		= new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barFont						= new DevExpress.XtraBars.Bar();
			this.barShape						= new DevExpress.XtraBars.Bar();
			this.barDockControlTop				= new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom			= new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft				= new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight			= new DevExpress.XtraBars.BarDockControl();
			this.pnlBackImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// nameCardEditor
			// 
			this.nameCardEditor.BackColor			= System.Drawing.Color.White;
			this.nameCardEditor.CardColor			= System.Drawing.Color.White;
			this.nameCardEditor.CardOverImage		= null;
			this.nameCardEditor.CardSize			= new System.Drawing.Size(255, 142);
			this.nameCardEditor.CustomTagName		= "base";
			this.nameCardEditor.Dock				= System.Windows.Forms.DockStyle.Fill;
			this.nameCardEditor.Location			= new System.Drawing.Point(0, 59);
			this.nameCardEditor.MinimumSize			= new System.Drawing.Size(370, 203);
			this.nameCardEditor.Name				= "nameCardEditor";
			this.nameCardEditor.Size				= new System.Drawing.Size(370, 226);
			this.nameCardEditor.TabIndex			= 0;
			this.nameCardEditor.TabStop				= false;
			this.nameCardEditor.TagName				= "root";
			// 
			// pnlBackImage
			// 
			this.pnlBackImage.BackColor				= System.Drawing.Color.WhiteSmoke;
			this.pnlBackImage.Controls.Add(this.btnBackImgRemove);
			this.pnlBackImage.Controls.Add(this.btnBackImgAdd);
			this.pnlBackImage.Controls.Add(this.lstBackImage);
			this.pnlBackImage.Controls.Add(this.colorPalette);
			this.pnlBackImage.Controls.Add(this.lblLineTop);
			this.pnlBackImage.Dock					= System.Windows.Forms.DockStyle.Bottom;
			this.pnlBackImage.Location				= new System.Drawing.Point(0, 285);
			this.pnlBackImage.MinimumSize			= new System.Drawing.Size(300, 115);
			this.pnlBackImage.Name					= "pnlBackImage";
			this.pnlBackImage.Size					= new System.Drawing.Size(370, 115);
			this.pnlBackImage.TabIndex				= 1;
			// 
			// btnBackImgRemove
			// 
			this.btnBackImgRemove.Appearance.Font	= new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.btnBackImgRemove.Appearance.Options.UseFont	= true;
			this.btnBackImgRemove.Enabled			= false;
			this.btnBackImgRemove.Location			= new System.Drawing.Point(312, 7);
			this.btnBackImgRemove.Name				= "btnBackImgRemove";
			this.btnBackImgRemove.Size				= new System.Drawing.Size(50, 23);
			this.btnBackImgRemove.TabIndex			= 4;
			this.btnBackImgRemove.TabStop			= false;
			this.btnBackImgRemove.Text				= "삭제";
			// 
			// btnBackImgAdd
			// 
			this.btnBackImgAdd.Appearance.Font		= new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.btnBackImgAdd.Appearance.Options.UseFont		= true;
			this.btnBackImgAdd.Location				= new System.Drawing.Point(256, 7);
			this.btnBackImgAdd.Name					= "btnBackImgAdd";
			this.btnBackImgAdd.Size					= new System.Drawing.Size(50, 23);
			this.btnBackImgAdd.TabIndex				= 3;
			this.btnBackImgAdd.TabStop				= false;
			this.btnBackImgAdd.Text					= "추가";
			// 
			// lstBackImage
			// 
			this.lstBackImage.BackColor				= System.Drawing.Color.White;
			this.lstBackImage.ColumnEndColor		= System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
			this.lstBackImage.ColumnStartColor		= System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
			this.lstBackImage.ColumnWidth			= 87;
			this.lstBackImage.DrawMode				= System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lstBackImage.ForeColor				= System.Drawing.Color.Black;
			this.lstBackImage.FullRowSelect			= true;
			this.lstBackImage.GridLinesColor		= System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
			this.lstBackImage.IntegralHeight		= true;
			this.lstBackImage.ItemHeight			= 54;
			this.lstBackImage.ItemPadding			= new System.Windows.Forms.Padding(0);
			this.lstBackImage.Location				= new System.Drawing.Point(8, 33);
			this.lstBackImage.MultiColumn			= true;
			this.lstBackImage.Name					= "lstBackImage";
			this.lstBackImage.ScrollAlwaysVisible	= true;
			this.lstBackImage.Size					= new System.Drawing.Size(354, 73);
			this.lstBackImage.TabIndex				= 2;
			this.lstBackImage.TabStop				= false;
			this.lstBackImage.ViewHotLight			= true;
			// 
			// colorPalette
			// 
			this.colorPalette.Location				= new System.Drawing.Point(8, 10);
			this.colorPalette.Name					= "colorPalette";
			this.colorPalette.Size					= new System.Drawing.Size(223, 17);
			this.colorPalette.TabIndex				= 1;
			this.colorPalette.TabStop				= false;
			// 
			// lblLineTop
			// 
			this.lblLineTop.BackColor				= System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
			this.lblLineTop.BorderStyle				= System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblLineTop.Dock					= System.Windows.Forms.DockStyle.Top;
			this.lblLineTop.Location				= new System.Drawing.Point(0, 0);
			this.lblLineTop.Name					= "lblLineTop";
			this.lblLineTop.Size					= new System.Drawing.Size(370, 2);
			this.lblLineTop.TabIndex				= 0;
			// 
			// barManager
			// 
			this.barManager.AllowCustomization		= false;
			this.barManager.AllowMoveBarOnToolbar	= false;
			this.barManager.AllowQuickCustomization	= false;
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
			this.barToolBar,
			this.barFont,
			this.barShape});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form					= this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.barFontName,
			this.barFontSize});
			this.barManager.MaxItemId				= 2;
			this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemComboBox1,
			this.repositoryItemComboBox2});
			// 
			// barToolBar
			// 
			this.barToolBar.BarName					= "Tools";
			this.barToolBar.DockCol					= 0;
			this.barToolBar.DockRow					= 0;
			this.barToolBar.DockStyle				= DevExpress.XtraBars.BarDockStyle.Top;
			this.barToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.barFontName),
			new DevExpress.XtraBars.LinkPersistInfo(this.barFontSize)});
			this.barToolBar.OptionsBar.AllowQuickCustomization	= false;
			this.barToolBar.OptionsBar.DisableClose				= true;
			this.barToolBar.OptionsBar.DisableCustomization		= true;
			this.barToolBar.OptionsBar.DrawDragBorder			= false;
			this.barToolBar.Text					= "Tools";
			// 
			// barFontName
			// 
			this.barFontName.Edit					= this.repositoryItemComboBox1;
			this.barFontName.Id						= 0;
			this.barFontName.Name					= "barFontName";
			this.barFontName.Width					= 99;
			// 
			// repositoryItemComboBox1
			// 
			this.repositoryItemComboBox1.AutoHeight		= false;
			this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBox1.Name		= "repositoryItemComboBox1";
			// 
			// barFontSize
			// 
			this.barFontSize.Edit					= this.repositoryItemComboBox2;
			this.barFontSize.Id						= 1;
			this.barFontSize.Name					= "barFontSize";
			this.barFontSize.Width					= 40;
			// 
			// repositoryItemComboBox2
			// 
			this.repositoryItemComboBox2.AutoHeight		= false;
			this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBox2.Name		= "repositoryItemComboBox2";
			// 
			// barFont
			// 
			this.barFont.BarName					= "Custom 3";
			this.barFont.DockCol					= 1;
			this.barFont.DockRow					= 0;
			this.barFont.DockStyle					= DevExpress.XtraBars.BarDockStyle.Top;
			this.barFont.OptionsBar.AllowQuickCustomization		= false;
			this.barFont.OptionsBar.DrawDragBorder				= false;
			this.barFont.Text						= "Custom 3";
			// 
			// barShape
			// 
			this.barShape.BarName					= "Custom 4";
			this.barShape.DockCol					= 0;
			this.barShape.DockRow					= 1;
			this.barShape.DockStyle					= DevExpress.XtraBars.BarDockStyle.Top;
			this.barShape.OptionsBar.AllowQuickCustomization	= false;
			this.barShape.OptionsBar.DrawDragBorder				= false;
			this.barShape.Text						= "Custom 4";
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation	= false;
			this.barDockControlTop.Dock				= System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location			= new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size				= new System.Drawing.Size(370, 59);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation	= false;
			this.barDockControlBottom.Dock			= System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location		= new System.Drawing.Point(0, 400);
			this.barDockControlBottom.Size			= new System.Drawing.Size(370, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation	= false;
			this.barDockControlLeft.Dock			= System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location		= new System.Drawing.Point(0, 59);
			this.barDockControlLeft.Size			= new System.Drawing.Size(0, 341);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation	= false;
			this.barDockControlRight.Dock			= System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location		= new System.Drawing.Point(370, 59);
			this.barDockControlRight.Size			= new System.Drawing.Size(0, 341);
			// 
			// NameCardMMSControl
			// 
			this.AutoScaleMode						= System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.nameCardEditor);
			this.Controls.Add(this.pnlBackImage);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name								= "NameCardMMSControl";
			this.Size								= new System.Drawing.Size(370, 400);
			this.pnlBackImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Canvas that holds the card's shapes. It loads and saves the layout as XML, and its
		/// SelectedShapes drive every toolbar handler.
		/// </summary>
		private NameCardEditor nameCardEditor;
		private System.Windows.Forms.Panel pnlBackImage;
		private DevExpress.XtraEditors.SimpleButton btnBackImgRemove;
		private DevExpress.XtraEditors.SimpleButton btnBackImgAdd;
		/// <summary>
		/// Thumbnail list bound to _dvBackImage. Its item index is used directly as a row index
		/// into _dtBackImage.
		/// </summary>
		private Gallatia.Windows.Forms.SmartListBox lstBackImage;
		private Dorverix.Windows.Forms.ColorPalette colorPalette;
		private System.Windows.Forms.Label lblLineTop;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.Bar barToolBar;
		private DevExpress.XtraBars.BarEditItem barFontName;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
		private DevExpress.XtraBars.BarEditItem barFontSize;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar barFont;
		private DevExpress.XtraBars.Bar barShape;
		#endregion
	}
}
