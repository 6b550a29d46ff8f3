/*
 * Lets InterLabel be edited as expandable text in a property grid and serialized by the designer.
 * ConvertTo writes the nine properties in a fixed order, joined by "| ", and formats each with its
 * own type's TypeConverter. ConvertFrom splits on '|', checks for nine pieces, and assigns them in
 * that same order through InterLabel's setters. ConvertTo can also produce an InstanceDescriptor
 * that points at InterLabel's nine-argument constructor. GetProperties shows the properties in the
 * same order the text uses.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms.Skin
{
	/// <summary>
	/// InterLabelConverter에 대한 요약 설명입니다.
	/// </summary>
	internal class InterLabelConverter : ExpandableObjectConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			if (sourceType == typeof(string)) 
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}
		
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			// Also claims string explicitly, which the ConvertTo branch below handles.
			if (destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string)) 
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
        
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{
			string stringValue = value as string;
			
			if (stringValue != null) 
			{
				stringValue = stringValue.Trim();
				
				if (stringValue.Length == 0) 
				{
					// Blank or whitespace-only text gives null instead of an InterLabel.
					return null;
				}
				
				if (culture == null) 
				{
					culture = CultureInfo.CurrentCulture;
				}
				
				// '|' acts as the separator, and the text must come apart into exactly
				// nine pieces. Spaces around each piece are trimmed.
				string[] items = stringValue.Split(new char[] { '|' });
				for (int i = 0; i < items.Length; i++)
				{
					items[i] = items[i].Trim();
				}
				int tokenCount = 0;

				// A Name or Text that itself contains '|' yields more than nine pieces and ends up
				// here. Spaces at the ends of Name and Text are also lost to the trim above.
				if (items.Length != 9) 
				{
					throw new ArgumentException("TextParseFailedFormat");
				}
				
				// Values go through the setters, so change events fire, but a new instance has no
				// handlers yet. The Name and Text pieces are used as they are, and the rest are
				// read by each type's converter.
				InterLabel interLabel = new InterLabel();
				
				// Convert the Value back to into its designtime components
				interLabel.Name = items[tokenCount++];
				
				interLabel.Text = items[tokenCount++];
			
				TypeConverter pc = TypeDescriptor.GetConverter(typeof(Point));
				interLabel.Location = (Point)pc.ConvertFromString(context, culture, items[tokenCount++]);

				TypeConverter sc = TypeDescriptor.GetConverter(typeof(Size));
				interLabel.Size = (Size)sc.ConvertFromString(context, culture, items[tokenCount++]);
				
				TypeConverter pdc = TypeDescriptor.GetConverter(typeof(Padding));
				interLabel.Padding = (Padding)pdc.ConvertFromString(context, culture, items[tokenCount++]);

				TypeConverter fc = TypeDescriptor.GetConverter(typeof(Font));
				// The font assigned here may later be read back with a substituted family, because
				// the Font getter can replace it.
				interLabel.Font = (Font)fc.ConvertFromString(context, culture, items[tokenCount++]);

				TypeConverter cc = TypeDescriptor.GetConverter(typeof(Color));
				interLabel.ForeColor = (Color)cc.ConvertFromString(context, culture, items[tokenCount++]);

				TypeConverter ac = TypeDescriptor.GetConverter(typeof(ContentAlignment));
				interLabel.Alignment = (ContentAlignment)ac.ConvertFromString(context, culture, items[tokenCount++]);

				TypeConverter mc = TypeDescriptor.GetConverter(typeof(bool));
				interLabel.MultiLines = (bool)mc.ConvertFromString(context, culture, items[tokenCount++]);

				return interLabel;
			}
			
			return base.ConvertFrom(context, culture, value);
		}
		
		
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			if (destinationType == null) 
			{
				throw new ArgumentNullException("destinationType");
			}
				
			if (value is InterLabel) 
			{
				if (destinationType == typeof(string)) 
				{
					InterLabel interLabel = (InterLabel)value;
					
					// The space after '|' is only for display, since ConvertFrom trims each piece.
					string sep = "| ";
					string[] st = new string[9];
					int tokenCount = 0;

					// For a default label this gives roughly "| | 0, 0| 100, 21| …", with empty
					// Name and Text. The exact text of each value depends on its converter and the
					// culture.
					st[tokenCount++] = interLabel.Name;
					st[tokenCount++] = interLabel.Text;
					// Values are written with each type's TypeConverter and the given culture,
					// so that ConvertFrom can read them back.
					st[tokenCount++] = TypeDescriptor.GetConverter(typeof(Point)).ConvertToString(context, culture, interLabel.Location);
					st[tokenCount++] = TypeDescriptor.GetConverter(typeof(Size)).ConvertToString(context, culture, interLabel.Size);
					st[tokenCount++] = TypeDescriptor.GetConverter(typeof(Padding)).ConvertToString(context, culture, interLabel.Padding);
					// Reads through the Font getter, so the substituted family is written when
					// SkinUtil.HasMalgunGothic is true.
					st[tokenCount++] = TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(context, culture, interLabel.Font);
					st[tokenCount++] = TypeDescriptor.GetConverter(typeof(Color)).ConvertToString(context, culture, interLabel.ForeColor);
					st[tokenCount++] = TypeDescriptor.GetConverter(typeof(ContentAlignment)).ConvertToString(context, culture, interLabel.Alignment);
					st[tokenCount++] = TypeDescriptor.GetConverter(typeof(bool)).ConvertToString(context, culture, interLabel.MultiLines);

					return string.Join(sep, st);
				}
					
				if (destinationType == typeof(InstanceDescriptor)) 
				{
					InterLabel interLabel = (InterLabel)value;
					// Must match InterLabel's public constructor parameter for parameter. If it
					// does not, GetConstructor returns null.
					Type[] argsTypes = new Type[] {
						typeof(string),
						typeof(string),
						typeof(Point), 
						typeof(Size), 
						typeof(Padding), 
						typeof(Font), 
						typeof(Color), 
						typeof(ContentAlignment), 
						typeof(bool)
					};

					// Values are read through the getters, so a null Name or Text is written as an
					// empty string.
					object[] args = new object[] {
						interLabel.Name,
						interLabel.Text,
						interLabel.Location, 
						interLabel.Size,
						interLabel.Padding,
						interLabel.Font,
						interLabel.ForeColor,
						interLabel.Alignment, 
						interLabel.MultiLines
					};

					ConstructorInfo ct = typeof(InterLabel).GetConstructor(argsTypes);
					InstanceDescriptor id = new InstanceDescriptor(ct, args);

					return id;
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) 
		{
			// Only properties that pass the attribute filter are returned.
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(InterLabel), attributes);
			
			string[] sortString = new string[] {
				"Name", 
				"Text", 
				"Location",
				"Size",
				"Padding",
				"Font",
				"ForeColor",
				"Alignment",
				"MultiLines"};

			// Sorting by this list makes the grid show the properties in the same order as the
			// text form, with any unlisted properties after them by name.
			return props.Sort(sortString);
		}

		/// <summary>
		/// Returning true lets the property grid expand an InterLabel into its sub-properties.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}
	}
}
