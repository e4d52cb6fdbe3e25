using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The UIElement class responsible for drawing the background
	/// of the day number.
	/// </summary>
	public class DayNumberUIElement : UIElement
	{
		/// <summary>
		/// Set through InitText; the text child built in AddChildUIElements shows it, so an element
		/// never given text shows an empty string.
		/// </summary>
		private string text = string.Empty;
		
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="parent">The parent of this UIElement</param>
		public DayNumberUIElement( UIElement parent ) : base(parent)
		{
		}

		/// <summary>
		/// Initializes the text to be displayed by this element
		/// </summary>
		/// <param name="text">The text to be displayed</param>
		internal void InitText(string text)
		{
			this.text = text;
		}
	
		/// <summary>
		/// Draws the image background for this UIElment.
		/// </summary>
		/// <param name="drawParams">A reference to the UIElementDrawParams structure.</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
				
			
			//No op
		}
			
		/// <summary>
		/// Draws the background color for this UIElement.
		/// </summary>
		/// <param name="drawParams">A reference to the UIElementDrawParams structure.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// The casts assume this element always lives under an UltraMonthViewSingle and a
			// DayUIElement parent; any other host throws InvalidCastException.
			UltraMonthViewSingle control = (UltraMonthViewSingle)Control;

            DayUIElement dayElement = (DayUIElement)this.Parent;

			// A selected day always paints its background, whatever the day and day-header
			// appearances resolve to.
			if ( control.CalendarInfo.SelectedDateRanges.Exists(dayElement.Date))
			{
				base.DrawBackColor(ref drawParams);
				return;
			}

			// draw the elements element's only if the back color
			// is different than the dayheader
			AppearanceData dayAppearance = new AppearanceData();
			// Both appearances are resolved the same way so the Equals test below compares like
			// with like.
			AppearanceData dayHeaderAppearance = new AppearanceData();

            AppearancePropFlags requestedProps = AppearancePropFlags.AllRenderingProps;

			control.ResolveDayAppearance( dayElement.Date, ref dayAppearance, ref requestedProps );

            // The flags are passed by ref and may be changed by the first resolve call, so they
            // are reset before the second.
            requestedProps = AppearancePropFlags.AllRenderingProps;

			control.ResolveDayHeaderAppearance( dayElement.Date, ref dayHeaderAppearance, ref requestedProps );


			// When the day and header appearances match, painting is skipped so the day cell's own
			// background shows through unchanged.
			if ( dayAppearance.Equals( dayHeaderAppearance ) )
				return;


			// draw this element's background.
			base.DrawBackColor(ref drawParams);
			return;

		}
		/// <summary>
		/// Returns true if this UIElement draws the focus rect. Overridden by derived classes.
		/// </summary>
		protected override Boolean DrawsFocusRect
		{
			get
			{
				UltraMonthViewSingle control = (UltraMonthViewSingle)Control;
                
				DayUIElement dayElement = (DayUIElement)this.Parent;

				Day day = null;

				// Passing false to GetDay means a missing Day yields null rather than a new one,
				// so the null check below is required.
				day = control.CalendarInfo.GetDay( dayElement.Date,false);

				// Only the activated day draws the focus rectangle.
				if ( day != null && day.Activated )
					return true;

				return false;

			}
		}
		/// <summary>
		/// The border style for this UIElement.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
              
                return UIElementBorderStyle.None;
               
			}
		}
		/// <summary>
		/// Returns true if this element clips its childrens drawing to its rect.
		/// </summary>
		protected override Boolean ClipChildren
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Positions all the child UIElements.
		/// </summary>
		protected override void PositionChildElements()
		{
		
			// Children are rebuilt from scratch on every layout pass, so the old set is cleared
			// first.
			if ( this.childElementsCollection != null )
				childElementsCollection.Clear();

			AddChildUIElements();

		}
		/// <summary>
		/// Populates the child UIElements collection with the appropriate child UIElements.
		/// </summary>
		private void AddChildUIElements()
		{

			UltraMonthViewSingle control = (UltraMonthViewSingle)Control;

			DayUIElement dayElement = (DayUIElement)this.Parent;

			// init the appearance within this call,
			// as opposed to having it in the base class
			// create a structure that will hold the appearance objects
			AppearanceData appearance = new AppearanceData();

			// create flags
            AppearancePropFlags requestedProps = AppearancePropFlags.AllRendering;

			// InitAppearance resolves selected or plain header appearance first; the header
			// resolve after it only fills properties still requested.
			InitAppearance( ref appearance, ref requestedProps );

			// init the appearance based on day header appearances
			control.ResolveDayHeaderAppearance( dayElement.Date, ref appearance, ref requestedProps );

			// create the image element

			ImageUIElement image = null;

			if ( appearance.HasPropertyBeenSet( AppearancePropFlags.ImageBackground ) )
			{
				// An image background may be set while Image holds no usable Image; then image
				// stays null, nothing is added and the text takes the whole inner rectangle.
				Image imageElement = appearance.Image as Image;

				if ( imageElement != null )
				{
					image = new ImageUIElement( this, imageElement );

					this.ChildElements.Add( image );

					// The image is aligned before its width is read below to shift the text.
					control.AlignImageUIElement( image, control.ConvertHAlignVAlignToContentAlignment( appearance.ImageHAlign, appearance.ImageVAlign ) );
				}
			}

			TextUIElement textUIElement = new TextUIElement( this, text );

			
			Font font = control.Font;

			// if appearance has font, use its font
			// 
			Font fontToDispose = null;

			// fontToDispose tracks only a font this method created, so control.Font is never
			// disposed here.
			if ( appearance.HasFontData )
			{
				fontToDispose = appearance.CreateFont(font);

				if ( null != fontToDispose )
					font = fontToDispose;
			}

			if ( image == null )
				textUIElement.Rect = RectInsideBorders;
			else
			{
				// if there's an image alignment along with
				// the text alignment, adjust the bounds of the
				// text element
				//
				int left = RectInsideBorders.Left;
				int top = RectInsideBorders.Top;
				int width = RectInsideBorders.Width;
				int height = RectInsideBorders.Height;

				// Text is narrowed by the image width on the image's side: with an inner width of
				// 40 and a 16-wide left image, text starts 16 in and is 24 wide. A centred image
				// leaves the text rectangle unchanged.
				if ( appearance.ImageHAlign == HAlign.Left )
				{
					left += image.Rect.Width;
					width -= image.Rect.Width;
				}
				else if ( appearance.ImageHAlign == HAlign.Right )
				{
					width -= image.Rect.Width;
				}

				textUIElement.Rect = new Rectangle( left, top, width, height );
			}

			this.ChildElements.Add( textUIElement );

			// dispose of font, if created
			if ( null != fontToDispose )
				fontToDispose.Dispose();
		}
		/// <summary>
		/// Initializes appearance for this element
		/// </summary>
		/// <param name="appearance">The appearance structure to be modified</param>
		/// <param name="requestedProps">The structure specifying whether images or properties are requested</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            DayUIElement dayElem = (DayUIElement)this.Parent;
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			if ( control.IsDaySelected(dayElem.Date) )
				control.ResolveSelectedDayHeaderAppearance( dayElem.Date, ref appearance, ref requestedProps );
			else
				control.ResolveDayHeaderAppearance( dayElem.Date, ref appearance, ref requestedProps );
		}
	}
}
