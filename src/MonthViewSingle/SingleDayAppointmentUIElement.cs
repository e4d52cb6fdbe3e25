using System;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The UIElement for new Appointments (not MultiDay).
	/// </summary>
	public class SingleDayAppointmentUIElement : ResizableMultiDayActivityUIElement
	{
		private const int IMAGE_PAD = 2;


		// resizing info
		private bool isResizing = false;
		private ActivityDragInfo dragInfo = new ActivityDragInfo( );

		#region Constructor

		public SingleDayAppointmentUIElement(UIElement parent) : base(parent) 
		{
		}

		public SingleDayAppointmentUIElement(UIElement parent, Appointment appointment) : base(parent) 
		{
			// This is needed in all classes that derive directly from UIElement
			// This context is used by the FindPrimaryContext
			// method: do not delete.
			this.PrimaryContext = appointment;
		}

		#endregion Constructor

		#region Base class overrides

		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				return this.Appointment;
			}
		}

		/// <summary>
		/// The appointment is the primary context set by the constructor. An element built without
		/// one returns null here.
		/// </summary>
		public Appointment Appointment
		{
			get
				{
				return (Appointment)this.PrimaryContext;
				}
		}

		/// <summary>
		/// Only all-day appointments get a solid border; timed ones have none.
		/// </summary>
		public override UIElementBorderStyle BorderStyle	
		{
			get
			{
				if ( this.Appointment.AllDayEvent )
				{
					return UIElementBorderStyle.Solid;
				}
				else
				{
					return UIElementBorderStyle.None;
				}
			}
		}

		
		
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}
		
		
		protected override void PositionChildElements()
		{
			// Clear the existing child collection.
			// Note: Do not call the ClearChildElements() method because that
			// will cause the child elements to be put back in the cache
			// and we want to reuse the child elements the next time this
			// method is called. That is, we want to reposition, not recreate.
			//
			if ( null != this.childElementsCollection )
				this.childElementsCollection.Clear();

			// Add the items to our ChildElements collection.
			//
			this.AddChildUIElements();
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
            
            control.ResolveAppointmentAppearance(Appointment, ref appearance, ref requestedProps);
		}

		#endregion  Base class overrides

		#region ResiuzableUIElement

		/// <summary>
		/// Only unlocked all-day appointments can be stretched by dragging.
		/// </summary>
		public override bool Adjustable
		{
			get
			{
				// not if its locked or it's not an all-day event
				UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
				if ( this.Appointment.Locked || false == this.Appointment.AllDayEvent )
				{
					return false;
				}
                
                Point mouseLocation = Cursor.Position;
                mouseLocation = control.PointToClient(mouseLocation);
                
                return true;
			}
		}
		#endregion //ResizableUIElement

		private void AddChildUIElements()
		{
			// The layout is chosen by the parent type: the month-view day element gets the compact
			// layout, any other parent gets the week-view layout.
			if ( this.Parent.GetType() == typeof( DayUIElement ) )
				this.BuildMonthViewSingleAppt();
			else
				this.BuildWeekViewSingleAppt();

		}

		private void BuildMonthViewSingleAppt()
		{
			// A timed appointment shows its time range, then its subject.
			if ( false == this.Appointment.AllDayEvent )
			{
				SingleDayAppointmentTimeRangeUIElement timeRangeElement = new SingleDayAppointmentTimeRangeUIElement( this );
				SingleDayAppointmentSubjectUIElement subjectElement = new SingleDayAppointmentSubjectUIElement( this );
				int subjectLeft = timeRangeElement.Rect.Right + ((UltraMonthViewSingleBase)this.Control).GetAppointmentPaddingConst();
				subjectElement.Rect = new Rectangle( subjectLeft, RectInsideBorders.Y, RectInsideBorders.Right - subjectLeft, RectInsideBorders.Height );
				this.ChildElements.Add( timeRangeElement );
				this.ChildElements.Add( subjectElement );
				return;
			}

			Image appointamentTypeImage = this.Appointment.calendarTypeImage;

			int left = RectInsideBorders.X;
			int top = this.Rect.Y;
			int width = appointamentTypeImage.Width;
			int height = appointamentTypeImage.Height;

			ImageUIElement imageElement = new ImageUIElement( this, appointamentTypeImage );
			imageElement.Rect = new Rectangle( left, top, width, height );
			this.ChildElements.Add(imageElement);

			String displayText = this.Appointment.calendarDescription;
			TextUIElement textElement = new TextUIElement( this, displayText );

			// The text starts 2 pixels right of the type image and takes the rest of the inner
			// width.
			left = width + IMAGE_PAD;
			int newLeft = RectInsideBorders.X + left;
			textElement.Rect = new Rectangle( newLeft, RectInsideBorders.Y, RectInsideBorders.Width - left, RectInsideBorders.Height );
			this.ChildElements.Add( textElement );
		}

		private void BuildWeekViewSingleAppt()
		{
			Image recurringImage = this.Appointment.calendarRecurringImage;
			Image typeImage = this.Appointment.calendarTypeImage;
			Image alarmImage = this.Appointment.calendarAlarmImage;
			Image detailsImage = this.Appointment.calendarDetailsImage;
			Image privateImage = this.Appointment.calendarPrivateImage;

			int left = RectInsideBorders.X;
			int top = RectInsideBorders.Y;
			int width = typeImage.Width;
			int height = typeImage.Height;

			// A private image is shown on its own. Otherwise the type image comes first, followed
			// by the recurring, alarm and details images that are present.
			ImageList imageList = new ImageList();
			if (privateImage != null)
			{
				imageList.Images.Add(privateImage);
			}
			else
			{
				imageList.Images.Add(typeImage);
				if (recurringImage != null)
					imageList.Images.Add(recurringImage);
				if (alarmImage != null)
					imageList.Images.Add(alarmImage);
				if (detailsImage != null)
					imageList.Images.Add(detailsImage);
			}

			int i = 0;
			foreach( Image image in imageList.Images )
			{
				// Each image is offset by its index times the type image's width plus 2, and every
				// rectangle uses the type image's size.
				int newLeft = left + i * (width + IMAGE_PAD);
				int newTop = top + IMAGE_PAD;

				// Create new ImageUIElement and set its rect.
				ImageUIElement imageElement = new ImageUIElement( this, image );
				imageElement.Rect = new Rectangle( newLeft, newTop, width, height );
				this.ChildElements.Add(imageElement);

				i++;
			}

			// An empty override text means the start time is shown in the localized short format.
			string text = this.Appointment.timeOverrideText == string.Empty ? this.Appointment.StartDateTime.ToString(LocalizedShortTimeFormat) : this.Appointment.timeOverrideText;
			string displayText = text + " " + this.Appointment.calendarDescription;
			if ((this.Appointment.calendarLocation != null) && (this.Appointment.calendarLocation.Trim() != string.Empty))
			{
				displayText = displayText + " - " + this.Appointment.calendarLocation;
			}

			TextUIElement textElement = new TextUIElement( this, displayText );
			// Position text element to the right of the images.
			int imageListWidth = imageList.Images.Count  * (width + IMAGE_PAD);
			int textLeft = left + imageListWidth;
			textElement.Rect = new Rectangle( textLeft, this.RectInsideBorders.Y, this.RectInsideBorders.Width - imageListWidth, this.RectInsideBorders.Height );
			this.ChildElements.Add( textElement );
			imageList.Dispose();
		}	

		#region LocalizedShortTimeFormat

		/// <summary>
		/// Gives the short time pattern the same hour style and AM/PM designator usage as the long
		/// pattern. For example, a long pattern of "HH:mm:ss" and a short pattern of "h:mm tt" give
		/// "HH:mm ", because "h" becomes "HH" and "tt" is removed.
		/// </summary>
		public static string LocalizedShortTimeFormat
		{
			get 
			{
				string longTime = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
				string shortTime = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern;

				// Modify format with distinguished long specifiers.
				if ( longTime.IndexOf("HH") >= 0 )
				{
					shortTime = shortTime.Replace("hh", "HH");
					shortTime = shortTime.Replace("h", "HH");
				}
				else if (longTime.IndexOf("H") >= 0)
				{
					shortTime = shortTime.Replace("hh", "H");
					shortTime = shortTime.Replace("h", "H");
				}
				else if (longTime.IndexOf("hh") >= 0)
				{
					shortTime = shortTime.Replace("HH", "hh");
					shortTime = shortTime.Replace("H", "hh");
				}
				else if (longTime.IndexOf("h") >= 0)
				{
					shortTime = shortTime.Replace("HH", "h");
					shortTime = shortTime.Replace("H", "h");
				}

				// Remove time designator from short time if long time doesn't have it.
				if ( longTime.IndexOf("tt") < 0 && shortTime.IndexOf("tt") >= 0 )
				{
					shortTime = shortTime.Remove(shortTime.IndexOf("tt"), 2);
				}
				else if (longTime.IndexOf("t") < 0 && shortTime.IndexOf("t") >= 0 )
				{
					shortTime = shortTime.Remove(shortTime.IndexOf("t"), 1);
				}

				// Add time designator to short time if long time has it.
				if ( longTime.IndexOf("tt") >= 0 && shortTime.IndexOf("tt") < 0 )
				{
					shortTime += " tt";
				}
				else if (longTime.IndexOf("t") >= 0 && shortTime.IndexOf("t") < 0 )
				{
					shortTime += " t";
				}

				return shortTime;	
			}
			
		}

		#endregion //LocalizedShortTimeFormat

		private bool ShouldTimeRangeUIElementBeDrawn()
		{
			// do not draw for all-day appts
			if ( this.Appointment.AllDayEvent )
				return false;

			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

			// If the time display is set to none then don't draw a time range.
			if ( control.TimeDisplayStyle == TimeDisplayStyleEnum.None )
				return false;

			if ( control.TimeDisplayStyle != TimeDisplayStyleEnum.Clock )
			{
				// Make sure the appointment has enough room before returning true.
				Rectangle timeRange = this.RectInsideBorders;
				// Text mode needs the appointment to be more than twice as wide as the measured
				// time string.
				int minWidth = (control.MeasureString(GetTimeRangeDisplayString( false ), this).Width * 2);
				if ( timeRange.Width > minWidth )
					return true;
				else
					return false;
			}
			else
			{

				// Make sure the appointment has enough room before returning true.
				if ( this.RectInsideBorders.Width > (control.GetClockImageSizeConst() * 2) + 1 )
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Returns the time range in a string.
		/// ignoreControlProperties: ignores any control properties set. Always returns 0:00am-0:00pm formatted string.
		/// </summary>
		internal string GetTimeRangeDisplayString( bool ignoreControlProperties )
		{
			// With the system setting and control properties not ignored, the formatted start time
			// is returned, plus "-" and the end time when the end time is visible. Clock mode
			// returns an empty string unless control properties are ignored. Time24Hour uses
			// "HH:mm"; other styles use the AM/PM form.
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
			if ( !ignoreControlProperties && control.TimeDisplayStyle == TimeDisplayStyleEnum.UseSystemSetting )
			{
				if ( control.AppointmentEndTimeVisible )
				{
					return UltraScheduleControlBase.GetFormattedAppointmentTime(Appointment, false ) +
						"-" + UltraScheduleControlBase.GetFormattedAppointmentTime(Appointment, true );
				}
				else
				{
					return UltraScheduleControlBase.GetFormattedAppointmentTime( Appointment, false );
				}
			}

			string startTime = "";
			string endTime = "";
			string dash = "";
			bool use12hour = true;
			
			if ( ignoreControlProperties )
			{
				startTime = control.GetTimeWithAMPMDesignator( Appointment.StartDateTime, true );
				endTime = control.GetTimeWithAMPMDesignator( Appointment.EndDateTime, true );
				return startTime + "-" + endTime;
			}

			if ( control.TimeDisplayStyle == TimeDisplayStyleEnum.Clock )
			{
				return "";
			}
			else
			if ( control.TimeDisplayStyle == TimeDisplayStyleEnum.Time24Hour )
			{
				use12hour = false;
			}

			// set startTime
			if ( use12hour )
			{
				startTime = control.GetTimeWithAMPMDesignator( Appointment.StartDateTime, true );
			}
			else
			{
				DateTime dt = Appointment.StartDateTime;
				startTime = dt.ToString("HH:mm");
			}

			if ( control.AppointmentEndTimeVisible )
			{
				// set endTime
				if ( use12hour )
				{
					endTime = control.GetTimeWithAMPMDesignator( Appointment.EndDateTime, true );
				}
				else
				{
					endTime = Appointment.EndDateTime.ToString("HH:mm");
				}

				dash = "-";
			}

			return startTime + dash + endTime;
		}


		/// <summary>
		/// Returns a Rectangle in which the edit control can be drawn.
		/// </summary>
		internal Rectangle GetEditControlRect()
		{
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
			int left, top, width, height;

			// The edit area starts just after the subject child plus the default padding. If there
			// is no subject child, it starts after this element's left edge plus the padding. It
			// is inset 2 pixels at the top and bottom.
			left = this.Rect.Left + control.GetDefaultPaddingConst();
	
			for ( int i = 0; i < this.ChildElements.Count; i++ )
				if ( this.ChildElements[i] is SingleDayAppointmentSubjectUIElement )
				{
					SingleDayAppointmentSubjectUIElement ele = (SingleDayAppointmentSubjectUIElement)this.ChildElements[i];
					
					left = ele.Rect.Left + control.GetDefaultPaddingConst();
					
					break;
				}
			top = this.Rect.Top + 2;
			height = this.Rect.Height - 4;
			width = this.RectInsideBorders.Right - left;
			return new Rectangle(left,top,width,height);
		}

		#region Base class overrides

		/// <summary>
		/// Called when the left mouse button is pressed with the mouse pointer over the element.
		/// </summary>
		/// <param name="args">MouseEventArgs</param>
		/// <param name="adjustableArea">True if the left mouse button is down over the adjustable area of element.</param>
		/// <param name="captureMouseForElement">It's a way to capture mouse input for element</param>
		/// <returns>True if you don't want to pass the mouse down event along to the element's parent or false to keep processing it.</returns>
		protected override bool OnMouseDown(MouseEventArgs args, bool adjustableArea, ref UIElement captureMouseForElement)
		{	
			// A resize starts only with the left button over the adjustable area. The mouse is
			// captured so moves keep arriving here, and the edge being dragged is picked by
			// whether the press is in the right adjustable area.
			if( args.Button == System.Windows.Forms.MouseButtons.Left &&  adjustableArea)
			{	
				captureMouseForElement = this;
				
				// save off the image and appointment date
				//
				isResizing = true;
				UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
				DateTime mouseDateTime = this.Appointment.StartDateTime.Date;

				Point mousePoint = new Point( args.X, args.Y );

				if( PointInRightAdjustableArea(mousePoint) )
				{
					IsRightResize = true;
					IsLeftResize = false;
				}
				else
				{
					IsRightResize = false;                     
					IsLeftResize = true;
				}
				dragInfo.StartDragDate = mouseDateTime;
				dragInfo.LastDragDate = mouseDateTime;
				return true;
			}
			return base.OnMouseDown( args, adjustableArea, ref captureMouseForElement );
		}	
		
		/// <summary>
		/// Called when the mouse pointer hovers over the element.
		/// </summary>
		/// <param name="args">MouseEventArgs</param>
		protected override void OnMouseMove(MouseEventArgs args)
		{	
			if( isResizing )
			{				
				UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;
				
				// get the mouse position and datetime form pos
				DateTime dayDate;
				
				if( control is UltraMonthViewSingle )
				{
					DayUIElement day = ((UltraMonthViewSingle)control).GetDayUIElementFromPoint(args.X, args.Y);
					if ( null == day )
						return;
					dayDate = day.Date;
				}
				else
				{
					// MD week view
					Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement day = ((UltraWeekView)control).GetDayUIElementFromPoint(args.X, args.Y);
					if ( null == day )
						return;
					dayDate = day.Date;
				}
				
				// The appointment is changed only when the pointer enters a different day. The
				// date is replaced but the hour, minute and second are kept, and the whole control
				// re-lays out its children. A point outside any day is ignored. An end at midnight
				// closes the day before it, so it moves to the midnight after the day under the mouse.
				if ( control.RemoveTime( dayDate ) != dragInfo.LastDragDate )
				{
					Point mousePoint = new Point( args.X, args.Y );
					
					if ( this.IsRightResize )
					{
						DateTime endDate = this.Appointment.EndDateTime.TimeOfDay == TimeSpan.Zero ? dayDate.AddDays( 1 ) : dayDate;
						this.Appointment.EndDateTime = new DateTime( endDate.Year, endDate.Month, 
							endDate.Day, this.Appointment.EndDateTime.Hour, this.Appointment.EndDateTime.Minute, 
							this.Appointment.EndDateTime.Second );
					}
					else
					{
						this.Appointment.StartDateTime = new DateTime( dayDate.Year, dayDate.Month, 
							dayDate.Day, this.Appointment.StartDateTime.Hour, this.Appointment.StartDateTime.Minute, 
							this.Appointment.StartDateTime.Second );
					}

					control.GetControlUIElement().DirtyChildElements(true);
					dragInfo.LastDragDate = dayDate.Date;
				}
			}
		}		

		/// <summary>
		/// Called when the left mouse button is released with the mouse pointer over the element.
		/// </summary>
		/// <param name="args">MouseEventArgs</param>
		/// <returns>True if you don't want to pass the mouse up event along to the element's parent or false to keep processing it.</returns>
		protected override bool OnMouseUp(MouseEventArgs args)
		{
			// Ends the resize and consumes the mouse-up event; otherwise the event goes to the
			// base handler.
			if(isResizing)
			{				
				isResizing = false;
				return true;
			}							
			
			return base.OnMouseUp(args);
		}	
		#endregion //Base class overrides
	}
}
