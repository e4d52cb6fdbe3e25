using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Base of the activity elements of the month and week views. An appointment shown by one
	/// can be dragged to another day, and resized by its left or right edge.
	/// </summary>
	public class ResizableMultiDayActivityUIElement : UIElement
	{
		#region Constants

		/// <summary>Width of the band at each edge that resizes the activity.</summary>
		internal const int AdjustableAreaWidth = 4;

		#endregion // Constants

		#region Member Variables

		private bool isRightResize;
		private bool isLeftResize;
		private bool isEdgeResizing;
		private bool isDragging;
		private DateTime dragStartDate;
		private DateTime dragLastDate;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public ResizableMultiDayActivityUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>True while the right edge is being dragged.</summary>
		protected bool IsRightResize
		{
			get { return this.isRightResize; }
			set { this.isRightResize = value; }
		}

		/// <summary>True while the left edge is being dragged.</summary>
		protected bool IsLeftResize
		{
			get { return this.isLeftResize; }
			set { this.isLeftResize = value; }
		}

		/// <summary>The appointment this element shows, or null for another kind of activity.</summary>
		internal Appointment ActivityAppointment
		{
			get { return this.PrimaryContext as Appointment; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns true when the point lies in the band at the right edge.
		/// </summary>
		protected bool PointInRightAdjustableArea( Point point )
		{
			Rectangle rect = this.Rect;
			return point.X >= rect.Right - AdjustableAreaWidth && point.X <= rect.Right &&
				point.Y >= rect.Top && point.Y <= rect.Bottom;
		}

		/// <summary>
		/// Returns the date of the day under a point of the control, or DateTime.MinValue.
		/// </summary>
		internal DateTime GetDateFromPoint( int x, int y )
		{
			Control control = this.Control;

			if ( control is UltraMonthViewSingle )
			{
				DayUIElement day = ( (UltraMonthViewSingle)control ).GetDayUIElementFromPoint( x, y );
				return day != null ? day.Date.Date : DateTime.MinValue;
			}

			// Other views (the week view) find their day element by its Day context.
			UIElement element = ( (UltraScheduleControlBase)control ).GetControlUIElement().ElementFromPoint( new Point( x, y ) );
			Day dayObject = element != null ? element.GetContext( typeof( Day ) ) as Day : null;
			return dayObject != null ? dayObject.Date.Date : DateTime.MinValue;
		}

		#endregion // Methods

		#region Base Class Overrides

		/// <summary>
		/// The cursor shows a resize arrow over the adjustable edges.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				if ( this.Adjustable && this.Control != null )
				{
					Point point = this.Control.PointToClient( Cursor.Position );
					Rectangle rect = this.Rect;
					if ( rect.Contains( point ) && ( point.X < rect.Left + AdjustableAreaWidth || point.X >= rect.Right - AdjustableAreaWidth ) )
						return Cursors.SizeWE;
				}

				return base.Cursor;
			}
		}

		/// <summary>
		/// A press on an edge starts a resize; a press elsewhere selects the appointment and starts
		/// dragging it to another day.
		/// </summary>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			Appointment appointment = this.ActivityAppointment;
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;

			if ( e.Button != MouseButtons.Left || appointment == null || control == null )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// The control has selected the appointment already; a locked one stays where it is.
			if ( appointment.Locked )
				return true;

			captureMouseForElement = this;

			if ( adjustableArea )
			{
				this.isEdgeResizing = true;
				this.IsRightResize = this.PointInRightAdjustableArea( new Point( e.X, e.Y ) );
				this.IsLeftResize = !this.IsRightResize;
				return true;
			}

			this.isDragging = true;
			control.isDraggingActivity = true;
			this.dragStartDate = this.GetDateFromPoint( e.X, e.Y );
			this.dragLastDate = this.dragStartDate;
			return true;
		}

		/// <summary>
		/// While an edge is dragged, the appointment's start or end moves to the day under the mouse.
		/// While the appointment is dragged, the day under the mouse is kept for the drop.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			Appointment appointment = this.ActivityAppointment;
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;

			if ( appointment == null || control == null )
			{
				base.OnMouseMove( e );
				return;
			}

			DateTime date = this.GetDateFromPoint( e.X, e.Y );

			if ( this.isDragging )
			{
				if ( date != DateTime.MinValue )
					this.dragLastDate = date;

				return;
			}

			if ( !this.isEdgeResizing || date == DateTime.MinValue )
				return;

			if ( this.IsRightResize )
			{
				// The appointment ends on the day under the mouse, never before it starts.
				if ( date < appointment.StartDateTime.Date )
					return;

				DateTime end = date.Add( appointment.EndDateTime.TimeOfDay );
				if ( appointment.EndDateTime.TimeOfDay == TimeSpan.Zero && appointment.EndDateTime > appointment.StartDateTime )
					end = date.AddDays( 1 );

				if ( end != appointment.EndDateTime )
					appointment.EndDateTime = end;
			}
			else
			{
				DateTime lastDay = appointment.EndDateTime.TimeOfDay == TimeSpan.Zero ? appointment.EndDateTime.Date.AddDays( -1 ) : appointment.EndDateTime.Date;
				if ( date > lastDay )
					return;

				DateTime start = date.Add( appointment.StartDateTime.TimeOfDay );
				if ( start != appointment.StartDateTime )
					appointment.StartDateTime = start;
			}
		}

		/// <summary>
		/// Ends a resize, or drops a dragged appointment on the day under the mouse (keeping its times).
		/// </summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			Appointment appointment = this.ActivityAppointment;
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;

			if ( this.isEdgeResizing )
			{
				this.isEdgeResizing = false;
				this.IsLeftResize = false;
				this.IsRightResize = false;
				return true;
			}

			if ( this.isDragging && appointment != null && control != null )
			{
				this.isDragging = false;
				control.isDraggingActivity = false;

				DateTime date = this.GetDateFromPoint( e.X, e.Y );
				if ( date == DateTime.MinValue )
					date = this.dragLastDate;

				if ( date != DateTime.MinValue && this.dragStartDate != DateTime.MinValue && date != this.dragStartDate )
					appointment.OffsetStartTime( date - this.dragStartDate );

				return true;
			}

			return base.OnMouseUp( e );
		}

		#endregion // Base Class Overrides
	}
}
