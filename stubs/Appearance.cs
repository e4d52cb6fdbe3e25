// Stand-in for the UI framework the controls sit on, written from its callers.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region DefaultableBoolean

	/// <summary>
	/// A boolean that can also be left at its default.
	/// </summary>
	public enum DefaultableBoolean
	{
		/// <summary>Not set: the default applies.</summary>
		Default = 0,

		/// <summary>True.</summary>
		True = 1,

		/// <summary>False.</summary>
		False = 2,
	}

	#endregion // DefaultableBoolean

	#region HAlign

	/// <summary>
	/// Horizontal alignment.
	/// </summary>
	public enum HAlign
	{
		/// <summary>Left.</summary>
		Left = 0,

		/// <summary>Centered.</summary>
		Center = 1,

		/// <summary>Right.</summary>
		Right = 2,
	}

	#endregion // HAlign

	#region VAlign

	/// <summary>
	/// Vertical alignment.
	/// </summary>
	public enum VAlign
	{
		/// <summary>Middle.</summary>
		Middle = 0,
	}

	#endregion // VAlign

	#region GradientStyle

	/// <summary>
	/// How a back colour is filled.
	/// </summary>
	public enum GradientStyle
	{
		/// <summary>A solid fill.</summary>
		None = 0,

		/// <summary>A gradient from top to bottom.</summary>
		Vertical = 1,
	}

	#endregion // GradientStyle

	#region AppearancePropFlags

	/// <summary>
	/// The appearance properties, as bits. Bits 0 to 33 are the render properties (the callers
	/// request them all as 0x3FFFFFFFF); the bits without a name here belong to properties that no
	/// caller uses. The background of a cell is BackColor, BackGradientStyle, ImageBackground and
	/// bits 26 to 28 (0x1C110001).
	/// </summary>
	[Flags]
	public enum AppearancePropFlags : long
	{
		/// <summary>No property.</summary>
		Empty = 0,

		/// <summary>The back colour.</summary>
		BackColor = 0x1,

		/// <summary>The fore (text) colour.</summary>
		ForeColor = 0x2,

		/// <summary>The border colour.</summary>
		BorderColor = 0x4,

		/// <summary>The image.</summary>
		Image = 0x8,

		/// <summary>The horizontal alignment of the image.</summary>
		ImageHAlign = 0x10,

		/// <summary>The vertical alignment of the image.</summary>
		ImageVAlign = 0x20,

		/// <summary>The horizontal alignment of the text.</summary>
		TextHAlign = 0x40,

		/// <summary>The vertical alignment of the text.</summary>
		TextVAlign = 0x80,

		/// <summary>The font name.</summary>
		FontName = 0x100,

		/// <summary>The font size.</summary>
		FontSize = 0x200,

		/// <summary>Bold.</summary>
		FontBold = 0x400,

		/// <summary>Italic.</summary>
		FontItalic = 0x800,

		/// <summary>Underline.</summary>
		FontUnderline = 0x1000,

		/// <summary>Strikeout.</summary>
		FontStrikeout = 0x2000,

		/// <summary>All the font properties.</summary>
		FontData = FontName | FontSize | FontBold | FontItalic | FontUnderline | FontStrikeout,

		/// <summary>The gradient style of the back colour.</summary>
		BackGradientStyle = 0x10000,

		/// <summary>The background image.</summary>
		ImageBackground = 0x100000,

		/// <summary>The mouse cursor.</summary>
		Cursor = 0x200000000,

		/// <summary>All the render properties (bits 0 to 33, the cursor included).</summary>
		AllRender = 0x3FFFFFFFF,

		/// <summary>Same as <see cref="AllRender"/>.</summary>
		AllRendering = AllRender,

		/// <summary>Same as <see cref="AllRender"/>.</summary>
		AllRenderingProps = AllRender,

		/// <summary>Same as <see cref="AllRender"/>, which includes the cursor.</summary>
		AllRenderAndCursor = AllRender,
	}

	#endregion // AppearancePropFlags

	#region FontData

	/// <summary>
	/// The font properties of an appearance; each one may be left unset.
	/// </summary>
	public class FontData
	{
		#region Member Variables

		private string name;
		private float sizeInPoints;
		private DefaultableBoolean bold = DefaultableBoolean.Default;
		private DefaultableBoolean italic = DefaultableBoolean.Default;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets/sets the font name (null or empty: not set).
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Gets/sets the font size in points (0: not set).
		/// </summary>
		public float SizeInPoints
		{
			get { return this.sizeInPoints; }
			set { this.sizeInPoints = value; }
		}

		/// <summary>
		/// Gets/sets whether the font is bold.
		/// </summary>
		public DefaultableBoolean Bold
		{
			get { return this.bold; }
			set { this.bold = value; }
		}

		/// <summary>
		/// Gets/sets whether the font is italic.
		/// </summary>
		public DefaultableBoolean Italic
		{
			get { return this.italic; }
			set { this.italic = value; }
		}

		/// <summary>
		/// The font properties that are set, as flags.
		/// </summary>
		internal AppearancePropFlags PropertiesSet
		{
			get
			{
				AppearancePropFlags flags = AppearancePropFlags.Empty;

				if ( !string.IsNullOrEmpty(this.name) )
					flags |= AppearancePropFlags.FontName;

				if ( this.sizeInPoints > 0f )
					flags |= AppearancePropFlags.FontSize;

				if ( this.bold != DefaultableBoolean.Default )
					flags |= AppearancePropFlags.FontBold;

				if ( this.italic != DefaultableBoolean.Default )
					flags |= AppearancePropFlags.FontItalic;

				return flags;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns a copy of the font data (an empty one for null).
		/// </summary>
		internal static FontData Copy(FontData source)
		{
			FontData copy = new FontData();

			if ( source != null )
			{
				copy.name = source.name;
				copy.sizeInPoints = source.sizeInPoints;
				copy.bold = source.bold;
				copy.italic = source.italic;
			}

			return copy;
		}

		/// <summary>
		/// Returns true when both hold the same values (null counts as empty).
		/// </summary>
		internal static bool HaveSameValues(FontData a, FontData b)
		{
			a = a ?? new FontData();
			b = b ?? new FontData();

			return a.PropertiesSet == b.PropertiesSet &&
				string.Equals(a.name ?? string.Empty, b.name ?? string.Empty) &&
				a.sizeInPoints == b.sizeInPoints &&
				a.bold == b.bold &&
				a.italic == b.italic;
		}

		#endregion // Methods
	}

	#endregion // FontData

	#region AppearanceData

	/// <summary>
	/// Resolved appearance values, and which of them have been set.
	/// </summary>
	/// <remarks>
	/// A copy made by assignment shares the <see cref="FontData"/> object with the original until a
	/// merge writes font values, which gives the data its own copy.
	/// </remarks>
	public struct AppearanceData
	{
		#region Member Variables

		private Color backColor;
		private Color foreColor;
		private Color borderColor;
		private GradientStyle backGradientStyle;
		private object image;
		private HAlign imageHAlign;
		private VAlign imageVAlign;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private Cursor cursor;
		private AppearancePropFlags propertiesSet;

		/// <summary>
		/// The font data (null until used).
		/// </summary>
		internal FontData fontData;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets/sets the back colour.
		/// </summary>
		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; this.propertiesSet |= AppearancePropFlags.BackColor; }
		}

		/// <summary>
		/// Gets/sets the fore (text) colour.
		/// </summary>
		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; this.propertiesSet |= AppearancePropFlags.ForeColor; }
		}

		/// <summary>
		/// Gets/sets the border colour.
		/// </summary>
		public Color BorderColor
		{
			get { return this.borderColor; }
			set { this.borderColor = value; this.propertiesSet |= AppearancePropFlags.BorderColor; }
		}

		/// <summary>
		/// Gets/sets the gradient style of the back colour.
		/// </summary>
		public GradientStyle BackGradientStyle
		{
			get { return this.backGradientStyle; }
			set { this.backGradientStyle = value; this.propertiesSet |= AppearancePropFlags.BackGradientStyle; }
		}

		/// <summary>
		/// Gets/sets the image (an <see cref="System.Drawing.Image"/>).
		/// </summary>
		public object Image
		{
			get { return this.image; }
			set { this.image = value; this.propertiesSet |= AppearancePropFlags.Image; }
		}

		/// <summary>
		/// Gets/sets the horizontal alignment of the image.
		/// </summary>
		public HAlign ImageHAlign
		{
			get { return this.imageHAlign; }
			set { this.imageHAlign = value; this.propertiesSet |= AppearancePropFlags.ImageHAlign; }
		}

		/// <summary>
		/// Gets/sets the vertical alignment of the image.
		/// </summary>
		public VAlign ImageVAlign
		{
			get { return this.imageVAlign; }
			set { this.imageVAlign = value; this.propertiesSet |= AppearancePropFlags.ImageVAlign; }
		}

		/// <summary>
		/// Gets/sets the horizontal alignment of the text.
		/// </summary>
		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set { this.textHAlign = value; this.propertiesSet |= AppearancePropFlags.TextHAlign; }
		}

		/// <summary>
		/// Gets/sets the vertical alignment of the text.
		/// </summary>
		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set { this.textVAlign = value; this.propertiesSet |= AppearancePropFlags.TextVAlign; }
		}

		/// <summary>
		/// Gets/sets the mouse cursor.
		/// </summary>
		public Cursor Cursor
		{
			get { return this.cursor; }
			set { this.cursor = value; this.propertiesSet |= AppearancePropFlags.Cursor; }
		}

		/// <summary>
		/// The font data; its properties are set one by one.
		/// </summary>
		public FontData FontData
		{
			get
			{
				if ( this.fontData == null )
					this.fontData = new FontData();

				return this.fontData;
			}
		}

		/// <summary>
		/// Returns true when a font property (name, size, bold, italic) has been set.
		/// </summary>
		public bool HasFontData
		{
			get { return this.fontData != null && this.fontData.PropertiesSet != AppearancePropFlags.Empty; }
		}

		/// <summary>
		/// The properties that have been set, font properties included.
		/// </summary>
		internal AppearancePropFlags PropertiesSet
		{
			get
			{
				AppearancePropFlags flags = this.propertiesSet;

				if ( this.fontData != null )
					flags |= this.fontData.PropertiesSet;

				return flags;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns true when the property has been set (for a group of flags such as
		/// <see cref="AppearancePropFlags.FontData"/>: when any of them has been set).
		/// </summary>
		public bool HasPropertyBeenSet(AppearancePropFlags property)
		{
			return ( this.PropertiesSet & property ) != 0;
		}

		/// <summary>
		/// Returns a new font: <paramref name="baseFont"/> changed by the font data that has been set;
		/// null when no font data has been set. The caller disposes it.
		/// </summary>
		public Font CreateFont(Font baseFont)
		{
			if ( !this.HasFontData )
				return null;

			string name = string.IsNullOrEmpty(this.fontData.Name) ? baseFont.Name : this.fontData.Name;
			float size = this.fontData.SizeInPoints > 0f ? this.fontData.SizeInPoints : baseFont.SizeInPoints;
			FontStyle style = baseFont.Style;

			if ( this.fontData.Bold == DefaultableBoolean.True )
				style |= FontStyle.Bold;
			else if ( this.fontData.Bold == DefaultableBoolean.False )
				style &= ~FontStyle.Bold;

			if ( this.fontData.Italic == DefaultableBoolean.True )
				style |= FontStyle.Italic;
			else if ( this.fontData.Italic == DefaultableBoolean.False )
				style &= ~FontStyle.Italic;

			return new Font(name, size, style, GraphicsUnit.Point, baseFont.GdiCharSet);
		}

		/// <summary>
		/// Returns true when <paramref name="obj"/> is an AppearanceData with the same properties set
		/// to the same values.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ( !( obj is AppearanceData ) )
				return false;

			AppearanceData other = (AppearanceData)obj;

			return this.propertiesSet == other.propertiesSet &&
				this.backColor == other.backColor &&
				this.foreColor == other.foreColor &&
				this.borderColor == other.borderColor &&
				this.backGradientStyle == other.backGradientStyle &&
				object.Equals(this.image, other.image) &&
				this.imageHAlign == other.imageHAlign &&
				this.imageVAlign == other.imageVAlign &&
				this.textHAlign == other.textHAlign &&
				this.textVAlign == other.textVAlign &&
				object.Equals(this.cursor, other.cursor) &&
				FontData.HaveSameValues(this.fontData, other.fontData);
		}

		/// <summary>
		/// Returns a hash code made of the colours and the flags of the set properties.
		/// </summary>
		public override int GetHashCode()
		{
			return this.propertiesSet.GetHashCode() ^ this.backColor.GetHashCode() ^
				this.foreColor.GetHashCode() ^ this.borderColor.GetHashCode();
		}

		#endregion // Methods
	}

	#endregion // AppearanceData

	#region AppearanceBase

	/// <summary>
	/// An appearance object: the properties set on it are merged into an <see cref="AppearanceData"/>.
	/// </summary>
	public class AppearanceBase
	{
		/// <summary>
		/// The values set on this appearance, and which of them are set.
		/// </summary>
		private AppearanceData data;

		/// <summary>
		/// Creates an appearance with no property set.
		/// </summary>
		public AppearanceBase()
		{
		}

		#region Properties

		/// <summary>
		/// Gets/sets the back colour.
		/// </summary>
		public Color BackColor
		{
			get { return this.data.BackColor; }
			set { this.data.BackColor = value; }
		}

		/// <summary>
		/// Gets/sets the fore (text) colour.
		/// </summary>
		public Color ForeColor
		{
			get { return this.data.ForeColor; }
			set { this.data.ForeColor = value; }
		}

		/// <summary>
		/// Gets/sets the border colour.
		/// </summary>
		public Color BorderColor
		{
			get { return this.data.BorderColor; }
			set { this.data.BorderColor = value; }
		}

		/// <summary>
		/// Gets/sets the gradient style of the back colour.
		/// </summary>
		public GradientStyle BackGradientStyle
		{
			get { return this.data.BackGradientStyle; }
			set { this.data.BackGradientStyle = value; }
		}

		/// <summary>
		/// Gets/sets the image (an <see cref="System.Drawing.Image"/>).
		/// </summary>
		public object Image
		{
			get { return this.data.Image; }
			set { this.data.Image = value; }
		}

		/// <summary>
		/// Gets/sets the horizontal alignment of the image.
		/// </summary>
		public HAlign ImageHAlign
		{
			get { return this.data.ImageHAlign; }
			set { this.data.ImageHAlign = value; }
		}

		/// <summary>
		/// Gets/sets the vertical alignment of the image.
		/// </summary>
		public VAlign ImageVAlign
		{
			get { return this.data.ImageVAlign; }
			set { this.data.ImageVAlign = value; }
		}

		/// <summary>
		/// Gets/sets the horizontal alignment of the text.
		/// </summary>
		public HAlign TextHAlign
		{
			get { return this.data.TextHAlign; }
			set { this.data.TextHAlign = value; }
		}

		/// <summary>
		/// Gets/sets the vertical alignment of the text.
		/// </summary>
		public VAlign TextVAlign
		{
			get { return this.data.TextVAlign; }
			set { this.data.TextVAlign = value; }
		}

		/// <summary>
		/// Gets/sets the mouse cursor.
		/// </summary>
		public Cursor Cursor
		{
			get { return this.data.Cursor; }
			set { this.data.Cursor = value; }
		}

		/// <summary>
		/// The font data of the appearance; its properties are set one by one.
		/// </summary>
		public FontData FontData
		{
			get { return this.data.FontData; }
		}

		#endregion // Properties

		#region MergeData

		/// <summary>
		/// Copies into <paramref name="appearance"/> each property set on this appearance that is
		/// still in <paramref name="requestedProps"/>, and clears those bits from it, so a later
		/// merge does not override them.
		/// </summary>
		public void MergeData(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			AppearancePropFlags merge = requestedProps & this.data.PropertiesSet;
			if ( merge == AppearancePropFlags.Empty )
				return;

			if ( ( merge & AppearancePropFlags.BackColor ) != 0 )
				appearance.BackColor = this.data.BackColor;

			if ( ( merge & AppearancePropFlags.ForeColor ) != 0 )
				appearance.ForeColor = this.data.ForeColor;

			if ( ( merge & AppearancePropFlags.BorderColor ) != 0 )
				appearance.BorderColor = this.data.BorderColor;

			if ( ( merge & AppearancePropFlags.BackGradientStyle ) != 0 )
				appearance.BackGradientStyle = this.data.BackGradientStyle;

			if ( ( merge & AppearancePropFlags.Image ) != 0 )
				appearance.Image = this.data.Image;

			if ( ( merge & AppearancePropFlags.ImageHAlign ) != 0 )
				appearance.ImageHAlign = this.data.ImageHAlign;

			if ( ( merge & AppearancePropFlags.ImageVAlign ) != 0 )
				appearance.ImageVAlign = this.data.ImageVAlign;

			if ( ( merge & AppearancePropFlags.TextHAlign ) != 0 )
				appearance.TextHAlign = this.data.TextHAlign;

			if ( ( merge & AppearancePropFlags.TextVAlign ) != 0 )
				appearance.TextVAlign = this.data.TextVAlign;

			if ( ( merge & AppearancePropFlags.Cursor ) != 0 )
				appearance.Cursor = this.data.Cursor;

			if ( ( merge & AppearancePropFlags.FontData ) != 0 )
			{
				// The target gets its own copy, so data copied from it by assignment keeps its font.
				FontData source = this.data.fontData;
				FontData target = FontData.Copy(appearance.fontData);

				if ( ( merge & AppearancePropFlags.FontName ) != 0 )
					target.Name = source.Name;

				if ( ( merge & AppearancePropFlags.FontSize ) != 0 )
					target.SizeInPoints = source.SizeInPoints;

				if ( ( merge & AppearancePropFlags.FontBold ) != 0 )
					target.Bold = source.Bold;

				if ( ( merge & AppearancePropFlags.FontItalic ) != 0 )
					target.Italic = source.Italic;

				appearance.fontData = target;
			}

			requestedProps &= ~merge;
		}

		#endregion // MergeData
	}

	#endregion // AppearanceBase
}
