using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.DrawFilters;

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	/// <summary>
	/// UIElement for day number region of a day header.
	/// </summary>
	public class DayNumberUIElement : UIElement
	{
		private string	displayString					= "";

		/// <summary>
		/// Initializes a new DayNumberUIElement.
		/// </summary>		
		/// <param name="parent">Parent UIElement.</param>
		/// <param name="displayString">Text to display.</param>
		public DayNumberUIElement ( UIElement parent, string displayString ) : base(parent)
		{
			this.displayString = displayString;
		}

		internal void ReInitializeElement ( string displayString )
		{
			this.displayString = displayString;
		}

		/// <summary>
		/// Draws the background image. Overriden to do nothing.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams that need to be populated in order to draw</param> 
		protected override void DrawImageBackground ( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws a filled rectangle in the background.  This method is called in PreDrawBackColor, 
		/// which is the central drawing function for the DisplayElement.  This allows the various
		/// classes that derive from DisplayElement to deal with the different ways in which background 
		/// color can be rendered for the various styles, including background images.
		/// </summary>
		protected override void DrawBackColor ( ref UIElementDrawParams drawParams )
		{
			// Check if in selection; since the background will be the same as 
			// the selected day, bail.			
			UltraWeekView control = (UltraWeekView)this.Control;
			DayUIElement dayParent	= (DayUIElement)this.Parent;
			// A selected day draws its own fill here, because the day-versus-header comparison
			// below does not apply to selected days.
			if ( control.CalendarInfo.SelectedDateRanges.Exists( dayParent.Date ) )
			{
				base.DrawBackColor( ref drawParams );			
				return;
			}

			// If the day appearance is the same as the day header appearance, bail.
			// Makes day headers look uniformly filled with their day.
			AppearanceData dayAppearance		= new AppearanceData();
			AppearanceData dayHeaderAppearance	= new AppearanceData();

			// The same flag set is requested for both lookups so the two resolved appearances
			// cover identical properties and can be compared with Equals.
			AppearancePropFlags requestedPropsDay = (AppearancePropFlags)( 470876161L );
			
			control.ResolveDayAppearance( dayParent.Date, ref dayAppearance, ref requestedPropsDay );

			// Resolving clears bits from the flags passed by reference, so they are reset before
			// the header lookup; otherwise the header would resolve fewer properties than the day.
			requestedPropsDay = (AppearancePropFlags)( 470876161L );
			
			control.ResolveDayHeaderAppearance( dayParent.Date, ref dayHeaderAppearance, ref requestedPropsDay );

			// When the day and header resolve identically, the header skips its fill so the strip
			// reads as part of the day area.
			if ( dayAppearance.Equals( dayHeaderAppearance ) )
				return;

			base.DrawBackColor( ref drawParams );			
			return;
		}

		/// <summary>
		/// Indicates whether the element "draws" the focus rect used to 
		/// support keyboard functionality.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				UltraWeekView control = (UltraWeekView)this.Control;
				DayUIElement dayParent	= (DayUIElement)this.Parent;
				Day day					= null;
				
				// Passing false presumably looks up the day without creating it, so a missing day
				// gives null and no focus rectangle.
				day = control.CalendarInfo.GetDay( dayParent.Date, false );
				if ( day != null && day.Activated )
					return true;
				return false;
			}
		}

		/// <summary>
		/// Returns the resolved border style of the day header.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraWeekView control = (UltraWeekView)this.Control;
				return control.GetResolvedBorderStyleDayHeader();
			}
		}

		/// <summary>
		/// [Read only] When true, this UIElement clips its children to its rectangle.
		/// That is, it performs an IntersectRect to determine what the ClipRect is 
		/// for each of the children draw methods.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Positions this UIElement's child elements
		/// </summary>
		protected override void PositionChildElements ()
		{
			// Clear out the child element array before we start adding to it.
			// We don't always remove items from the collection, therefore
			// clearing out the collection causes problems.
			if ( this.childElementsCollection != null )
			{
				// Children are rebuilt from scratch on each layout pass, so any image or text
				// element from an earlier pass is dropped.
				this.childElementsCollection.Clear();
			}
			
			this.AddChildUIElements();
		}
		
		/// <summary>
		/// This is the code that actually adds child elements
		/// </summary>
		private void AddChildUIElements ()
		{
			UltraWeekView control		= (UltraWeekView)this.Control;
			DayUIElement dayParent	= (DayUIElement)this.Parent;
			
			// Initialize appearance
			AppearanceData appearance				= new AppearanceData();
			AppearancePropFlags requestedProps		= (AppearancePropFlags)( 17179869183L );

			this.InitAppearance( ref appearance, ref requestedProps );

			ImageUIElement imageElement = null;

			// Add image element if need be
			if ( appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				System.Drawing.Image image = (Image)appearance.Image;

				// No image element is added when the appearance image is null.
				if ( image != null )
				{
					imageElement = new ImageUIElement( this, image );
					this.ChildElements.Add( imageElement );

					// set image alignment relative to day header rect
					control.AlignImageUIElement( imageElement, control.ConvertHAlignVAlignToContentAlignment( appearance.ImageHAlign, appearance.ImageVAlign ) );
				}
			}			

			// Add text element
			TextUIElement textUIElement	= new TextUIElement( this, this.displayString );

			System.Drawing.Font font	= control.Font;
			System.Drawing.Font realFont	= null;
			if ( appearance.HasFontData )
			{					
				// CreateFont builds a new font from the control's font and the appearance's font
				// data; it is disposed once the text element is laid out.
				realFont = appearance.CreateFont( font );

				if ( realFont != null )
					font	= realFont;
			}

			// If image was not added, set rect to RectInsideBorders.
			// Otherwise, adjust rect for alignment.
			if ( imageElement == null )
			{
				textUIElement.Rect = this.RectInsideBorders;

				// Bold or italic text aligned right is pulled 5 pixels in from the right edge, so
				// a 100-pixel-wide area leaves 95 for the text.
				if ( ( font.Bold || font.Italic ) && appearance.TextHAlign == HAlign.Right )
					textUIElement.Rect = new Rectangle( RectInsideBorders.Left, RectInsideBorders.Top,
														RectInsideBorders.Width - 5, RectInsideBorders.Height);
			}
			else
			{
				int left		= RectInsideBorders.Left;
				int top			= RectInsideBorders.Top;
				int width		= RectInsideBorders.Width;
				int height		= RectInsideBorders.Height;

				// The text area gives up the image's width on the side the image is aligned to;
				// for a centered image the text keeps the full width and overlaps it.
				if ( appearance.ImageHAlign == HAlign.Left )
				{
					left	+= imageElement.Rect.Width;
					width	-= imageElement.Rect.Width;
				}
				else if ( appearance.ImageHAlign == HAlign.Right )
					width	-= imageElement.Rect.Width;

				textUIElement.Rect = new Rectangle( left, top, width, height );
			}
			
			// Add element
			this.ChildElements.Add( textUIElement );

			// Release any temporary font object that we created.
			//
			if ( null != realFont )
				realFont.Dispose( );
		}

		/// <summary>
		/// Looks up an appearance based on the current state of this UIElement + its ancestors
		/// </summary>
		/// <param name="appearance">New values are merged into this AppearanceData struct</param> 
		/// <param name="requestedProps">Flags specifying which props are being requested of the AppearanceData</param> 
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			DayUIElement dayParent		= (DayUIElement)this.Parent;
			UltraWeekView control		= (UltraWeekView)this.Control;

			// The selected header look is used only while the parent day is selected; otherwise
			// the normal header appearance applies.
			if ( control.IsDaySelected( dayParent.Date ) )
				control.ResolveSelectedDayHeaderAppearance( dayParent.Date, ref appearance, ref requestedProps );
			else
				control.ResolveDayHeaderAppearance( dayParent.Date, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Indicates whether the borders are shared with adjacent elements.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// With no border style no side is drawn; otherwise only the bottom edge, which
				// separates the strip from the day below.
				if ( this.BorderStyle == UIElementBorderStyle.None )
					return (Border3DSide)0;
				else
					return Border3DSide.Bottom;
			}
		}
	}
}
