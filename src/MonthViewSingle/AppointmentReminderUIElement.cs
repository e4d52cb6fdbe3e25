using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The reminder (alarm) image of an appointment.
	/// </summary>
	public class AppointmentReminderUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The element showing the appointment's subject.</param>
		/// <param name="appointment">The appointment.</param>
		public AppointmentReminderUIElement( UIElement parent, Appointment appointment ) : base( parent )
		{
			this.PrimaryContext = appointment;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The appointment whose reminder is shown.</summary>
		public Appointment Appointment
		{
			get { return (Appointment)this.PrimaryContext; }
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>Only the image is drawn.</summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws the appointment's alarm image.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Image image = this.Appointment.calendarAlarmImage;
			if ( image != null && this.Rect.Width > 0 && this.Rect.Height > 0 )
				drawParams.Graphics.DrawImage( image, this.Rect );
		}

		#endregion // Base Class Overrides
	}
}
