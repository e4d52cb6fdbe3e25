// Stand-in for the UI framework the controls sit on, written from its callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region TextUIElement

	/// <summary>
	/// Shows a text in its parent's appearance (fore colour, font, text alignment), greyed when it
	/// or an element it lies in is disabled. It draws no background of its own, and mouse input
	/// over it goes to its parent.
	/// </summary>
	public class TextUIElement : UIElement
	{
		#region Member Variables

		private string text;
		private bool multiLine;
		private bool wrapText;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a text element under <paramref name="parent"/>.
		/// </summary>
		public TextUIElement( UIElement parent, string text ) : base( parent )
		{
			this.text = text;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The text shown.
		/// </summary>
		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		/// <summary>
		/// True to keep the line breaks in the text; false draws it on one line.
		/// </summary>
		public bool MultiLine
		{
			get { return this.multiLine; }
			set { this.multiLine = value; }
		}

		/// <summary>
		/// True to wrap lines that are wider than the element.
		/// </summary>
		public bool WrapText
		{
			get { return this.wrapText; }
			set { this.wrapText = value; }
		}

		internal override bool WantsInput
		{
			get { return false; }
		}

		#endregion // Properties

		#region Base class overrides

		/// <summary>
		/// The text takes its parent's appearance.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.Parent != null )
				this.Parent.ResolveAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Draws no background: the parent has drawn it.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws no background image: the parent has drawn it.
		/// </summary>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws the text with the appearance's fore colour (grey text when disabled), font and text
		/// alignment.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			string text = this.text;
			Rectangle rect = this.RectInsideBorders;
			if ( string.IsNullOrEmpty( text ) || rect.Width <= 0 || rect.Height <= 0 )
				return;

			if ( !this.multiLine )
				text = text.Replace( "\r\n", " " ).Replace( '\n', ' ' ).Replace( '\r', ' ' );

			AppearanceData appearance = drawParams.AppearanceData;
			Control control = this.Control;

			Color foreColor = appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && !appearance.ForeColor.IsEmpty
				? appearance.ForeColor
				: ( control != null ? control.ForeColor : SystemColors.ControlText );

			for ( UIElement element = this; element != null; element = element.Parent )
			{
				if ( !element.Enabled )
					foreColor = SystemColors.GrayText;
			}

			Font baseFont = control != null ? control.Font : Control.DefaultFont;
			Font createdFont = appearance.HasFontData ? appearance.CreateFont( baseFont ) : null;

			try
			{
				using ( StringFormat format = new StringFormat() )
				using ( SolidBrush brush = drawParams.CreateSolidBrush( foreColor ) )
				{
					format.Alignment = ToStringAlignment( appearance.TextHAlign );
					format.LineAlignment = ToStringAlignment( appearance.TextVAlign );
					format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;

					if ( this.wrapText )
						format.Trimming = StringTrimming.EllipsisWord;
					else
					{
						format.FormatFlags |= StringFormatFlags.NoWrap;
						format.Trimming = StringTrimming.EllipsisCharacter;
					}

					drawParams.Graphics.DrawString( text, createdFont != null ? createdFont : baseFont, brush, rect, format );
				}
			}
			finally
			{
				if ( createdFont != null )
					createdFont.Dispose();
			}
		}

		#endregion // Base class overrides

		#region Helpers

		private static StringAlignment ToStringAlignment( HAlign align )
		{
			switch ( align )
			{
				case HAlign.Center:
					return StringAlignment.Center;
				case HAlign.Right:
					return StringAlignment.Far;
				default:
					return StringAlignment.Near;
			}
		}

		private static StringAlignment ToStringAlignment( VAlign align )
		{
			// Middle is the only vertical alignment
			return StringAlignment.Center;
		}

		#endregion // Helpers
	}

	#endregion // TextUIElement

	#region ImageUIElement

	/// <summary>
	/// Shows an image in its rectangle (scaled down to fit, centred). Mouse input over it goes to
	/// its parent.
	/// </summary>
	public class ImageUIElement : UIElement
	{
		#region Member Variables

		private Image image;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates an image element under <paramref name="parent"/>.
		/// </summary>
		public ImageUIElement( UIElement parent, Image image ) : base( parent )
		{
			this.image = image;
		}

		#endregion // Constructor

		#region Image

		/// <summary>
		/// The image shown.
		/// </summary>
		public Image Image
		{
			get { return this.image; }
		}

		#endregion // Image

		#region Base class overrides

		internal override bool WantsInput
		{
			get { return false; }
		}

		/// <summary>
		/// Draws the image at its size, centred, or scaled down keeping its proportions when it
		/// does not fit.
		/// </summary>
		internal override void DrawImage( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.RectInsideBorders;
			if ( this.image == null || rect.Width <= 0 || rect.Height <= 0 )
				return;

			Size size = this.image.Size;
			if ( size.Width <= 0 || size.Height <= 0 )
				return;

			if ( size.Width > rect.Width || size.Height > rect.Height )
			{
				double scale = Math.Min( (double)rect.Width / size.Width, (double)rect.Height / size.Height );
				size = new Size( Math.Max( 1, (int)( size.Width * scale ) ), Math.Max( 1, (int)( size.Height * scale ) ) );
			}

			Rectangle destination = new Rectangle(
				rect.X + ( rect.Width - size.Width ) / 2,
				rect.Y + ( rect.Height - size.Height ) / 2,
				size.Width, size.Height );

			drawParams.Graphics.DrawImage( this.image, destination );
		}

		#endregion // Base class overrides
	}

	#endregion // ImageUIElement
}
