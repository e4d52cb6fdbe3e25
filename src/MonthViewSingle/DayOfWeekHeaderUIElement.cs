using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The UIElement representing an single DayOfWeek header
	/// </summary>
	public class DayOfWeekHeaderUIElement : UIElement
	{
		#region Member Variables

		private DayOfWeek	dayOfWeek;
		/// <summary>
		/// -1 marks a header made with the parent-only constructor, which sets no position.
		/// </summary>
		private int			visiblePosition = -1;

		#endregion Member Variables

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">The parent of this UIElement</param>
		public DayOfWeekHeaderUIElement( UIElement parent ) : base(parent)
		{
		}

		/// <summary>
		/// Overloaded Constructor
		/// </summary>
		/// <param name="parent">The parent of this UIElement</param>
		/// <param name="dayOfWeek">The day of week associated with this header UIElement</param>
		/// <param name="visiblePosition">The position counting only visible day of week headers</param>
		public DayOfWeekHeaderUIElement( UIElement parent, ref DayOfWeek dayOfWeek, int visiblePosition ) : base(parent)
		{
			this.dayOfWeek = dayOfWeek;
			this.visiblePosition = visiblePosition;
			// A header for a disabled day of week is itself disabled.
			if(!this.dayOfWeek.Enabled)
				this.Enabled = false;
		}

		#endregion Constructors

		#region Properties

			#region VisiblePosition
		
		/// <summary>
		/// The position of this DayOfWeek header, when counting only visible day of week headers
		/// </summary>
		public int VisiblePosition
		{
			get
			{
				return this.visiblePosition;
			}
		}
			#endregion VisiblePosition

			#region DayOfWeek

		/// <summary>
		/// The DayOfWeek associated with this header UIElement
		/// </summary>
		public DayOfWeek DayOfWeek
		{
			get
			{
				return this.dayOfWeek;
			}
		}
			#endregion DayOfWeek

		#endregion Properties

		#region Methods

			#region OnClick

		/// <summary>
		/// Called when a mouse button is clicked.
		/// </summary>
		protected override void OnClick()
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			// Clicking any header, even a compressed weekend one, reports this header's DayOfWeek.
			DayOfWeekHeaderClickedEventArgs dowEvent = new DayOfWeekHeaderClickedEventArgs( control, this.DayOfWeek );
			control.OnDayOfWeekHeaderClicked( dowEvent );
		}

			#endregion OnClick

		#endregion Methods

		#region Base Class Overrides

			#region BorderSides

		/// <summary>
		/// Returns or sets the UIElement border sides of this UIElement.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// With no border style, no sides are reported at all.
				if ( this.BorderStyle == UIElementBorderStyle.None )
					return 0;

				return GetBorderSides();
			}
		}

			#endregion BorderSides
        
			#region BorderStyle
		/// <summary>
		/// The border style of this UIElement.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
                UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
                return control.GetResolvedBorderStyleDayOfWeekHeader();
			}
		}

			#endregion BorderStyle
        
			#region ClipChildren

		/// <summary>
		/// Returns true if this element clips its childrens drawing to its rect.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

			#endregion ClipChildren
        
			#region PositionChildElements

		/// <summary>
		/// Positions all the child UIElements.
		/// </summary>
		protected override void PositionChildElements()
		{
			if ( this.childElementsCollection != null )
				childElementsCollection.Clear();
	
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			// create a structure that will hold the appearance objects
			AppearanceData appearance1 = new AppearanceData();

			// create flags
            AppearancePropFlags requestedProps = AppearancePropFlags.AllRendering;

			// dayOfWeek is passed by ref, so the resolve call may replace the stored DayOfWeek.
			control.ResolveDayOfWeekHeaderAppearance(ref this.dayOfWeek, ref appearance1, ref requestedProps );

			if ( appearance1.HasPropertyBeenSet( AppearancePropFlags.ImageBackground ) )
			{
				ImageUIElement imageUIElement = null;
				Image image = appearance1.Image as Image;
				// As in the day number element, no image element is added when the image
				// background is set without an Image.
				if ( null != image )
				{
					imageUIElement = new ImageUIElement( this, image );
					this.ChildElements.Add( imageUIElement );
					control.AlignImageUIElement( imageUIElement, control.ConvertHAlignVAlignToContentAlignment( appearance1.ImageHAlign, appearance1.ImageVAlign ) );
				}
			}


			TextUIElement textElement = new TextUIElement( this, GetDisplayString() );

			this.ChildElements.Add( textElement );

			Font font = control.Font;

			// if appearance has font, use its font
			// 
			Font fontToDispose = null;

			if ( appearance1.HasFontData )
			{
				fontToDispose = appearance1.CreateFont(font);

				if ( null != fontToDispose )
					font = fontToDispose;
			}

			// Text alignment is measured with the appearance font when one exists, otherwise with
			// the control font.
			control.AlignTextUIElement( textElement, font, control.ConvertHAlignVAlignToContentAlignment(appearance1.TextHAlign, appearance1.TextVAlign) );


			// dispose of font, if created
			if ( null != fontToDispose )
				fontToDispose.Dispose();
		}

			#endregion PositionChildElements
        
			#region InitAppearance

		/// <summary>
		/// Initializes appearance for this element
		/// </summary>
		/// <param name="appearance">The appearance structure to be modified</param>
		/// <param name="requestedProps">The structure specifying whether images or properties are requested</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
			control.ResolveDayOfWeekHeaderAppearance(ref this.dayOfWeek, ref appearance, ref requestedProps);
		}

			#endregion InitAppearance
        
		#endregion Base Class Overrides

		#region Private Methods

			#region GetDisplayString

		/// <summary>
		/// Returns the string to be used to display in place of a Day's name
		/// </summary>
		/// <returns>The string to be displayed in place of a day's name</returns>
		private string GetDisplayString()
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			// A compressed Saturday header always shows the joint Saturday/Sunday text, whatever
			// the display style.
			if ( control.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed &&
				this.DayOfWeek.DayOfTheWeek == DayOfWeekEnum.Saturday )
				return GetCompressedDisplayString();

			if ( control.DayOfWeekHeaderDisplayStyle == DayDisplayStyleEnum.Automatic )
			{
				// create a structure that will hold the appearance objects
				AppearanceData appearance1 = new AppearanceData();

				// create flags
                AppearancePropFlags requestedProps = AppearancePropFlags.FontData | AppearancePropFlags.FontName | 
                                                     AppearancePropFlags.FontSize | AppearancePropFlags.FontBold | 
                                                     AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | 
                                                     AppearancePropFlags.FontStrikeout;


				control.ResolveDayOfWeekHeaderAppearance(ref this.dayOfWeek, ref appearance1, ref requestedProps );

				Font font = control.Font;

				// if appearance has font, use its font
				// 
				Font fontToDispose = null;

				if ( appearance1.HasFontData )
				{
					fontToDispose = appearance1.CreateFont(font);

					if ( null != fontToDispose )
						font = fontToDispose;
				}

				int widthAreaPreWeek = control.GetPreWeekAreaWidth();

				// Each header's share of width excluding the pre-week area, truncated the same way
				// the area element sizes its headers.
				int availableWidth = ( this.Parent.RectInsideBorders.Width - widthAreaPreWeek ) / control.GetNumberOfVisibleHeaders();

				// The long name is used only when every visible day's long name fits, so all
				// headers change form together.
				if ( GetWidthOfWidestDayOfWeek( font, false ) < availableWidth )
				{
					if ( null != fontToDispose )
						fontToDispose.Dispose();

					return this.DayOfWeek.LongDescriptionResolved;
				}

				if ( GetWidthOfWidestDayOfWeek( font, true ) < availableWidth )
				{
					if ( null != fontToDispose )
						fontToDispose.Dispose();

					return this.DayOfWeek.ShortDescriptionResolved;
				}

				// Every return path disposes the created font before leaving.
				if ( null != fontToDispose )
					fontToDispose.Dispose();

				// Last fallback is the first character of the long name; this assumes a non-empty
				// long description.
				return this.DayOfWeek.LongDescriptionResolved.Substring( 0, 1 );
			}
			else if ( control.DayOfWeekHeaderDisplayStyle == DayDisplayStyleEnum.Full )
				return this.DayOfWeek.LongDescriptionResolved;
			else if ( control.DayOfWeekHeaderDisplayStyle == DayDisplayStyleEnum.Medium )
				return this.DayOfWeek.ShortDescriptionResolved;
			else if ( control.DayOfWeekHeaderDisplayStyle == DayDisplayStyleEnum.Short )
				return this.DayOfWeek.ShortDescriptionResolved.Substring(0, 1);

			// Shouldn't get here
			//
			return "";
		}

			#endregion GetDisplayString

			#region GetCompressedDisplayString

		/// <summary>
		/// Returns the string used to display the compressed day of week header
		/// </summary>
		/// <returns>The combined Saturday/Sunday header text</returns>
		private string GetCompressedDisplayString()
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			// Repeats the caller's test, so any other caller gets an empty string.
			if ( control.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed &&
				this.DayOfWeek.DayOfTheWeek == DayOfWeekEnum.Saturday )
			{
				string s = control.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Saturday].ShortDescriptionResolved;
				s += "/";
				s += control.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Sunday].ShortDescriptionResolved;

				return s;
			}

			return "";
		}

			#endregion GetCompressedDisplayString

			#region GetWidthOfWidestDayOfWeek

		/// <summary>
		/// Returns the width of the widest day of week header based on the font
		/// </summary>
		/// <param name="font">The font</param>
		/// <param name="shortDesc">Supplies parameter for whether or not short or long descriptions should be used</param>
		/// <returns>The width of the widest visible day of week description</returns>
		private int GetWidthOfWidestDayOfWeek( Font font, bool shortDesc )
		{
			Graphics g;
		
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
		    // A reference Graphics is created and disposed here, while measuring goes through
		    // control.MeasureString.
		    g = Infragistics.Win.DrawUtility.CreateReferenceGraphics(control);

			int widestSize = 0;
			// Covers all seven DayOfWeekEnum values from 0 to 6, skipping missing or hidden days.
			for ( int i = 0; i < 7; i++ )
			{
				DayOfWeek dayOfWeek = control.CalendarInfo.DaysOfWeek[(DayOfWeekEnum)i];

				if ( dayOfWeek == null || !dayOfWeek.Visible )
					continue;

				String s;

				if ( shortDesc )
					s = dayOfWeek.ShortDescriptionResolved;
				else
					s = dayOfWeek.LongDescriptionResolved;

				Size sz = control.MeasureString( s, dayOfWeek );
				// Widths are compared with the font set on each day, not with the font passed in.
				if ( sz.Width > widestSize )
					widestSize = control.MeasureString( s, dayOfWeek ).Width;
			}

			g.Dispose();

			return widestSize;
		}

			#endregion GetWidthOfWidestDayOfWeek
		
			#region GetBorderSides
		
		/// <summary>
		/// Gets the border sides of this element.  The return value specifies which sides
		/// should be drawn.
		/// </summary>
		/// <returns>The values specifying which sides to draw.</returns>
		private Border3DSide GetBorderSides()
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			DayOfWeekHeaderAreaUIElement dayOfWeekHeaderAreaUIElement = (DayOfWeekHeaderAreaUIElement)this.Parent;

			Border3DSide borderSides = Border3DSide.All;
		
			if(!dayOfWeekHeaderAreaUIElement.CanMergeAdjacentBorders() )
				return borderSides;

			// The first header drops its left side when the control draws its own border, to avoid
			// doubling it.
			if (  ( this.visiblePosition == 0 ) && ( control.BorderStyle != UIElementBorderStyle.None) )
				borderSides &= ~Border3DSide.Left;

			// turn off right sides always, since we're etching them,
			// and need to draw the entire thing in one call

			borderSides &= ~Border3DSide.Right;

			// determine whether we need total border for day of week element, or just topside

			if ( control.BorderStyle != UIElementBorderStyle.None )
				borderSides &= ~Border3DSide.Top;
			
			return borderSides;
		}

			#endregion GetBorderSides

		#endregion Private Methods
	}
}
