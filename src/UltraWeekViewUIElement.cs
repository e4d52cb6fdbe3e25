using System;
using System.Drawing;
using Infragistics.Win;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule.WeekView;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The control UIElement of the week view control.
	/// </summary>
	public class UltraWeekViewUIElement : ControlUIElementBase
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ultraWeekView">The week view control this element belongs to.</param>
        public UltraWeekViewUIElement(UltraWeekView ultraWeekView)
            :
            base(ultraWeekView, ultraWeekView)
        {
        }

		/// <summary>
		/// Returns true if the control supports mouse-panning while in the 'Pan Mode'. Allows for adding mouse-panning support to your control.
		/// </summary>
		protected override bool SupportsVerticalMousePanning
		{
			get { return true; }
		}

		/// <summary>
		/// Scrolls the control when the mouse is panned vertically.
		/// </summary>
		/// <param name="delta">The amount panned.</param>
		protected override void OnMousePanVertical(int delta)
		{
			// If the wheel did not get scrolled at all, just return. Although this should never really
			// happen, we have it here just to make sure.
			if (delta == 0)
				return;

			// The control is assumed to derive from UltraMonthViewSingleBase. If it does not, the
			// `as` cast yields null and the next call throws.
			UltraMonthViewSingleBase monthView = this.Control as UltraMonthViewSingleBase;

			// A negative delta means the mouse panned down, so the control scrolls one small
			// change downward. Any non-zero magnitude scrolls the same single step.
			bool scroll1LineDown = delta < 0;
			monthView.ScrollControl(monthView.ScrollChangeSmall, scroll1LineDown,
				scroll1LineDown ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement, true);
		}

		/// <summary>
		/// Returns the BorderStyle of the control.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{ 
				UltraWeekView weekView = (UltraWeekView)this.Control;
				return weekView.GetResolvedBorderStyle();
			}
		}

		/// <summary>
		/// Returns the current state of the calendar control. This is used by the key action handling to 
		/// determine what actions should be performed.
		/// </summary>
		protected override long CurrentState
		{
			get 
			{ 
                UltraWeekView weekView = (UltraWeekView)Control;

				// The state value is narrowed through int before it is widened to long, so any
				// state flags above bit 31 would be lost.
				return (int)weekView.CurrentState;
			}
		}

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.UltraWinSchedule.WeekView.KeyActionMappings"/> which are used to 
		/// determine the actions to perform given a certain KeyData combination.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get 
			{ 
				UltraWeekView weekView = (UltraWeekView)Control;
				return weekView.KeyActionMappings;
			}
		}

		/// <summary>
		/// Performs the action specified  by the KeyActionMapping handling methods.
		/// </summary>
		/// <param name="actionCode">Enum conatining the action to perform.</param>
		/// <param name="ctlKeyDown">True if the control key was down when the shortcut combination was pressed.</param>
		/// <param name="shiftKeyDown">True if the shift key was down when the shortcut combination was pressed.</param>
		/// <returns>True if the key action was performed succesffully by the control, false otherwise.</returns>
		protected override bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			UltraWeekView weekView = (UltraWeekView)Control;
			weekView.PerformKeyAction( actionCode, shiftKeyDown, ctlKeyDown );
			// This always reports success, even if the control performed no action for this code.
			return true;
		}

		/// <summary>
		/// Returns the border sides for the control.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get { return Border3DSide.All; }
		}

		/// <summary>
		/// Returns the initial capacity of the childElementsCollection on the ControlUIElement.
		/// </summary>
		protected override int ChildElementArrayCapacity
		{
			get
			{
				int arrayCapacity = 10;

				return arrayCapacity;
			}
		}

		/// <summary>
		/// Positions element's children.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;

			// Save old elements
			UIElementsCollection oldElements = this.childElementsCollection;
			
			// null out the child elements collection so the child elements
			// can get re-created
			if (this.childElementsCollection != null)
				this.childElementsCollection = null;

			// Configure scrollbar UIElement
			Rectangle scrollbarRect = new Rectangle();
			// When the scrollbar is hidden, the empty rectangle has a width of 0, so the week area
			// gets the full inner width.
			if (weekView.ScrollbarVisible)
				scrollbarRect = this.ConfigureScrollbar();

			// Configure week area UIElement
			Rectangle weekAreaRect = new Rectangle(this.RectInsideBorders.Left, this.RectInsideBorders.Top,
				this.RectInsideBorders.Width - scrollbarRect.Width, this.RectInsideBorders.Height);
			// The week area is added before the scrollbar, which fixes their order in the child
			// collection. Both are pulled from the old elements so they can be reused instead of
			// reallocated.
			this.CreateWeekAreaUIElement(oldElements, weekAreaRect);
			
			// Create scrollbar UIElement if it is visible
			if (weekView.ScrollbarVisible)
				this.CreateScrollbarUIElement(oldElements, scrollbarRect);
		}

		/// <summary>
		/// Gets the cursor that should be used for this element.
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
                UltraMonthViewSingleBase monthView = (UltraMonthViewSingleBase)this.Control;
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;
				monthView.ResolveControlAppearance(ref appearance, ref requestedProps);
				// Falls back to the default cursor when the resolved appearance does not set one.
				if (appearance.Cursor != null)
					return appearance.Cursor;

				return Cursors.Default;
			}
		}

		/// <summary>
		/// Returns true if the UIElements of the scrollable region should be clipped.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		/// <summary>
		/// The scrollbar is pinned to the right inside edge at its full height. For example, with
		/// an inner Left of 2, a Width of 300 and a scrollbar width of 17, it sits at x = 285.
		/// </summary>
		private Rectangle ConfigureScrollbar()
		{
			// Cast the control to the proper type
			UltraWeekView weekView = (UltraWeekView)this.Control;

			// Set the rect to the size and position it should be positioned
			int left = this.RectInsideBorders.Left + (this.RectInsideBorders.Width - weekView.GetScrollbarWidth());
			int top = this.RectInsideBorders.Top;
			int width = weekView.GetScrollbarWidth();
			int height = this.RectInsideBorders.Height;

			return new Rectangle(left, top, width, height);
		}

		private WeekAreaUIElement CreateWeekAreaUIElement(UIElementsCollection oldElements, Rectangle rect)
		{
			// Cast the control to the correct type
			UltraWeekView weekView = (UltraWeekView)this.Control;

			// Try and steal an old UIElement so positioning of child elements is faster
			WeekAreaUIElement weekAreaElement = (WeekAreaUIElement)UIElement.ExtractExistingElement(oldElements, typeof(WeekAreaUIElement), true);

			// Cache week
			Week week = weekView.VisibleWeek;

			if (weekAreaElement == null)
			{
				weekAreaElement = new WeekAreaUIElement(this, week);
				weekAreaElement.Rect = rect;
			}
			else
			{
				// A reused element is given the new week and rect, and its cached grid dimensions
				// are reset.
				weekAreaElement.ReInitializeElement(week, rect);
			}

			// add the week area element
			this.ChildElements.Add(weekAreaElement);

			return weekAreaElement;
		}

		private void CreateScrollbarUIElement(UIElementsCollection oldElements, Rectangle rect)
		{
			// Try and steal an old UIElement so positioning of child elements is faster
			ScrollBarUIElement scrollbarUIElement = (ScrollBarUIElement)UIElement.ExtractExistingElement(oldElements, typeof(ScrollBarUIElement), true);

			if (scrollbarUIElement == null)
				scrollbarUIElement = new ScrollBarUIElement(this, ((UltraWeekView)this.Control).scrollBar);

			scrollbarUIElement.Rect = rect;
			this.ChildElements.Add(scrollbarUIElement);
		}

		/// <summary>
		/// Initializes the passed in appearance data structure from the control's appearance.
		/// </summary>
		/// <param name="appearance">The appearance structure to initialize.</param>
		/// <param name="requestedProps">The appearance properties to resolve.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraWeekView weekView = (UltraWeekView)this.Control;
            weekView.ResolveControlAppearance(ref appearance, ref requestedProps);
        }
	}
}
