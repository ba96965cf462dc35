namespace Dranefen.ImageIO.Exif
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Text;
	using System.Drawing;
	using System.Reflection;
	using System.Drawing.Imaging;
	using System.Xml.Serialization;
	using System.Collections;
	using System.Collections.Generic;

	using Dranefen.General;

	/// <summary>
	/// EXIF data aware variant of <see cref="ImageEditor"/>.
	/// </summary>
	public sealed partial class ExifEditor : ImageEditor
	{

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ExifEditor"/> class.
		/// </summary>
		/// <param name="filename">The filename.</param>
		/// <param name="validateImageData">if set to <c>true</c> validate image data.</param>
		/// <param name="readOnly">
		/// if set to <c>true</c> the file will be opened without write permission.
		/// </param>
		public ExifEditor(string filename, bool validateImageData, bool readOnly)
			: base(filename, validateImageData, readOnly)
		{
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="ExifEditor"/> class.
		/// </summary>
		/// <param name="filename">The filename.</param>
		/// <param name="validateImageData">if set to <c>true</c> validate image data.</param>
		public ExifEditor(string filename, bool validateImageData)
			: base(filename, validateImageData) { }


		/// <summary>
		/// Initializes a new instance of the <see cref="ExifEditor"/> class.
		/// </summary>
		/// <param name="filename">The filename.</param>
		public ExifEditor(string filename)
			: base(filename) { }


		/// <summary>
		/// Initializes a new instance of the <see cref="ExifEditor"/> class.
		/// </summary>
		/// <param name="bitmap">The bitmap.</param>
		public ExifEditor(Bitmap bitmap) : base(bitmap) { }


		/// <summary>
		/// Initializes a new instance of the <see cref="ExifEditor"/> class.
		/// </summary>
		/// <param name="stream">The stream.</param>
		public ExifEditor(Stream stream): base(stream) {}


		#endregion

		#region Constants
		private static XmlDocument _ExifXML;
		#region Signed/Unsigned Integral Types

		// Encoding unsigned numbers
		private readonly System.Int32 SIGNED_INTEGER_MAX = Int32.MaxValue;
		private readonly System.Int64 UNSIGNED_INTEGER_RANGE = (long)UInt32.MaxValue + 1;

		// encoding signed numbers
		private readonly System.UInt16 UNSIGNED_SHORT_MAX = UInt16.MaxValue >> 1;
		private readonly System.Int32 UNSIGNED_SHORT_RANGE = UInt16.MaxValue + 1;

		// for converting signed chars to unsigned
		private readonly System.Int32 SIGNED_CHAR_RANGE = byte.MaxValue + 1;
		private readonly System.Byte SIGNED_CHAR_MAX = (byte)sbyte.MaxValue;

		#endregion

		#endregion

		#region Data

		private static List<ExifTag> m_AvailableTags;

		internal static string UnknownTAGDescription;

		#endregion

		#region Conversion Methods

		/// <summary>
		/// Convert to signed rational
		/// </summary>
		/// <param name="numerator"></param>
		/// <param name="denominator"></param>
		/// <param name="signed"></param>
		/// <returns></returns>
		private byte[] ConvertToRational(long numerator, long denominator, bool signed)
		{
			//****************************************
			//		MSB to LSB
			//		[3][2][1][0]
			//		[7][6][5][4]
			//****************************************

			byte[] values = new byte[8];

			long nerWrapped = 0;
			long denWrapped = 0;

			if (signed)
			{
				if (numerator < 0)
					nerWrapped = numerator + UNSIGNED_INTEGER_RANGE;
				else
					nerWrapped = numerator;
				if (denominator < 0)
					denWrapped = denominator + UNSIGNED_INTEGER_RANGE;
				else
					denWrapped = denominator;

			}
			else
			{
				nerWrapped = numerator;
				denWrapped = denominator;
			}

			//numerator
			values[0] = (byte)(nerWrapped & 0xff);
			values[1] = (byte)((nerWrapped >> 8) & 0xff);
			values[2] = (byte)((nerWrapped >> 16) & 0xff);
			values[3] = (byte)((nerWrapped >> 24) & 0xff);

			//denominator
			values[4] = (byte)(denWrapped & 0xff);
			values[5] = (byte)((denWrapped >> 8) & 0xff);
			values[6] = (byte)((denWrapped >> 16) & 0xff);
			values[7] = (byte)((denWrapped >> 24) & 0xff);

			return values;
		}


		/// <summary>
		/// Convert to unsigned byte
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private byte[] ConvertToUnsignedByte(byte value)
		{
			byte[] vBytes = new byte[1];

			vBytes[0] = value;
			return vBytes;
		}


		/// <summary>
		/// Convert to signed byte
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private byte[] ConvertToSignedByte(sbyte value)
		{
			byte[] vBytes = new byte[1];

			if (value < 0)
				vBytes[0] = (byte)(value + SIGNED_CHAR_RANGE);
			else
				vBytes[0] = (byte)value;
			return vBytes;
		}


		/// <summary>
		/// Convert to unsigned short
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private byte[] ConvertToUnsignedShort(short value)
		{
			//****************************************
			//		MSB to LSB
			//		[1][0]
			//****************************************

			byte[] sBytes = new byte[2];

			ushort wrapValue = 0;
			if (value < 0)
				wrapValue = (ushort)(value + UNSIGNED_SHORT_RANGE);
			else
				wrapValue = (ushort)value;

			sBytes[0] = (byte)(wrapValue & 0xff);
			sBytes[1] = (byte)((wrapValue >> 8) & 0xff);

			return sBytes;
		}


		/// <summary>
		/// Convert to unsigned short
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private byte[] ConvertToUnsignedShort(ushort value)
		{
			//****************************************
			//		MSB to LSB
			//		[1][0]
			//****************************************
			byte[] sBytes = new byte[2];

			sBytes[0] = (byte)(value & 0xff);
			sBytes[1] = (byte)((value >> 8) & 0xff);

			return sBytes;
		}


		/// <summary>
		/// Convert to unsigned integer
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private byte[] ConvertToUnsignedInt(int value)
		{
			//****************************************
			//		MSB to LSB
			//		[3][2][1][0]
			//****************************************

			byte[] iBytes = new byte[4];
			uint wrapValue = 0;
			if (value < 0)
				wrapValue = (uint)(value + UNSIGNED_INTEGER_RANGE);
			else
				wrapValue = (uint)value;

			iBytes[0] = (byte)(wrapValue & 0xff);
			iBytes[1] = (byte)((wrapValue >> 8) & 0xff);
			iBytes[2] = (byte)((wrapValue >> 16) & 0xff);
			iBytes[3] = (byte)((wrapValue >> 24) & 0xff);

			return iBytes;
		}


		/// <summary>
		/// Convert to unsigned integer
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private byte[] ConvertToUnsignedInt(uint value)
		{
			//****************************************
			//		MSB to LSB
			//		[3][2][1][0]
			//****************************************
			byte[] iBytes = new byte[4];

			iBytes[0] = (byte)(value & 0xff);
			iBytes[1] = (byte)((value >> 8) & 0xff);
			iBytes[2] = (byte)((value >> 16) & 0xff);
			iBytes[3] = (byte)((value >> 24) & 0xff);

			return iBytes;
		}


		/// <summary>
		/// Encode a series of bytes relevant to <b>EncodingType</b> (ASCII,Unicode,UTF8,ANSI[default])
		/// </summary>
		/// <param name="text"></param>
		/// <param name="encode"></param>
		/// <returns></returns>
		private byte[] ConvertToBytes(string text, EncodingType encode)
		{
			//****************************************
			//		MSB to LSB
			//		[n][.][.][0]
			//****************************************
			if (String.IsNullOrEmpty(text))
				return null;

			switch (encode)
			{
				case EncodingType.ASCII:
					return ASCIIEncoding.ASCII.GetBytes(text);

				case EncodingType.UTF8:
					return System.Text.Encoding.UTF8.GetBytes(text);

				case EncodingType.Unicode:
					return Encoding.Unicode.GetBytes(text);

				case EncodingType.Default:
					return Encoding.Default.GetBytes(text);

				default:
					return ASCIIEncoding.Default.GetBytes(text);
			}
		}

		#endregion

		#region Calculation Methods

		/// <summary>
		/// Calculates the 'true' value for a long which would normally be represented in twos-complemet
		/// format, and bound by an unsigned int.
		/// </summary>
		/// <param name="value">The unsigned int value representing twos-complement format</param>
		/// <returns></returns>
		private double DecodeTwosComplimentFormat(double value)
		{
			if (value > SIGNED_INTEGER_MAX)
				return (value - UNSIGNED_INTEGER_RANGE);
			else
				return value;
		}


		/// <summary>
		/// Classic two-complement decoder which shifts numbers outside of the
		/// rational range (int). Decoding unsigned into signed.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private int DecodeTwosComplimentFormat(uint value)
		{
			if (value > SIGNED_INTEGER_MAX)
				return (int)(value - UNSIGNED_INTEGER_RANGE);
			else
				return (int)value;
		}


		private short DecodeTwosComplimentFormat(ushort value)
		{
			if (value > UNSIGNED_SHORT_MAX)
				return (short)(value - UNSIGNED_SHORT_RANGE);
			else
				return (short)value;
		}


		private sbyte DecodeTwosComplimentFormat(byte value)
		{
			if (value > SIGNED_CHAR_MAX)
				return (sbyte)(value - SIGNED_CHAR_RANGE);
			else
				return (sbyte)value;
		}

		#endregion

		#region Helper Methods

		private int getIndex(EXIFIDCodes propertyID)
		{
			for (int i = 0; i < this.m_Bitmap.PropertyItems.Length; i++)
			{
				if (this.m_Bitmap.PropertyItems[i].Id == (int)propertyID)
					return i;
			}
			return -1;
		}

		private int getIndex(string propertyName)
		{
			for (int i = 0; i < this.m_Bitmap.PropertyItems.Length; i++)
			{
				if (((EXIFIDCodes)(this.m_Bitmap.PropertyItems[i].Id)).ToString() == propertyName)
					return this.m_Bitmap.PropertyItems[i].Id;
			}
			return -1;
		}

		#endregion

		/// <summary>
		/// Gets the property by ID.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns>PropertyItem.</returns>
		public PropertyItem GetPropertyByID(int id)
		{
			return GetPropertyByID(this.m_Bitmap, id);
		}


		/// <summary>
		/// Gets the property by ID.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns>PropertyItem.</returns>
		public PropertyItem GetPropertyByID(EXIFIDCodes id)
		{
			return GetPropertyByID(this.m_Bitmap, id);
		}


		public int GetProperyIDbyName(string propertyName)
		{
			if (this.m_Bitmap != null)
			{
				try
				{
					int index = getIndex(propertyName);

					if (index != -1)
						return index;
					else
						return -1;
				}
				catch //in the event that a user gives an invalid propertyName
				{
					return -1;
				}
			}
			else
				return -1;
		}


		/// <summary>
		/// Sets the properties based upon on a ExifTag item
		/// (assuming it is loaded, otherwise use SetProperty directly).	
		/// </summary>
		/// <param name="tagMeta">Tag meta data to use.</param>
		public void SetProperty(ExifTag tagMeta)
		{
			Byte[] buffer = new Byte[0];
			switch (tagMeta.Type)
			{
				case EXIFPropertyTypes.ExifTypeUnsignedByte:
					{
						byte value = Byte.Parse(tagMeta.Default);
						buffer = BitConverter.GetBytes((Int16)value);
						break;
					}
				case EXIFPropertyTypes.ExifTypeString:
					{
						string value = tagMeta.Default ?? String.Empty;
						if (IsDateTimeTag((EXIFIDCodes)tagMeta.ID))
						{
							value = ExifEditor.CreateDateTime(DateTime.Now);
						}
						switch (tagMeta.EncodeAs)
						{
							case EncodingType.Default:
								{
									buffer = Encoding.Default.GetBytes(value);
									break;
								}
							case EncodingType.ASCII:
								{
									buffer = ASCIIEncoding.ASCII.GetBytes(value);
									break;
								}
							case EncodingType.UTF8:
								{
									buffer = Encoding.UTF8.GetBytes(value);
									break;
								}
							case EncodingType.Unicode:
								{
									buffer = Encoding.Unicode.GetBytes(value);
									break;
								}
						}
						break;
					}
				case EXIFPropertyTypes.ExifTypeUnsignedChar:
					{
						ushort value = UInt16.Parse(tagMeta.Default);
						buffer = BitConverter.GetBytes(value);
						break;
					}
				case EXIFPropertyTypes.ExifTypeUnsignedInt:
					{
						uint value = UInt32.Parse(tagMeta.Default);
						buffer = BitConverter.GetBytes(value);
						break;
					}
				case EXIFPropertyTypes.ExifTypeUnsignedRational:
					{
						int num, den;
						GetRationalValues(tagMeta, out num, out den);
						buffer = ConvertToRational(num, den, false);
						break;
					}
				case EXIFPropertyTypes.ExifTypeSignedByte:
					{
						sbyte value = sbyte.Parse(tagMeta.Default);
						buffer = BitConverter.GetBytes((Int16)value);
						break;
					}
				case EXIFPropertyTypes.ExifTypeSignedChar:
					{
						short value = short.Parse(tagMeta.Default);
						buffer = BitConverter.GetBytes(value);
						break;
					}
				case EXIFPropertyTypes.ExifTypeSignedInt:
					{
						int value = int.Parse(tagMeta.Default);
						buffer = BitConverter.GetBytes(value);
						break;
					}
				case EXIFPropertyTypes.ExifTypeSignedRational:
					{
						int num, den;
						GetRationalValues(tagMeta, out num, out den);
						buffer = ConvertToRational(num, den, true);
						break;
					}
				case EXIFPropertyTypes.ExifTypeFloat:
					{
						buffer = BitConverter.GetBytes(Single.Parse(tagMeta.Default));
						break;
					}
				case EXIFPropertyTypes.ExifTypeDouble:
					{
						buffer = BitConverter.GetBytes(Double.Parse(tagMeta.Default));
						break;
					}
			}
			SetProperty((Int16)(tagMeta.Type), tagMeta.ID, buffer);
		}

		private static void GetRationalValues(ExifTag tagMeta, out int num, out int den)
		{
			num = 0;
			den = 1;
			if (!string.IsNullOrEmpty(tagMeta.Default))
			{
				string[] values = tagMeta.Default.Split('/');
				if (values != null && values.Length == 2)
				{
					int.TryParse(values[0], out num);
					int.TryParse(values[1], out den);
				}
			}
		}

		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="time">The time.</param>
		/// <param name="encodeAs">The encode as.</param>
		public void SetProperty(int id, DateTime time, EncodingType encodeAs)
		{
			string strTime = ExifEditor.CreateDateTime(time);
			this.SetProperty(id, strTime, encodeAs);
		}

		/// <summary>
		/// Creates the date time.
		/// </summary>
		/// <param name="time">The time.</param>
		/// <returns>System.String.</returns>
		private static string CreateDateTime(DateTime time)
		{
			string strTime = time.ToString(ExifEditor.DecodeBase64("eQB5AHkAeQA6AE0ATQA6AGQAZAA="));
			strTime = String.Format(ExifEditor.DecodeBase64("ewAwAH0AIAB7ADEAfQA="), strTime, time.ToString(ExifEditor.DecodeBase64("aABoADoAbQBtADoAcwBzAA==")));

			return strTime;
		}

		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="property">The property.</param>
		public void SetProperty(PropertyItem property)
		{
			if (this.m_Bitmap == null)
				throw new FileLoadException(ExifEditor.DecodeBase64(""));
			this.m_Bitmap.SetPropertyItem(property);
		}


		/// <summary>
		/// Sets the properties which you could do yourself via the members, but through this method
		/// the PropertyItem length is calculated for you.
		/// </summary>
		/// <param name="type">PropertyItem Type</param>
		/// <param name="id">PropertyItem ID</param>
		/// <param name="value">PropertyItem Value</param>
		public void SetProperty(short type, int id, byte[] value)
		{
			if (this.m_Bitmap == null)
				throw new FileLoadException(ExifEditor.DecodeBase64(""));

			int index = this.getIndex((EXIFIDCodes)id);
			PropertyItem item = null;

			if (index != -1)
			{
				item = GetPropertyByID((EXIFIDCodes)id);
				item.Type = type;
				item.Id = id;
				item.Len = (value == null ? 0 : value.Length);
				item.Value = value;
			}
			else
			{
				int len = (value != null ? value.Length : 0);
				item = CreatePropertyItem(type, id, len, value);
			}

			this.m_Bitmap.SetPropertyItem(item);
		}


		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(int id, byte value)
		{
			SetProperty((short)EXIFPropertyTypes.ExifTypeUnsignedByte, id, BitConverter.GetBytes((short)value));
		}


		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(int id, sbyte value)
		{
			SetProperty((short)EXIFPropertyTypes.ExifTypeSignedByte, id, BitConverter.GetBytes((short)value));
		}


		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(int id, short value)
		{
			SetProperty((short)EXIFPropertyTypes.ExifTypeSignedChar, id, BitConverter.GetBytes(value));
		}


		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(int id, ushort value)
		{
			SetProperty((short)EXIFPropertyTypes.ExifTypeUnsignedChar, id, BitConverter.GetBytes(value));
		}


		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(int id, int value)
		{
			SetProperty((short)EXIFPropertyTypes.ExifTypeSignedInt, id, BitConverter.GetBytes(value));
		}


		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(int id, uint value)
		{
			SetProperty((short)EXIFPropertyTypes.ExifTypeUnsignedInt, id, BitConverter.GetBytes(value));
		}


		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(int id, double value)
		{
			try
			{
				SetProperty((short)EXIFPropertyTypes.ExifTypeDouble, id, BitConverter.GetBytes(value));
			}
			catch
			{
				throw;
			}
		}


		public void SetProperty(int id, float value)
		{
			SetProperty((short)EXIFPropertyTypes.ExifTypeFloat, id, BitConverter.GetBytes(value));
		}


		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="value">The value.</param>
		/// <param name="encodeUsing">The encode using.</param>
		public void SetProperty(int id, string value, EncodingType encodeUsing)
		{
			byte[] bytes = ConvertToBytes(value, encodeUsing);
			SetProperty((short)EXIFPropertyTypes.ExifTypeString, id, bytes);
		}


		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="numerator">The numerator.</param>
		/// <param name="denominator">The denominator.</param>
		/// <param name="signed">if set to <c>true</c> [signed].</param>
		public void SetProperty(int id, long numerator, long denominator, bool signed)
		{
			if (signed == true) //type is EXIFPropertyType.ExifTypeSignedRational
			{
				SetProperty((short)EXIFPropertyTypes.ExifTypeSignedRational, id, ConvertToRational(numerator, denominator, signed));
			}
			else //if ( signed == false ) type is EXIFPropertyType.ExifTypeUnsignedRational
			{
				SetProperty((short)EXIFPropertyTypes.ExifTypeUnsignedRational, id, ConvertToRational(numerator, denominator, signed));
			}
		}

		/// <summary>
		/// Gets all of the properties in the image.
		/// </summary>
		/// <value>The properties.</value>
		public PropertyItem[] GetAllProperties()
		{
			if (this.m_Bitmap == null)
				throw new FileLoadException(ExifEditor.DecodeBase64(""));

			return m_Bitmap.PropertyItems;
		}


		public string GetPropertyString(EXIFIDCodes id)
		{
			return GetPropertyString(id, null, ExifEditor.DecodeBase64("MAAuACMAIwAjAA=="));
		}


		public string GetPropertyString(EXIFIDCodes id, String section)
		{
			return GetPropertyString(id, section, ExifEditor.DecodeBase64("MAAuACMAIwAjAA=="));
		}


		public string GetPropertyString(EXIFIDCodes id, String section, string format)
		{
			return GetPropertyString(id, section, format, true);
		}


		public string GetPropertyString(EXIFIDCodes id, String section, bool calculateFractions)
		{
			return GetPropertyString(id, section, ExifEditor.DecodeBase64("MAAuACMAIwAjAA=="), calculateFractions);
		}


		public string GetPropertyString(EXIFIDCodes id, bool calculateFractions)
		{
			return GetPropertyString(id, null, ExifEditor.DecodeBase64("MAAuACMAIwAjAA=="), calculateFractions);
		}


		public string GetPropertyString(EXIFIDCodes id, String section, String format, bool calculateFractions)
		{
			return GetPropertyString(this.GetPropertyByID(id), section, format, calculateFractions);
		}


		public String GetPropertyString(PropertyItem property, string section, string format, bool calculateFractions)
		{
			if (property == null)
				return null;
			string retValue;
			try
			{
				ExifTag exiftag = GetTagDetailsByID((EXIFIDCodes)property.Id);

				uint rawNumerator = 0x0;
				ulong rawDenominator = 0x0;
				switch ( (EXIFPropertyTypes)(property.Type) )
				{
					case EXIFPropertyTypes.ExifTypeSignedByte:
						{
							retValue = DecodeTwosComplimentFormat(property.Value[0]).ToString(format);
							break;
						}
					case EXIFPropertyTypes.ExifTypeUnsignedByte:
						{
							retValue = property.Value[0].ToString(format);
							break;
						}
					case EXIFPropertyTypes.ExifTypeString:
						{
							if (property.Value == null)
								return String.Empty;
							if (property.Value.Length == 0)
								return String.Empty;
							if (IsDateTimeTag((EXIFIDCodes)(property.Id)))
							{
								try
								{
									string dt = Encoding.ASCII.GetString(property.Value);
									retValue = ExifEditor.ConvertToDateTime(dt).ToString();
								}
								catch
								{
									retValue = ExifEditor.DecodeBase64("SQBuAGMAbwByAHIAZQBjAHQAIABEAGEAdABlACAARgBvAHIAbQBhAHQA");
								}
								break;
							}
							switch (exiftag.EncodeAs)
							{
								case EncodingType.ASCII:
									{
										retValue = ASCIIEncoding.ASCII.GetString(property.Value).Trim(new char[] { '\0', ' ' });
										break;
									}
								case EncodingType.Default:
									{
										retValue = Encoding.Default.GetString(property.Value).Trim(new char[] { '\0', ' ' });
										break;
									}
								case EncodingType.Unicode:
									{
										retValue =  Encoding.Unicode.GetString(property.Value).Trim(new char[] { '\0', ' ' });
										break;
									}
								case EncodingType.UTF8:
									{
										retValue = Encoding.UTF8.GetString(property.Value).Trim(new char[] { '\0', ' ' });
										break;
									}
								default:
									{
										retValue = Encoding.Default.GetString(property.Value).Trim(new char[] { '\0', ' ' });
										break;
									}
							}
							break;
						}
					case EXIFPropertyTypes.ExifTypeUnsignedChar:
					case EXIFPropertyTypes.ExifTypeSignedChar:
						{
							rawNumerator |= property.Value[0];
							rawNumerator |= ((uint)(property.Value[1]) << 8);
							if (property.Type == (short)EXIFPropertyTypes.ExifTypeSignedChar)
							{
								short value = DecodeTwosComplimentFormat((ushort)rawNumerator);
								retValue = value.ToString(format);
								break;
							}
							string tagValue = GetSingleTagValue((EXIFIDCodes)property.Id, section, rawNumerator.ToString());
							if (tagValue != null)
							{
								retValue = tagValue;
								break;
							}
							retValue = rawNumerator.ToString();
							break;
						}
					case EXIFPropertyTypes.ExifTypeUnsignedInt:
					case EXIFPropertyTypes.ExifTypeSignedInt:
						{
							rawNumerator |= property.Value[0];
							rawNumerator |= ((uint)(property.Value[1]) << 8);
							rawNumerator |= ((uint)(property.Value[2]) << 16);
							rawNumerator |= ((uint)(property.Value[3]) << 24);
							if (property.Type == (short)EXIFPropertyTypes.ExifTypeSignedInt)
							{
								int value = DecodeTwosComplimentFormat(rawNumerator);
								retValue = value.ToString(format);
								break;
							}
							retValue = rawNumerator.ToString(format);
							break;
						}
					case EXIFPropertyTypes.ExifTypeUnsignedRational:
					case EXIFPropertyTypes.ExifTypeSignedRational:
						{
							long numerator = 0;
							long denominator = 0;
							numerator |= property.Value[0];
							numerator |= ((uint)(property.Value[1]) << 8);
							numerator |= ((uint)(property.Value[2]) << 16);
							numerator |= ((uint)(property.Value[3]) << 24);

							denominator |= property.Value[4];
							denominator |= ((uint)(property.Value[5]) << 8);
							denominator |= ((uint)(property.Value[6]) << 16);
							denominator |= ((uint)(property.Value[7]) << 24);
							if (property.Type == (short)EXIFPropertyTypes.ExifTypeSignedRational)
							{
								numerator = (long)DecodeTwosComplimentFormat(numerator);
								denominator = DecodeTwosComplimentFormat((uint)denominator);
							}
							if (calculateFractions)
							{
								float f = (float)numerator / (float)denominator;
								retValue = f.ToString(format);
							}
							else
							{
								switch (denominator)
								{
									case 0:
										{
											retValue = ExifEditor.DecodeBase64("TgAvAEEA");
											break;
										}
									case 1:
										{
											retValue = numerator.ToString();
											break;
										}
									default:
										{
											retValue = String.Format(ExifEditor.DecodeBase64("ewAwAH0ALwB7ADEAfQA="), numerator.ToString(), denominator.ToString());
											break;
										}
								}
							}
							break;
						}

					case EXIFPropertyTypes.ExifTypeUndefined:
						{
							#region ExifIFD

							switch ((EXIFIDCodes)(property.Id))
							{
								case EXIFIDCodes.ComponentsConfiguration:
									{
										String components = null;
										for (int k = 0; k < 4; k++)
										{
											switch (property.Value[k])
											{
												case 0x1:
													{
														components += ExifEditor.DecodeBase64("WQA=");
														break;
													}
												case 0x2:
													{
														components += ExifEditor.DecodeBase64("QwBiAA==");
														break;
													}
												case 0x3:
													{
														components += ExifEditor.DecodeBase64("QwByAA==");
														break;
													}
												case 0x4:
													{
														components += ExifEditor.DecodeBase64("UgA=");
														break;
													}
												case 0x5:
													{
														components += ExifEditor.DecodeBase64("RwA=");
														break;
													}
												case 0x6:
													{
														components += ExifEditor.DecodeBase64("QgA=");
														break;
													}
											}
										}
										retValue = components;
										break;
									}
								default:
									{
										retValue = System.Text.Encoding.ASCII.GetString(property.Value, 0, property.Len);
										break;
									}
							}

							#endregion

							break;
						}
					case EXIFPropertyTypes.ExifTypeFloat:
						{
							uint value32 = rawNumerator;
							value32 |= property.Value[0];
							value32 |= ((uint)(property.Value[1]) << 8);
							value32 |= ((uint)(property.Value[2]) << 16);
							value32 |= ((uint)(property.Value[3]) << 24);
							double value = BitConverter.ToSingle(BitConverter.GetBytes(value32), 0);

							retValue = value.ToString(format);
							break;
						}
					case EXIFPropertyTypes.ExifTypeDouble:
						{
							ulong value64 = rawDenominator;
							value64 |= property.Value[0];
							value64 |= ((ulong)(property.Value[1]) << 8);
							value64 |= ((ulong)(property.Value[2]) << 16);
							value64 |= ((ulong)(property.Value[3]) << 24);
							value64 |= ((ulong)(property.Value[4]) << 32);
							value64 |= ((ulong)(property.Value[5]) << 40);
							value64 |= ((ulong)(property.Value[6]) << 48);
							value64 |= ((ulong)(property.Value[7]) << 56);
							double value = BitConverter.Int64BitsToDouble((long)value64);

							retValue = value.ToString(format);
							break;
						}
						default:
							retValue = null;
							break;
				}
			}
			catch
			{
				retValue = null;
			}
			return retValue;
		}


		/// <summary>
		/// Get the value of the requested EXIF ID, unlike GetPropertyString the value
		/// is always the true value contained in the image and does not represent
		/// a number after interpretation. That is, it's not contextual.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string GetRawPropertyString(EXIFIDCodes id)
		{
			return GetRawPropertyString(this.GetPropertyByID(id), null, false);
		}


		/// <summary>
		/// Get the value of the requested EXIF ID and format
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string GetRawPropertyString(EXIFIDCodes id, String format, bool calculateFractions)
		{
			return GetRawPropertyString(this.GetPropertyByID(id), format, calculateFractions);
		}


		/// <summary>
		/// Get the value of the specified PropertyItem after being formatted according to
		/// it's PropertyItem type.
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		public string GetRawPropertyString(PropertyItem property, bool calculateFractions)
		{
			return GetRawPropertyString(property, null, calculateFractions);
		}


		/// <summary>
		/// Get a specified property's value and format it into the Type of
		/// which it belongs to (see also: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdicpp/GDIPlus/GDIPlusreference/Classes/propertyitem.asp)
		/// </summary>
		/// <param name="property"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		public string GetRawPropertyString(PropertyItem property, String format, bool calculateFractions)
		{
			if (property == null) return null;

			// ID the tag to determine the expected value of the tag.
			ExifTag eTag = GetTagDetailsByID((EXIFIDCodes)property.Id);

			// ID the property type to order to interperet it's value.
			switch ( (EXIFPropertyTypes)(property.Type) )
			{
				case EXIFPropertyTypes.ExifTypeSignedByte:
				{
					return DecodeTwosComplimentFormat(property.Value[0]).ToString(format);
				}
				case EXIFPropertyTypes.ExifTypeUnsignedByte:
				{
					return property.Value[0].ToString(format);
				}
				case EXIFPropertyTypes.ExifTypeString:
				{
					if (IsDateTimeTag((EXIFIDCodes)property.Id))
						return ASCIIEncoding.ASCII.GetString(property.Value);

					if (property.Value == null) return "";
					if (property.Value.Length == 0) return "";
					
					switch (eTag.EncodeAs)
					{
						case EncodingType.ASCII:
							return ASCIIEncoding.ASCII.GetString(property.Value).Trim('\0', ' ');

						case EncodingType.Default:
							return Encoding.Default.GetString(property.Value).Trim('\0', ' ');

						case EncodingType.Unicode:
							return Encoding.Unicode.GetString(property.Value).Trim('\0', ' ');

						case EncodingType.UTF8:
							return Encoding.UTF8.GetString(property.Value).Trim('\0', ' ');
					}

					return Encoding.Default.GetString(property.Value).Trim('\0', ' ');
				}
				case EXIFPropertyTypes.ExifTypeUnsignedChar:
				case EXIFPropertyTypes.ExifTypeSignedChar:
				{
					uint dec = 0;

					dec |= property.Value[0];
					dec |= ((uint)(property.Value[1]) << 8);

					if (property.Type == (short)EXIFPropertyTypes.ExifTypeSignedChar)
					{
						short value = DecodeTwosComplimentFormat((ushort)dec);
						return value.ToString(format);
					}
					else
						return dec.ToString(format);
				}
				case EXIFPropertyTypes.ExifTypeUnsignedInt:
				case EXIFPropertyTypes.ExifTypeSignedInt:
				{
					uint dec = 0;

					dec |= property.Value[0];
					dec |= ((uint)(property.Value[1]) << 8);
					dec |= ((uint)(property.Value[2]) << 16);
					dec |= ((uint)(property.Value[3]) << 24);

					if (property.Type == (short)EXIFPropertyTypes.ExifTypeSignedInt)
					{
						int value = DecodeTwosComplimentFormat(dec);
						return value.ToString(format);
					}
					else
						return dec.ToString(format);
				}
				case EXIFPropertyTypes.ExifTypeUnsignedRational:
				case EXIFPropertyTypes.ExifTypeSignedRational:
				{
					long num = 0;
					long den = 0;

					num |= property.Value[0];
					num |= ((uint)(property.Value[1]) << 8);
					num |= ((uint)(property.Value[2]) << 16);
					num |= ((uint)(property.Value[3]) << 24);

					den |= property.Value[4];
					den |= ((uint)(property.Value[5]) << 8);
					den |= ((uint)(property.Value[6]) << 16);
					den |= ((uint)(property.Value[7]) << 24);

					if (property.Type == (short)EXIFPropertyTypes.ExifTypeSignedRational) // signed
					{
						num = (long)DecodeTwosComplimentFormat(num);
						den = (long)DecodeTwosComplimentFormat(den);
					}

					if (calculateFractions)
					{
						float v = (float)num / (float)den;

						return v.ToString(format);
					}
					else
					{
						switch (den)
						{
							case 0:
								return ExifEditor.DecodeBase64("TgAvAEEA");
							case 1:
								return num.ToString();
							default:
								return String.Format(ExifEditor.DecodeBase64("ewAwAH0ALwB7ADEAfQA="), num.ToString(), den.ToString());
						}
					}
				}
				case EXIFPropertyTypes.ExifTypeFloat:
				{
					uint dec = 0;

					dec |= property.Value[0];
					dec |= ((uint)(property.Value[1]) << 8);
					dec |= ((uint)(property.Value[2]) << 16);
					dec |= ((uint)(property.Value[3]) << 24);

					double dbl = BitConverter.ToSingle(BitConverter.GetBytes(dec), 0);

					return dbl.ToString(format);
				}
				case EXIFPropertyTypes.ExifTypeDouble:
				{
					ulong dec = 0;

					dec |= property.Value[0];
					dec |= ((ulong)(property.Value[1]) << 8);
					dec |= ((ulong)(property.Value[2]) << 16);
					dec |= ((ulong)(property.Value[3]) << 24);
					dec |= ((ulong)(property.Value[4]) << 32);
					dec |= ((ulong)(property.Value[5]) << 40);
					dec |= ((ulong)(property.Value[6]) << 48);
					dec |= ((ulong)(property.Value[7]) << 56);

					double dbl = BitConverter.Int64BitsToDouble((long)dec);

					return dbl.ToString(format);
				}
				default:
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Get a rational value for a specified PropertyItem.
		/// </summary>
		/// <param name="exifProperty"></param>
		/// <returns></returns>
		public RationalNumber GetRationalValue(PropertyItem exifProperty)
		{
			switch ( (EXIFPropertyTypes)(exifProperty.Type) )
			{
				case EXIFPropertyTypes.ExifTypeUnsignedRational:
				case EXIFPropertyTypes.ExifTypeSignedRational:
					break;
				default:
					throw new ArgumentException(ExifEditor.DecodeBase64("RQB4AGkAZgAgAHAAcgBvAHAAZQByAHQAeQAgAHMAaABvAHUAbABkACAAYgBlACAAcgBhAHQAaQBvAG4AYQBsAA=="), ExifEditor.DecodeBase64(""));
			}
			
			long numerator = 0;
			long denominator = 0;

			numerator |= exifProperty.Value[0];
			numerator |= ((uint)(exifProperty.Value[1]) << 8);
			numerator |= ((uint)(exifProperty.Value[2]) << 16);
			numerator |= ((uint)(exifProperty.Value[3]) << 24);

			denominator |= exifProperty.Value[4];
			denominator |= ((uint)(exifProperty.Value[5]) << 8);
			denominator |= ((uint)(exifProperty.Value[6]) << 16);
			denominator |= ((uint)(exifProperty.Value[7]) << 24);

			if (exifProperty.Type == (Int16)(EXIFPropertyTypes.ExifTypeSignedRational)) //is signed rational
			{
				numerator = (long)DecodeTwosComplimentFormat(numerator);
				denominator = DecodeTwosComplimentFormat((uint)denominator);
			}

			return RationalNumber.CreateValues(numerator, denominator);
		}

		/// <summary>
		/// Obtain the details of the exif tag for the provided ExifTag from the
		/// tag catalogue.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public ExifTag GetTagDetailsByID(int id)
		{
			return GetTagDetails((EXIFIDCodes)id); 
		}


		/// <summary>
		/// Obtain the details of the exif tag for the provided ExifTag, completed from the
		/// bitmap's Exif data where needed.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public ExifTag GetTagDetailsByID(EXIFIDCodes id)
		{
			ExifTag exifTag = GetTagDetails(id);
			if (exifTag == null || object.ReferenceEquals(exifTag, ExifTag.Empty))
			{
				PropertyItem exifProperty = this.GetPropertyByID(id);
				if (exifProperty == null)
				{
					return exifTag;
				}
				exifTag = ExifTag.CreateTagFromProperty(exifProperty);
				return exifTag;
			}
			if (exifTag.Type == 0)
			{
				PropertyItem exifProperty = this.GetPropertyByID(id);
				if (exifProperty != null)
				{
					ExifTag.CompleteTagFromProperty(ref exifTag, exifProperty);
				}
				else
				{
					return null;
				}
			}
			return exifTag;
		}

		/// <summary>
		/// Removes the property with the specified IDCode from the bitmap.
		/// </summary>
		/// <param name="id"></param>
		public void RemoveProperty(int id)
		{
			m_Bitmap.RemovePropertyItem(id);
		}


		/// <summary>
		/// Removes the property with the specified IDCode from the bitmap.
		/// </summary>
		/// <param name="id"></param>
		public void RemoveProperty(EXIFIDCodes id)
		{
			RemoveProperty((int)id);
		}

		/// <summary>
		/// Obtains a property item based on the PropertyID provided from the supplied bitmap.
		/// </summary>
		/// <param name="bitmap">The bitmap.</param>
		/// <param name="id">The id.</param>
		/// <returns>PropertyItem.</returns>
		public static PropertyItem GetPropertyByID(Bitmap bitmap, EXIFIDCodes id)
		{
			return ExifEditor.GetPropertyByID(bitmap, (int)id);
		}


		/// <summary>
		/// Obtains a property item based on the PropertyID provided from the supplied bitmap.
		/// </summary>
		/// <param name="bitmap">The bitmap.</param>
		/// <param name="id">The id.</param>
		/// <returns>PropertyItem.</returns>
		public static PropertyItem GetPropertyByID(Bitmap bitmap, int id)
		{
			PropertyItem item;
			if (bitmap != null)
			{
				try
				{
					item = bitmap.GetPropertyItem(id);
				}
				catch
				{
					item = null;
				}
			}
			else
				return null;

			return item;
		}

		/// <summary>
		/// Called to determine if a PropertyItem should or should not be represented
		/// as a DateTime string
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool IsDateTimeTag(EXIFIDCodes id)
		{
			XmlNode node = _ExifXML.SelectSingleNode(string.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQA="), ((int)id).ToString()));
			if (node == null)
				return false;

			XmlAttribute attr = node.Attributes[string.Empty];
			if (attr == null)
				return false;

			if (attr.Value != ExifEditor.DecodeBase64("NAA="))
				return false;

			return true;

		}


		/// <summary>
		/// Returns the title (or simple description) of the specified PropertyItem ID.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static string GetTagTitle(EXIFIDCodes id)
		{
			XmlNode node = _ExifXML.SelectSingleNode(string.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQA="), ((int)id).ToString()));
			if (node != null)
			{
				XmlAttribute attr = node.Attributes[ExifEditor.DecodeBase64("AABDAGEAYwBoAGUAZABBAHQAdAByAGkAYgB1AHQAZQBzAA==")];
				if (attr != null)
					return attr.Value;
			}

			return String.Format(UnknownTAGDescription, ((int)id).ToString(ExifEditor.DecodeBase64("eAA=")));
		}


		public static Hashtable GetTagValues(EXIFIDCodes id)
		{
			return GetTagValues(id, null);
		}


		public static Hashtable GetTagValues(EXIFIDCodes id, string section)
		{
			try
			{
				Hashtable hash;
				XmlNodeList list;
				if ((section != null) && (section != string.Empty))
					list = _ExifXML.SelectNodes(String.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQAvAHMAZQBjAHQAaQBvAG4A"), ((int)id).ToString(), section));
				else
					list = _ExifXML.SelectNodes(String.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQAvAHMAZQBjAHQAaQBvAG4A"), ((int)id).ToString()));

				if ((list != null) && (list.Count > 0))
				{
					hash = new Hashtable();
					foreach (XmlNode node in list)
					{
						hash.Add(node.Attributes[string.Empty].Value, node.InnerText);
					}
				}
				else
					hash = null;

				return hash;
			}
			catch
			{
				return null;
			}
		}


		public static String GetSingleTagValue(EXIFIDCodes id, string raw)
		{
			return GetSingleTagValue(id, null, raw);
		}


		/// <summary>
		/// If you know the tag and the desired section, you can get the value
		/// of the tag.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="section"></param>
		/// <param name="raw"></param>
		/// <returns></returns>
		public static String GetSingleTagValue(EXIFIDCodes id, string section, string raw)
		{
			XmlNode sectionNode;
			if (section != null && section != string.Empty)
				sectionNode = _ExifXML.SelectSingleNode(String.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQAvAHMAZQBjAHQAaQBvAG4AWwBAAGkAZAA9ACcAewAxAH0AJwBdAA=="), ((int)id).ToString(), section));
			else
				sectionNode = _ExifXML.SelectSingleNode(String.Format(ExifEditor.DecodeBase64(""), ((int)id).ToString()));

			if (sectionNode == null)
				return null;

			XmlAttributeCollection attributes = sectionNode.Attributes;
			XmlAttribute shift = attributes[ExifEditor.DecodeBase64("cwB0AGEAcgB0AEIAaQB0AA==")];
			XmlAttribute mask = attributes[ExifEditor.DecodeBase64("bQBhAHMAawA=")];
			if (shift != null && mask != null)
			{
				int @start = int.Parse(shift.Value);
				int flen = int.Parse(mask.Value);
				int fieldMask = ((1 << flen) - 1) << @start;
				int newValue = (fieldMask & int.Parse(raw)) >> @start;
				raw = newValue.ToString();
			}

			if (section != null && section != string.Empty)
			{
				XmlNode node = _ExifXML.SelectSingleNode(String.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQAvAHMAZQBjAHQAaQBvAG4AWwBAAGkAZAA9ACcAewAxAH0AJwBdAC8AdgBhAGwAdQBlAFsAQAB2AGEAbAB1AGUAPQAnAHsAMgB9ACcAXQA="), ((int)id).ToString(), section, raw));
				if (node != null)
					return node.InnerText;
				return null;
			}
			XmlNode xnode = _ExifXML.SelectSingleNode(String.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQAvAHYAYQBsAHUAZQBbAEAAdgBhAGwAdQBlAD0AJwB7ADEAfQAnAF0A"), ((int)id).ToString(), raw));
			if (xnode != null)
				return xnode.InnerText;


			return null;
		}


		/// <summary>
		/// Obtain the description of the specific exif tag. This should
		/// be more of an in-depth look at the tag/id.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static string GetTagDescription(EXIFIDCodes id)
		{
			XmlNode node = _ExifXML.SelectSingleNode(String.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQAvAGQAZQBzAGMAcgBpAHAAdABpAG8AbgA="), ((int)id).ToString()));
			if (node != null)
				return node.InnerText;
			return null;
		}


		public string GetTagUnits(EXIFIDCodes id)
		{
			XmlNode node = _ExifXML.SelectSingleNode(String.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQA="), ((int)id).ToString()));
			if (node != null)
			{
				XmlAttribute attr = node.Attributes[ExifEditor.DecodeBase64("AABVAG4AaQB0AHMA")];
				if (attr != null)
					return attr.Value;
			}
			return null;
		}


		#region Resources

		private static void InitResources()
		{
			if (_ExifXML != null) return;
			Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();

			Stream datafile = thisAssembly.GetManifestResourceStream(ExifEditor.DecodeBase64("RAByAGEAbgBlAGYAZQBuAC4ASQBtAGEAZwBlAEkATwAuAEUAeABpAGYALgBFAHgAaQBmAFQAYQBnAHMALgB4AG0AbAA="));
			using (StreamReader sr = new StreamReader(datafile))
			{
				string data = sr.ReadToEnd();
				_ExifXML = new XmlDocument();
				_ExifXML.XmlResolver = null;
				_ExifXML.LoadXml(data);
				sr.Close();
				datafile.Close();
			}
		}

		public static ExifTag GetTagDetails(EXIFIDCodes id)
		{
			try
			{
				XmlNode node = _ExifXML.SelectSingleNode(String.Format(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAFsAQABpAGQAPQAnAHsAMAB9ACcAXQA="), ((int)id).ToString()));
				XmlSerializer xmls = new XmlSerializer(typeof(ExifTag));
				StringReader sr = new StringReader(node.OuterXml);
				ExifTag tag = (ExifTag)xmls.Deserialize(sr);
				sr.Close();
				return tag;
			}
			catch
			{
				return null;
			}
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Determines whether properties in the specified images are equal.
		/// </summary>
		/// <param name="image1">The image1.</param>
		/// <param name="image2">The image2.</param>
		/// <param name="id">The id.</param>
		/// <returns><c>true</c> if the specified image1 is properties equal; otherwise, <c>false</c>.</returns>
		public static bool IsPropertiesEqual(Bitmap image1, Bitmap image2, EXIFIDCodes id)
		{
			return ExifEditor.IsPropertiesEqual(image1, image2, (int)id);
		}


		/// <summary>
		/// Determines whether properties in the specified images are equal.
		/// </summary>
		/// <param name="image1">The image1.</param>
		/// <param name="image2">The image2.</param>
		/// <param name="id">The id.</param>
		/// <returns><c>true</c> if the specified image1 is properties equal; otherwise, <c>false</c>.</returns>
		public static bool IsPropertiesEqual(Bitmap image1, Bitmap image2, int id)
		{
			PropertyItem item1 = GetPropertyByID(image1, id);
			PropertyItem item2 = GetPropertyByID(image2, id);

			if ((item1 != null) && (item2 != null))
			{
				if (item1.Id != item2.Id) return false;
				if (item1.Type != item2.Type) return false;
				if (item1.Len != item2.Len) return false;

				for (int i = 0; i < item1.Value.Length; i++)
				{
					if (item1.Value[i] != item2.Value[i])
						return false;
				}

				return true;
			}

			if ((item1 == null) && (item2 == null))
				return true;
			return false;
		}


		/// <summary>
		/// Clones the property item.
		/// </summary>
		/// <param name="itemToClone">The item to clone.</param>
		/// <returns>PropertyItem.</returns>
		public static PropertyItem ClonePropertyItem(PropertyItem itemToClone)
		{
			return CreatePropertyItem(itemToClone.Type, itemToClone.Id, itemToClone.Len, itemToClone.Value);
		}


		/// <summary>
		/// Creates the property item.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="id">The id.</param>
		/// <param name="len">The len.</param>
		/// <param name="value">The value.</param>
		/// <returns>PropertyItem.</returns>
		public static PropertyItem CreatePropertyItem(short type, int id, int len, byte[] value)
		{
			Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();

			System.IO.Stream file = thisAssembly.GetManifestResourceStream(ExifEditor.DecodeBase64("RAByAGEAbgBlAGYAZQBuAC4ASQBtAGEAZwBlAEkATwAuAEUAeABpAGYALgBQAHIAbwBwAGUAcgB0AHkASQB0AGUAbQAuAHAAbgBnAA=="));
			Image img = Image.FromStream(file);

			PropertyItem item = img.PropertyItems[0];

			item.Type = type;
			item.Len = len;
			item.Id = id;
			if (value != null)
			{
				item.Value = new byte[value.Length];
				value.CopyTo(item.Value, 0);
			}
			else
				item.Value = null;

			file.Close();
			return item;
		}


		/// <summary>
		/// Copies all EXIF property items of the source bitmap into the target bitmap.
		/// </summary>
		/// <param name="sourceBitmap"></param>
		/// <param name="targetBitmap"></param>
		public static void CloneExif(Bitmap sourceBitmap, Bitmap targetBitmap)
		{
			foreach (PropertyItem item in sourceBitmap.PropertyItems)
			{
				targetBitmap.SetPropertyItem(item);
			}
		}


		/// <summary>
		/// This method converts an Exif String from "0000:00:00 00:00:00" to a DateTime object.
		/// </summary>
		/// <param name="exifDateTime">The exif date time.</param>
		/// <returns>DateTime.</returns>
		public static DateTime ConvertToDateTime(string exifDateTime)
		{
			//yyyy:MM:dd HH:mm:ss
			int year = int.Parse(exifDateTime.Substring(0, 4));
			int month = int.Parse(exifDateTime.Substring(5, 2));
			int day = int.Parse(exifDateTime.Substring(8, 2));

			int hr = int.Parse(exifDateTime.Substring(11, 2));
			int min = int.Parse(exifDateTime.Substring(14, 2));
			int sec = int.Parse(exifDateTime.Substring(17, 2));

			return new DateTime(year, month, day, hr, min, sec);
		}

		#endregion

		public static List<ExifTag> AvailableTags
		{
			get
			{
				if (m_AvailableTags == null)
				{
					m_AvailableTags = new List<ExifTag>();

					XmlSerializer xmls = new XmlSerializer(typeof(ExifTag));

					XmlNodeList nodes = _ExifXML.SelectNodes(ExifEditor.DecodeBase64("dABhAGcAcwAvAHQAYQBnAA=="));
					if (nodes != null)
					{
						foreach (XmlNode node in nodes)
						{
							StringReader sr = new StringReader(node.OuterXml);
							ExifTag tag = (ExifTag)xmls.Deserialize(sr);
							sr.Close();
							m_AvailableTags.Add(tag);
						}
					}
				}

				return m_AvailableTags;
			}
		}

		static ExifEditor()
		{
			ExifEditor._ExifXML = null;
			ExifEditor.UnknownTAGDescription = ExifEditor.DecodeBase64("VQBuAGsAbgBvAHcAbgAgAHQAYQBnACAAIwB7ADAAfQA=");
			ExifEditor.m_AvailableTags = null;
			ExifEditor.InitResources();
		}
	}
}
