/*
 * Converts DrawItemDesign values to and from one labelled line of text and to an
 * InstanceDescriptor, and lets a property grid expand, order and rebuild them. ConvertTo writes
 * eight "Label:value" pieces joined by the culture's list separator plus a space. ConvertFrom
 * splits that text on ':' and uses ValuePart to strip the trailing separator and the next label
 * from each piece. Colours go through the ColorUtil hex helpers, while the flag, blend and font go
 * through their registered TypeConverters. CreateInstance and GetProperties rely on the same eight
 * property names.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

using Dorverix.Drawing;

namespace Dorverix.Windows.Forms.Skin
{
	/// <summary>
	/// DrawItemDesignConverter에 대한 요약 설명입니다.
	/// </summary>
	internal class DrawItemDesignConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Any string is accepted here. Whether its layout is valid is only found out when
		/// ConvertFrom parses it.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			if (sourceType == typeof(string)) 
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}
		
		/// <summary>
		/// Adds InstanceDescriptor so designer code serialization can emit a constructor call.
		/// Other targets are decided by the base converter.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(InstanceDescriptor)) 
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
				
				// Text that is blank or only whitespace yields null instead of a DrawItemDesign.
				if (stringValue.Length == 0) 
				{
					return null;
				}

				if (culture == null) 
				{
					culture = CultureInfo.CurrentCulture;
				}

				// Only the first character of the list separator is used. It must match the first
				// character of the separator that ConvertTo wrote under the same culture.
				char sep = culture.TextInfo.ListSeparator[0];
				
				// Values are read from the positions 1 … 8 of the ':'-split text, so the field
				// order here must match the order ConvertTo writes. Each piece but the last ends
				// with the list separator and the next label, which ValuePart cuts off. Fewer than
				// 9 pieces throws IndexOutOfRangeException.
				string[] items = stringValue.Split(':');
				Color foreColor = ColorUtil.ColorFromHexString(ValuePart(items[1], sep));
				Color backColor = ColorUtil.ColorFromHexString(ValuePart(items[2], sep));
				Color startColor = ColorUtil.ColorFromHexString(ValuePart(items[3], sep));
				Color endColor = ColorUtil.ColorFromHexString(ValuePart(items[4], sep));
				Color borderColor = ColorUtil.ColorFromHexString(ValuePart(items[5], sep));
				TypeConverter bc = TypeDescriptor.GetConverter(typeof(bool));
				// The flag piece goes through the bool TypeConverter, so it must hold text that
				// converter accepts, such as the output of bool.ToString.
				bool useGradient = (bool)bc.ConvertFromString(context, culture, ValuePart(items[6], sep));
                TypeConverter bcc = TypeDescriptor.GetConverter(typeof(SkinBlendCollection));
				SkinBlendCollection blend = ((SkinBlendCollection)bcc.ConvertFromString(context, culture, ValuePart(items[7], sep)));
				TypeConverter fontC = TypeDescriptor.GetConverter(typeof(Font));
				// The font piece is last, so no separator or label follows it and it is only
				// trimmed.
				Font font = (Font)fontC.ConvertFromString(context, culture, items[8].Trim());

				// The parsed collection is turned back into an array for the constructor.
				return new DrawItemDesign(foreColor, backColor, startColor, endColor, borderColor, useGradient, blend.GetValues(), font);
			}
			
			return base.ConvertFrom(context, culture, value);
		}
		
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			if (destinationType == null) 
			{
				throw new ArgumentNullException("destinationType");
			}
				
			if (value is DrawItemDesign) 
			{
				if (destinationType == typeof(string)) 
				{
					DrawItemDesign design = (DrawItemDesign)value;
					
					if (culture == null) 
					{
						culture = CultureInfo.CurrentCulture;
					}
					
					// For a culture whose list separator is ",", pieces are joined with ", ".
					string sep = culture.TextInfo.ListSeparator + " ";
					string[] st = new string[8];
					int tokenCount = 0;
					TypeConverter bcfc = TypeDescriptor.GetConverter(typeof(SkinBlendCollection));
					st[tokenCount++] = "ForeColor:" + ColorUtil.ColorToHexString(design.ForeColor);

					st[tokenCount++] = "BackColor:" + ColorUtil.ColorToHexString(design.BackColor);

					st[tokenCount++] = "StartColor:" + ColorUtil.ColorToHexString(design.StartColor);

					st[tokenCount++] = "EndColor:" + ColorUtil.ColorToHexString(design.EndColor);

					st[tokenCount++] = "BorderColor:" + ColorUtil.ColorToHexString(design.BorderColor);

					st[tokenCount++] = "UseGradient:" + design.UseGradient.ToString();
					st[tokenCount++] = "Blend:" + bcfc.ConvertToString(context, culture, design.Blend);
					TypeConverter fc = TypeDescriptor.GetConverter(typeof(Font));
					st[tokenCount++] = "Font:" + fc.ConvertToString(context, culture, design.Font);

					// Gives text of the form "ForeColor:a, BackColor:b, … Font:f", which
					// ConvertFrom splits back on ':'.
					return string.Join(sep, st);
				}
					
				if (destinationType == typeof(InstanceDescriptor)) 
				{
					DrawItemDesign design = (DrawItemDesign)value;
					// These types must match a public DrawItemDesign constructor exactly. If none
					// matches, GetConstructor returns null.
					Type[] argsTypes = new Type[] {typeof(Color), typeof(Color), typeof(Color), typeof(Color), typeof(Color), typeof(bool), typeof(SkinBlend[]), typeof(Font)};

					object[] args = new object[] {design.ForeColor, design.BackColor, design.StartColor,
													  design.EndColor, design.BorderColor, design.UseGradient, design.Blend.GetValues(), design.Font};

					ConstructorInfo ct = typeof(DrawItemDesign).GetConstructor(argsTypes);

					InstanceDescriptor id = new InstanceDescriptor(ct, args);
					return id;
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// The property grid calls this after a sub-property is edited, and it builds a new
		/// DrawItemDesign from the dictionary keyed by property name. A missing entry makes the
		/// unboxing cast to Color or bool throw.
		/// </summary>
		public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues) 
		{
			if (context == null) 
			{
				throw new ArgumentNullException("context");
			}

			if (propertyValues == null) 
			{
				throw new ArgumentNullException("propertyValues");
			}

			return new DrawItemDesign((Color)propertyValues["ForeColor"], 
				(Color)propertyValues["BackColor"], 
				(Color)propertyValues["StartColor"], 
				(Color)propertyValues["EndColor"], 
				(Color)propertyValues["BorderColor"], 
				(bool)propertyValues["UseGradient"], 
				((SkinBlendCollection)propertyValues["Blend"]).GetValues(),
				(Font)propertyValues["Font"]);
		}
		
		/// <summary>
		/// Returning true makes the property grid rebuild the whole value through CreateInstance
		/// instead of setting sub-properties on the existing object.
		/// </summary>
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) 
		{
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(DrawItemDesign), attributes);
			
			string[] sortString = new string[] {"ForeColor", "BackColor", "StartColor", "EndColor", 
												   "BorderColor", "UseGradient", "Blend", "Font"};

			// Named properties come first in the listed order, and any others follow by name.
			return props.Sort(sortString);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		/// <summary>
		/// Cuts a piece at the last occurrence of the separator. For example, " abc, BackColor"
		/// with ',' gives "abc". A separator inside the value itself survives, because only the
		/// last one is cut. A piece with no separator is just trimmed.
		/// </summary>
		private static string ValuePart(string piece, char sep)
		{
			int i = piece.LastIndexOf(sep);
			return (i < 0 ? piece : piece.Substring(0, i)).Trim();
		}
	}
}
