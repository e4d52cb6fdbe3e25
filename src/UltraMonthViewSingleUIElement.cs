using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Summary description for UltraMonthViewSingleUIElement.
	/// </summary>
	public class UltraMonthViewSingleUIElement : ControlUIElementBase
	{
		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="ultraMonthViewSingle">Control that this UI element represents.</param>
		public UltraMonthViewSingleUIElement(UltraMonthViewSingle ultraMonthViewSingle) : base(ultraMonthViewSingle, ultraMonthViewSingle)
		{
		}
		#endregion // Constructor

		#region MousePan
        /// <summary>
		/// Returns true if the element positions its children vertically.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the element positions its children vertically, then a vertical mouse wheel pans the 
		/// display vertically.</p>
		/// </remarks>
		protected override bool SupportsVerticalMousePanning { get { return true; } }

		/// <summary>
		/// Called to pan vertically using the mouse.
		/// </summary>
		/// <param name="delta">The number of notches the user moved the wheel. Negative for 
		/// pan down, positive for pan up.</param>
		protected override void OnMousePanVertical( int delta )
		{
			// A zero delta returns before the control is used, so no scroll happens and no event
			// is raised.
			UltraMonthViewSingle ultraMonthViewSingle = ( this.Control ) as UltraMonthViewSingle;
			if ( delta == 0 )
				return;
			
			// Negative deltas scroll down. The direction is passed on separately, so valueChange
			// always stays positive.
			bool decrement = delta < 0;
			int valueChange = ultraMonthViewSingle.ScrollChangeSmall;
			ScrollEventType eventChange = ScrollEventType.SmallIncrement;

			if ( decrement )
				eventChange = ScrollEventType.SmallDecrement;
			else
				eventChange = ScrollEventType.SmallIncrement;

			// Mouse wheel scrolling should use large increments when a large value is passed in.
			//
			if ( Math.Abs( delta ) > 200 )
			{
				// For large deltas the step scales with the wheel size. For example, a small
				// change of 1 and a delta of 300 give 1 * 300 / 100 = 3. A step equal to the large
				// change reports a large increment or decrement, and a bigger step reports
				// ThumbTrack. Deltas of 200 or less always make one small step.
				valueChange = ultraMonthViewSingle.ScrollChangeSmall * Math.Abs( delta ) / 100;

				if ( valueChange == ultraMonthViewSingle.ScrollChangeLarge)
				{
					if ( decrement )
						eventChange = ScrollEventType.LargeDecrement;
					else
						eventChange = ScrollEventType.LargeIncrement;
				} 
				else if ( valueChange > ultraMonthViewSingle.ScrollChangeLarge)
					eventChange = ScrollEventType.ThumbTrack;
			}

			ultraMonthViewSingle.ScrollControl( valueChange, decrement, eventChange, true );
		}
		#endregion // MousePan

		#region BorderStyle

		/// <summary>
		/// returns the border style for this UIElement
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraMonthViewSingle ctl = (UltraMonthViewSingle)this.Control;

				return ctl.GetResolvedBorderStyle();
			}
		}
		#endregion BorderStyle

		#region CurrentState

		/// <summary>
		/// returns the current state of the control
		/// </summary>
		protected override long CurrentState 
		{
			get
			{
				UltraMonthViewSingle ctl = (UltraMonthViewSingle)this.Control;
				return (int)ctl.CurrentState;
			}
		}
		#endregion CurrentState

		#region KeyMappings
		/// <summary>
		/// returns the keyboard mappings
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get
			{
				UltraMonthViewSingle ctl = (UltraMonthViewSingle)this.Control;
				return ctl.KeyActionMappings;
			}
		}
		#endregion KeyMappings

		#region PerformKeyAction
		/// <summary>
		/// executes the specified keyaction
		/// </summary>
		/// <param name="actionCode">keyaction</param>
		/// <param name="shiftKeyDown">shift key</param>
		/// <param name="ctlKeyDown">control key</param>
		protected override bool PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			UltraMonthViewSingle ctl = (UltraMonthViewSingle)this.Control;
			ctl.PerformKeyAction(actionCode, shiftKeyDown, ctlKeyDown);
			return true;
		}
		#endregion PerformKeyAction

		#region BorderSides
		/// <summary>
		/// returns the border sides to be drawn
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return Border3DSide.All;
			}
		}
		#endregion BorderSides

		#region ChildElementArrayCapacity

		/// <summary>
		/// Gets the initial capacity of the ChildElements collection.
		/// </summary>
		protected override int ChildElementArrayCapacity
		{
			get { return 10; }
		}

		#endregion //ChildElementArrayCapacity

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Root layout order: the day-of-week header band across the top, the scrollbar at the
			// right, the week numbers at the left under the header, then the month area filling
			// what is left.
			int headerHeight = 0;

			UltraMonthViewSingle month = (UltraMonthViewSingle)this.Control;

			Infragistics.Win.UltraWinSchedule.MonthViewSingle.PreWeekAreaUIElement weekElement = null;

			// Store the old ChildElements and create a new collection.
			//
			UIElementsCollection oldElements = this.childElementsCollection;

			if ( null != this.childElementsCollection )
			{
				childElementsCollection = null;
			}

			// With no visible weeks or days the old children are dropped and nothing is laid out.
			if( month.VisibleWeeks < 1 || month.GetNumberOfVisibleDays() == 0 )
				return;

			if( month.DayOfWeekHeadersVisible )
			{
				Rectangle r = this.AddDayOfWeekHeaderAreaUIElement(oldElements);
				headerHeight = r.Height;
			}

			// Only configure the scrollbar if its visible
			//
			Rectangle rectScrollbar = new Rectangle();
			if ( month.ScrollbarVisible )
				rectScrollbar = this.ConfigureScrollbar( ) ;

			{
				if ( month.WeekNumbersVisible )
				{
					// Add the week numbers ui element to the control's collection of UI
					// elements.
					//
					int heightWithoutHeader = this.RectInsideBorders.Height - headerHeight;
					// The week number column sits under the header, so its height is the inner
					// height minus the header height.
					int weekNumberWidth = month.GetPreWeekAreaWidth();
					Rectangle rect = new Rectangle( this.RectInsideBorders.Left, this.RectInsideBorders.Top + headerHeight, 
						weekNumberWidth, heightWithoutHeader );
					weekElement = this.CreatePreWeekAreaUIElement(oldElements, rect);
				}
			}

			int weekElementWidth = 0;

			if(weekElement != null)
				weekElementWidth = weekElement.Rect.Width;

			{
				// The month area's width is what remains after the week number column and the
				// scrollbar. For example, 300 inner width minus 20 for week numbers minus 17 for
				// the scrollbar leaves 263.
				Rectangle rect = new Rectangle( this.RectInsideBorders.Left + weekElementWidth, 
					this.RectInsideBorders.Top + headerHeight, 
					this.RectInsideBorders.Width - rectScrollbar.Width - weekElementWidth, 
					this.RectInsideBorders.Height - headerHeight );          
				this.CreateMonthAreaUIElement(oldElements, rect);

				// Only configure the scrollbar if its visible
				//
				if ( month.ScrollbarVisible )
				{
					rect = rectScrollbar;
					this.CreateScrollbarUIElement(oldElements, rect);
				}
			}
		}
		#endregion PositionChildElements

		#region Cursor
		/// <summary>
		/// returns the mouse cursor
		/// </summary>
		public override Cursor Cursor 
		{
			get
			{
				UltraMonthViewSingleBase ctl = (UltraMonthViewSingleBase)this.Control;
				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.Cursor;
				ctl.ResolveControlAppearance(ref appData, ref flags);

				if ( appData.Cursor != null )
					return appData.Cursor;

				return Cursors.Default;
			}
		}
		#endregion Cursor

		#region ClipChildren

		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		#endregion ClipChildren

		#region ConfigureScrollbar

		/// <summary>
		/// Only computes the scrollbar rectangle: a full-height strip on the right edge whose width
		/// is the control's scrollbar width.
		/// </summary>
		private Rectangle ConfigureScrollbar( )
		{
			UltraMonthViewSingle month = (UltraMonthViewSingle)this.Control;

			int left = this.RectInsideBorders.Left + ( this.RectInsideBorders.Width - 
				this.UltraMonthViewSingle.GetScrollbarWidth() );
			int top = this.RectInsideBorders.Top;

			Rectangle rect = new Rectangle( left, top, month.GetScrollbarWidth(),
				this.RectInsideBorders.Height );

			return rect;

		}
		#endregion ConfigureScrollbar

		#region AddDayOfWeekHeaderAreaUIElement
		/// <summary>
		/// The header width leaves out the scrollbar when it is visible, so the scrollbar spans the
		/// full height beside the header.
		/// </summary>
		private Rectangle AddDayOfWeekHeaderAreaUIElement( UIElementsCollection oldElements )
		{
			UltraMonthViewSingle month = (UltraMonthViewSingle)this.Control;
			Rectangle rectHeader = this.UltraMonthViewSingle.GetGenericHeaderRect();
			int headerHeight = rectHeader.Height;

			// Calculate the width.
			//
			int width = this.ControlElement.RectInsideBorders.Width;
			if ( this.UltraMonthViewSingle.ScrollbarVisible )
				width = width - this.UltraMonthViewSingle.GetScrollbarWidth();

			Rectangle rect = new Rectangle( this.RectInsideBorders.Left, this.RectInsideBorders.Top, width, headerHeight );

			this.CreateDayOfWeekHeaderAreaUIElement(oldElements, rect);

			return rect;
		}
		#endregion AddDayOfWeekHeaderAreaUIElement

		/// <summary>
		/// Each Create method reuses an element of the same type from the previous layout when one
		/// exists, so state held by existing elements carries over between layouts.
		/// </summary>
		private Infragistics.Win.UltraWinSchedule.MonthViewSingle.PreWeekAreaUIElement CreatePreWeekAreaUIElement( UIElementsCollection oldElements, Rectangle rect)
		{
			Infragistics.Win.UltraWinSchedule.MonthViewSingle.PreWeekAreaUIElement element = 
				(Infragistics.Win.UltraWinSchedule.MonthViewSingle.PreWeekAreaUIElement)UIElement.ExtractExistingElement( 
				oldElements, typeof(Infragistics.Win.UltraWinSchedule.MonthViewSingle.PreWeekAreaUIElement), true );

			// if none was found then create a new element
			if ( null == element )
			{
				element = new Infragistics.Win.UltraWinSchedule.MonthViewSingle.PreWeekAreaUIElement( this );
			}

			// set the element's rect
			element.Rect = rect;

            // Add element to the control's UI element collection.
			this.ChildElements.Add( element );

			return element;
		}

		private void CreateDayOfWeekHeaderAreaUIElement( UIElementsCollection oldElements, Rectangle rect )
		{
			Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayOfWeekHeaderAreaUIElement element = 
				(Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayOfWeekHeaderAreaUIElement)UIElement.ExtractExistingElement( 
				oldElements, typeof(Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayOfWeekHeaderAreaUIElement), true );

			// If none was found then create a new element.
			//
			if ( null == element )
			{
				element = new Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayOfWeekHeaderAreaUIElement( this );
			}

			// Set the element's rect.
			element.Rect = rect;

            // Add element to the control's UI element collection.
			this.ChildElements.Add( element );
		}

		private void CreateScrollbarUIElement( UIElementsCollection oldElements, Rectangle rect )
		{
			Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement element = 
				(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)UIElement.ExtractExistingElement( 
				oldElements, typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement), true );

			// if none was found then create a new element
			if ( null == element )
			{
				element = new Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement(this, this.UltraMonthViewSingle.scrollBar);
			}

			// set the element's rect
			element.Rect = rect;

            // Add element to the control's UI element collection.
			this.ChildElements.Add( element );
		}

		private void CreateMonthAreaUIElement( UIElementsCollection oldElements, Rectangle rect )
		{
			Infragistics.Win.UltraWinSchedule.MonthViewSingle.MonthAreaUIElement element = 
				(Infragistics.Win.UltraWinSchedule.MonthViewSingle.MonthAreaUIElement)UIElement.ExtractExistingElement( 
				oldElements, typeof(Infragistics.Win.UltraWinSchedule.MonthViewSingle.MonthAreaUIElement), true );

			// if none was found then create a new element
			if ( null == element )
			{
				element = new Infragistics.Win.UltraWinSchedule.MonthViewSingle.MonthAreaUIElement( this );
			}

			// set the element's rect
			element.Rect = rect;

            // Add element to the control's UI element collection.
			this.ChildElements.Add( element );
		}

		/// <summary>
		/// returns the ultramonthcalendare that owns this element
		/// </summary>
		public UltraMonthViewSingle UltraMonthViewSingle
		{
			get 
			{
				return (UltraMonthViewSingle)this.Control;
			}
		}

		#region InitAppearance
		/// <summary>
		/// initializes the appearance data
		/// </summary>
		/// <param name="appearance">append appearance data</param>
		/// <param name="requestedProps">requested appearance props</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraMonthViewSingle ctl = (UltraMonthViewSingle)this.Control;
			ctl.ResolveControlAppearance(ref appearance, ref requestedProps);
		}
		#endregion InitAppearance		
	}
}
