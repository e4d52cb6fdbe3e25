using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule.DayView;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The root element of <see cref="UltraDayView"/>. It lays out the day headers at the top, the all-day
	/// area under them, the time slot descriptors at the left, the day columns and the scroll bar at the
	/// right, and hands the mouse presses in the view to the control.
	/// </summary>
	public class UltraDayViewUIElement : ControlUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dayView">Control that this UI element represents.</param>
		public UltraDayViewUIElement(UltraDayView dayView) : base(dayView, dayView)
		{
		}

		#endregion // Constructor

		#region Properties

		private UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}

		/// <summary>
		/// The control has a one pixel frame.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		/// <summary>
		/// The areas are clipped to the control.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		#endregion // Properties

		#region InitAppearance

		/// <summary>
		/// The control's appearance, on the control colour.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ( this.DayView.HasAppearance )
				this.DayView.Appearance.MergeData(ref appearance, ref requestedProps);

			UltraMonthViewSingleBase.ApplyColors(ref appearance, ref requestedProps, SystemColors.Control, Color.Empty, Color.Empty);
		}

		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Lays out the heading area, the all-day area, the time slot descriptors, the day area and the scroll bar.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraDayView dayView = this.DayView;
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			// The rows of the all-day area decide its height, and with it how many slots fit.
			dayView.AllDayEventManager.Refresh();
			dayView.VerifyFirstVisibleTimeSlotIndex();

			Rectangle inside = this.RectInsideBorders;
			int descriptorWidth = dayView.TimeSlotDescriptorAreaMetrics.Width;
			int left = inside.X + descriptorWidth;
			int width = dayView.DayAreaWidth;
			int headingHeight = dayView.HeadingHeight;
			int allDayHeight = dayView.AllDayEventManager.AreaHeight;
			int top = inside.Y + headingHeight + allDayHeight;
			int height = Math.Max(0, inside.Bottom - top);

			this.AddElement(oldElements, typeof(HeadingAreaUIElement), new Rectangle(left, inside.Y, width, headingHeight));
			this.AddElement(oldElements, typeof(AllDayEventAreaUIElement), new Rectangle(left, inside.Y + headingHeight, width, allDayHeight));
			this.AddElement(oldElements, typeof(TimeSlotDescriptorAreaUIElement), new Rectangle(inside.X, top, descriptorWidth, height));
			this.AddElement(oldElements, typeof(DayAreaUIElement), new Rectangle(left, top, width, height));
			this.AddElement(oldElements, typeof(ScrollBarUIElement), new Rectangle(inside.Right - dayView.ScrollBarWidth, top, dayView.ScrollBarWidth, height));
		}

		/// <summary>
		/// Reuses the old element of the type (or creates one) and places it.
		/// </summary>
		private void AddElement(UIElementsCollection oldElements, Type type, Rectangle rect)
		{
			UIElement element = UIElement.ExtractExistingElement(oldElements, type, true);
			if ( element == null )
			{
				if ( type == typeof(HeadingAreaUIElement) )
					element = new HeadingAreaUIElement(this);
				else if ( type == typeof(AllDayEventAreaUIElement) )
					element = new AllDayEventAreaUIElement(this);
				else if ( type == typeof(TimeSlotDescriptorAreaUIElement) )
					element = new TimeSlotDescriptorAreaUIElement(this);
				else if ( type == typeof(DayAreaUIElement) )
					element = new DayAreaUIElement(this);
				else
					element = new ScrollBarUIElement(this, this.DayView.ScrollBarInfo);
			}

			element.Rect = rect;
			this.ChildElements.Add(element);
		}

		#endregion // PositionChildElements

		#region Mouse

		/// <summary>
		/// The wheel scrolls the time slots.
		/// </summary>
		protected override bool SupportsVerticalMousePanning
		{
			get { return true; }
		}

		/// <summary>
		/// Scrolls the time slots: a notch up shows earlier slots, a notch down later ones.
		/// </summary>
		/// <param name="delta">The wheel delta: negative pans down, positive up.</param>
		protected override void OnMousePanVertical(int delta)
		{
			if ( delta == 0 )
				return;

			int notches = delta / 120;
			if ( notches == 0 )
				notches = Math.Sign(delta);

			this.DayView.ScrollBy(-notches * Math.Max(1, SystemInformation.MouseWheelScrollLines));
		}

		/// <summary>
		/// A press in the view that no element handled: the control selects, starts a drag or a resize;
		/// this element then gets the moves and the release.
		/// </summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if ( !this.DayView.OnViewMouseDown(e, this.ElementFromPoint(e.Location)) )
				return false;

			captureMouseForElement = this;
			return true;
		}

		/// <summary>
		/// Hands the move to the control while this element has the mouse.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			this.DayView.OnViewMouseMove(e);
		}

		/// <summary>
		/// Hands the release to the control.
		/// </summary>
		protected override bool OnMouseUp(MouseEventArgs e)
		{
			this.DayView.OnViewMouseUp(e);
			return true;
		}

		#endregion // Mouse
	}
}
