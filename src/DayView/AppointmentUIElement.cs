using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>
	/// UIElement embedded in TimeSlotAreaUIElement that displays Appointment
	/// </summary>
	public class AppointmentUIElement : UIElement
	{
		// font settings to be used for Appointment when there is not enough room to display
		// all of the text in the Appointment
		internal static readonly string FONT_NAME = "Tahoma";
		internal static readonly int FONT_SIZE = 8;
		internal static readonly DefaultableBoolean FONT_BOLD = DefaultableBoolean.False;
		internal static readonly DefaultableBoolean FONT_ITALIC = DefaultableBoolean.False;
		internal static readonly DefaultableBoolean FONT_UNDERLINE = DefaultableBoolean.False;
		internal static readonly DefaultableBoolean FONT_STRIKEOUT = DefaultableBoolean.False;

		// spacing used around the child elements and the editor inside the appointment
		private const int ARBITRARY_INDENT = 2;
		private const int TOP_MARGIN = 2;

		// height of the triangle drawn when no part of the appointment is visible
		private const int COLOR_TRIANGLE_HEIGHT = 6;

		// left margin for the child elements inside the apppointment
		internal static readonly int LEFT_MARGIN = TimeSlotUIElement.COLOR_BAR_WIDTH + ARBITRARY_INDENT;

		// private members used to hold measurement of apptText
		private bool appointmentTextFits = false;
		private Rectangle appointmentTextRect;


		// when determining what Cursor to display when hovering over an Appointment
		// (called from spawned ToolTipHandler thread and unmanaged Cursor code)
		// need to determine what is under the cursor in real time

		// so - lastMouseDownButton holds the last mouse button that caused a OnMouseDown event
		// and operationIsResize holds whether or not the OnMouseDown event was in a resize area.

		// also, because a resize initialized by mouse button operation can happen, it is important
		// to know if the resize is top or bottom ("from bottom") to properly resize the Appointment
		private MouseButtons lastMouseDownButton = MouseButtons.None;
		private bool operationIsResize = false;
		private bool resizingFromBottom = false; 

		/// <summary>
		/// Constructor requiring parent and Appointment
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="appointment"></param>
		public AppointmentUIElement(UIElement parent, Appointment appointment) : base(parent)
		{
			PrimaryContext = appointment;
		}


		/// <summary>
		/// Override default behavior to add in image, recurring, alarm images following text
		/// </summary>
		protected override void PositionChildElements()
		{
			// first clear child elements because we are starting fresh
			this.ChildElements.Clear();

			// user can supply images by using following props:
			// - CalendarTypeImage (Task or Event)
			// - CalendarRecurringImage
			// - CalendarAlarmImage
			ImageList calendarImages = new ImageList();
			Image calendarTypeImage = this.Appointment.calendarTypeImage;
			Image calendarRecurringImage = this.Appointment.calendarRecurringImage;
			Image calendarAlarmImage = this.Appointment.calendarAlarmImage;
			Image calendarDetailsImage = this.Appointment.calendarDetailsImage;
			Image calendarPrivateImage = this.Appointment.calendarPrivateImage;

			// The size of the type image is used for every image element and for the text indent.
			// Other images are placed in a box of that same size.
			int imageHeight = calendarTypeImage.Height;
			int imageWidth = calendarTypeImage.Width;

			// if privateimage has been set just add it and no others.
			if (calendarPrivateImage != null)
			{
				// A private image replaces all the others, so a private appointment shows no type,
				// recurrence, alarm or details icon.
				calendarImages.Images.Add(calendarPrivateImage);
			}
			else
			{
				// only include valid images in image list
				calendarImages.Images.Add(calendarTypeImage);
				if (calendarRecurringImage != null)
				{
					calendarImages.Images.Add(calendarRecurringImage);
				}

				if (calendarAlarmImage != null)
				{
					calendarImages.Images.Add(calendarAlarmImage);
				}

				if (calendarDetailsImage != null)
				{
					calendarImages.Images.Add(calendarDetailsImage);
				}
			}

			// determine how many images can be displayed per row
			// if there is no more room for another image, starting at the top row again
			// while adding text 
			int visibleApptMinutes = 0;
			int visibleMinutes = 0;

			GetVisibleApptAndSlotMinutes(ref visibleMinutes, ref visibleApptMinutes);

			// Whole time slots that fit in the visible span give the number of text lines. The +1
			// undoes the minus one minute taken off in GetVisibleApptAndSlotMinutes. Example: two
			// visible 30-minute slots give 59 minutes, (59 + 1) / 30 = 2 lines.
			int maxTextLinesInAppt = ((visibleMinutes + 1) / (int)this.DayView.TimeSlotInterval);
			// Images are spread over the available lines. Example: 4 images over 2 lines gives 2
			// per line, and 3 images over 2 lines gives 1 plus an extra image from the remainder,
			// so 2 per line.
			int maxImagesPerLine = (int)calendarImages.Images.Count / maxTextLinesInAppt;
			// Any remainder widens every line by one image, so the images never need more lines
			// than there is text.
			int plusExtraLine = (calendarImages.Images.Count % maxTextLinesInAppt) == 0 ? 0 : 1;
			int imagesPerLine = maxImagesPerLine + plusExtraLine;

			// place images
			int currentXLeftMargin;
			int currentYTopMargin;
			int imagesLeft = this.RectInsideBorders.X + LEFT_MARGIN;
			int imagesTop = this.RectInsideBorders.Y + TOP_MARGIN;

			int currentImageCount = 0;
			int imageLine = 0;
			while (currentImageCount < calendarImages.Images.Count)
			{
				for (int imageIndex = 0; imageIndex < imagesPerLine; imageIndex++)
				{
					// The step between images is the type image's size plus a 2-pixel gap, as is
					// each element's own size and the text margin below.
					currentXLeftMargin = imagesLeft + (imageIndex * (imageWidth + 2));
					currentYTopMargin = imagesTop + (imageLine * (imageHeight + 2));

					ImageUIElement imageElem =
						new ImageUIElement(this, calendarImages.Images[currentImageCount]);
					imageElem.Rect = new Rectangle(currentXLeftMargin, currentYTopMargin, imageWidth, imageHeight);

					this.ChildElements.Add(imageElem);
					currentImageCount++;
					// The break stops the inner loop once every image is placed, so the last line
					// may hold fewer than imagesPerLine images.
					if (currentImageCount >= calendarImages.Images.Count)
					{
						break;
					}
				}
				imageLine++;
			}
			calendarImages.Dispose();

			// place text, if appointment description is not already equal to subject
			string apptDescriptionText = this.Appointment.calendarDescription == null ? string.Empty : this.Appointment.calendarDescription;
			// The subject is left out when the description already contains it, so the same text
			// is not shown twice.
			string apptSubjectText = apptDescriptionText.IndexOf(this.Appointment.Subject) == -1 ? this.Appointment.Subject : string.Empty;
			string apptLocationText = this.Appointment.calendarLocation == null ? string.Empty : this.Appointment.calendarLocation;

			StringBuilder apptText = new StringBuilder();
			bool needNewLine = false;
			int lineCount = 0;

			// With room for only one line, description and subject are joined as "description -
			// subject" on that line instead of being dropped.
			if (maxTextLinesInAppt == 1 && apptDescriptionText != string.Empty && apptSubjectText != string.Empty )
			{
				apptDescriptionText = apptDescriptionText + " - " + apptSubjectText;
				apptSubjectText = string.Empty;
			}

			if (apptDescriptionText != string.Empty)
			{
				apptText.Append(apptDescriptionText);
				lineCount++;
				needNewLine = true;
			}
			// Lines are filled in the order description, subject, location, and a part is added
			// only while lineCount is under the line limit.
			if (apptSubjectText != string.Empty && lineCount < maxTextLinesInAppt)
			{
				string newLine = needNewLine ? "\n" : string.Empty;
				apptText.Append(newLine);
				apptText.Append(apptSubjectText);
				lineCount++;
				needNewLine = true;
			}
			if (apptLocationText != string.Empty && lineCount < maxTextLinesInAppt)
			{
				string newLine = needNewLine ? "\n" : string.Empty;
				apptText.Append(newLine);
				apptText.Append(apptLocationText);
			}

			// The text starts to the right of a full row of images, whether or not the last row is
			// full. This keeps the text from running under any image.
			int leftMargin = LEFT_MARGIN + (imagesPerLine * (imageWidth + 2));

			Rectangle tempRect = this.RectInsideBorders;
			int left = tempRect.X + leftMargin;
			tempRect = this.RectInsideBorders;
			int top = tempRect.Y + TOP_MARGIN;
			tempRect = this.RectInsideBorders;
			// The margin is taken off both the top and the bottom.
			int height = tempRect.Height - (2 * TOP_MARGIN);
			int width = this.RectInsideBorders.Width - leftMargin;

			Rectangle textPosition = new Rectangle(
				left,
				top,
				width,
				height
				);

			TextUIElement textElem = new TextUIElement(this, apptText.ToString());
			textElem.Rect = textPosition;
			// set to multiline to allow user to add enter key to force multiple lines of text
			textElem.MultiLine = true;
			// wraptext to wrap automatically if text is longer than width of appointment
			textElem.WrapText = true;
			this.ChildElements.Add(textElem);
		}

		/// <summary>
		/// Returns true to clip child elements of the Appointment, so that
		/// they don't display outside the Appointment
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Override to DrawBorders=false, since Borders
		/// are drawn in DrawForeground
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// do not automatically draw borders because the border is drawn in DrawForeground
		}

		/// <summary>
		/// Overrideable for setting appointment's background, foreground, etc
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// use DayView logic for resolving the appointment's appearance
			this.DayView.ResolveAppointmentAppearance(this.Appointment, ref appearance, ref requestedProps);

			// The DayView resolves the appearance first, so its settings are set before the base
			// fills in what is left.
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Called to draw the foreground of the Appt
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// get the border pen for framing
			Pen borderPen = drawParams.GetPen(DrawCache.PenType.Solid, SystemColors.ControlDarkDark);

			// now create the color bar certain width and Y inset by 1
			Rectangle barRect = this.RectInsideBorders;
			// The bar is drawn starting one pixel inside the left edge, and it is one pixel
			// narrower than COLOR_BAR_WIDTH, so the frame lines drawn later do not cover it.
			barRect.X += 1;
			barRect.Width = TimeSlotUIElement.COLOR_BAR_WIDTH - 1;
			Rectangle idleRect = barRect;
			idleRect.Y += 1;
			idleRect.Height -= 1;

			// first paint the area above the color bar as the idle bar color
			SolidBrush idleBarBrush = drawParams.CreateSolidBrush(this.DayView.IdleTimeBarColor);
			// The whole bar is painted in the idle color first. The busy part is then painted over
			// it, so the part that is not busy stays idle-colored.
			drawParams.Graphics.FillRectangle(idleBarBrush, idleRect);
			idleBarBrush.Dispose();

			// do not paint an idle/busy bar unless there is at least 1 minute in
			// one of the time slots
			// otherwise, a Black idle bar is painted across colorbar
			int visibleApptMinutes = 0;
			int visibleMinutes = 0;

			GetVisibleApptAndSlotMinutes(ref visibleMinutes, ref visibleApptMinutes); 

			// if the amount of time that is visible is less than a minute
			if (visibleApptMinutes == 0)
			{
				// do not draw a bar, draw an outline of a triangle
				Point[] ptArray = new Point[3];
				ptArray[0] = new Point(barRect.X - 1, barRect.Y);
				ptArray[1] = new Point(barRect.Right, barRect.Y);
				ptArray[2] = new Point(barRect.Right, barRect.Y + COLOR_TRIANGLE_HEIGHT);
				SolidBrush triangleBrush = drawParams.CreateSolidBrush(this.Appointment.BarColor);

				// fill triangle
				drawParams.Graphics.FillPolygon(triangleBrush, ptArray);

				// draw outline
				drawParams.Graphics.DrawPolygon(borderPen, ptArray);

				triangleBrush.Dispose();
				return;
			}
			else
			{
				// get the percentage down the color bar from 0-1 that the busy part of
				// the color bar should cover
				if (visibleApptMinutes != (visibleMinutes + 1))
				{
					float percentageHeightOfColorBar = 0.0f;
					// Because of the minus one minute, an appointment that fills its slots can be
					// one minute over visibleMinutes. The fraction is capped at 1 so the bar never
					// grows past the element.
					if (visibleApptMinutes > visibleMinutes)
					{
						percentageHeightOfColorBar = 1.0f;
					}
					else 
					{
						// Example: 45 minutes over two 30-minute slots (59 minutes) covers about
						// 76% of the bar's height.
						percentageHeightOfColorBar = (float)visibleApptMinutes / (float)visibleMinutes;
					}

					// add border offset
					barRect.Y += this.GetPixelOffsetIntoTimeSlot();

					// set height of bar
					barRect.Height = Convert.ToInt32(barRect.Height * percentageHeightOfColorBar);

					// ensure that inset bar rect is within undelying rect area, accounting for changes in
					// size of bar
					if ((barRect.Y + barRect.Height) > this.RectInsideBorders.Bottom)
					{
						barRect.Y = this.RectInsideBorders.Bottom - barRect.Height;
					}
				}

                // useHashedBar paints white diagonal hatching over the bar color instead of a
                // solid fill.
                Brush barBrush = this.Appointment.useHashedBar ?
                                    (Brush)new HatchBrush(HatchStyle.BackwardDiagonal, Color.White, this.Appointment.BarColor) :
                                    new SolidBrush(this.Appointment.BarColor);

				drawParams.Graphics.FillRectangle(barBrush, barRect);
				barBrush.Dispose();
			}

			// now frame whole appointment by drawing a rect with 1-pixel border (that was allocated)
			Pen apptPen = drawParams.GetPen(DrawCache.PenType.Thin, drawParams.AppearanceData.BorderColor);
			drawParams.Graphics.DrawRectangle(apptPen, this.RectInsideBorders);

			// frame the bar within the inset space
			drawParams.Graphics.DrawLine(apptPen,
				new Point(this.RectInsideBorders.Left + TimeSlotUIElement.COLOR_BAR_WIDTH, this.RectInsideBorders.Top),
				new Point(this.RectInsideBorders.Left + TimeSlotUIElement.COLOR_BAR_WIDTH, this.RectInsideBorders.Bottom));
		}

		/// <summary>
		/// Called when the mouse enters the UIElement
		/// </summary>
		protected override void OnMouseEnter()
		{
			base.OnMouseEnter ();
			this.DayView.DisplayAppointmentToolTip(this.Appointment, this.Rect);
		}

		/// <summary>
		/// Whenever the mouse leaves the UIElement, hide the appointment
		/// tooltip if the appointment's text does not fit
		/// </summary>
		protected override void OnMouseLeave()
		{
			base.OnMouseLeave ();
			// only show tooltip if the appointment's text is not onscreen
			if (!this.AppointmentTextFits)
			{
				// bring tool tip down
				this.DayView.HideAppointmentToolTip();
			}
		}

		/// <summary>
		/// Override to display the appointment dialog on double-click
		/// </summary>
		/// <param name="adjustableArea"></param>
		protected override void OnDoubleClick(bool adjustableArea)
		{
			// call base method first
			base.OnDoubleClick (adjustableArea);

			// automatically launch dialog based on whether or not in place editing,
			// double click, and user setting for AutoAppointmentDialog
			if (this.DayView.AutoAppointmentDialog)
			{
				// only raise appointment dialog when the double click event has come from the left
				// mouse button (so that clicking down with the right mouse button will not activate 
				// appointment dialog during a double click event)
				if (this.lastMouseDownButton == MouseButtons.Left)
				{
					// because we are going into the dialog, close any inplace edit actions
					this.DayView.InPlaceApptEditManager.EndCurrentEdit(true);
					this.DayView.CalendarInfo.DisplayAppointmentDialog(this.Appointment);
				}
			}
		}

		/// <summary>
		/// Overriden to properly determine if the mouse click is relevant to appointment operations
		/// (is inside resize area) and determines which mouse button activated this event
		/// </summary>
		/// <param name="e"></param>
		/// <param name="adjustableArea"></param>
		/// <param name="captureMouseForElement"></param>
		/// <returns></returns>
		protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// take a hit test on the Appointment mouse-down event point, to ensure that the Cursor
			// is showing the current operation icon
			operationIsResize = 
				this.PointInAdjustableArea(new Point(e.X, e.Y), ref this.resizingFromBottom);

			// call base method
			bool baseSucceeded = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			// hold mouse button that was used
			this.lastMouseDownButton = e.Button;

			return baseSucceeded;
		}

		/// <summary>
		/// Overridden to perform mouse up operations on an active Appointment.
		/// Ensures that the Appointment's AppointmentViewData is updated to fully
		/// represent the Appointment
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		protected override bool OnMouseUp(MouseEventArgs e)
		{
			// The appointment handles the mouse-up before the base element, so its view data is
			// updated before the base handles the release.
			this.Appointment.OnMouseUp(this, e);

			// then call base method
			return base.OnMouseUp (e);
		}

		/// <summary>
		/// Overriden to determine which cursor to display for: AppointmentResize, AppointmentMove, or default Cursor
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				// if the Appointment is locked, the Cursor is the standard Cursor
				// (used on mouse up events to reset cursor while over an appointment)
				if (this.Appointment.Locked)
				{
					return base.Cursor;
				}

				// all real-time hit testing is relayed to the Point expressed in the owning DayView

				// based on the mouse location and Appointment area, determine the cursor
				Point mouseLoc = this.DayView.PointToClient(System.Windows.Forms.Cursor.Position);

				// Only whether the point is in a resize band matters here, not which edge it is.
				bool notUsed = false;
				// if the mouse location is inside of the Appointment resizable area
				if (this.PointInAdjustableArea(mouseLoc, ref notUsed))
				{
					return Cursors.SizeNS;
				}
					// if mouse location is inside of the Appointment color bar area
				else if (this.PointInColorBar(mouseLoc))
				{
					return Cursors.SizeAll;
				}
				else
				{
					// default cursor
					return base.Cursor;
				}
			}
		}


		/// <summary>
		/// Overriden for Appointment Resizing
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				// return a SelectableTimeSlot for appropriate type if mouse-down event
				// located in adjustable area, because of Resize operation

				// if an appointment is being resized
				if (this.operationIsResize)
				{
					TimeSlotUIElement nearestSlot;

					// if the resizing is from the bottom side
					if (this.resizingFromBottom)
					{
						// get the nearest TimeSlotUIElement from the bottom of the Appointment
						Point testPt = new Point(this.RectInsideBorders.X + 3,
							this.RectInsideBorders.Bottom - 3);

						nearestSlot = this.DayView.TimeSlotNearestPoint(testPt, true);
					}
					else
					{
						//get the nearest TimeSlotUIElement

						// the search point is near the top of the Appointment, but not
						// exactly at the top
						Point testPt = new Point(this.RectInsideBorders.X + 3,
							this.RectInsideBorders.Y + 3);
									
						nearestSlot = this.DayView.TimeSlotNearestPoint(testPt, true);
					}

					// When there is no slot near the edge, no resize starts and there is nothing
					// to select.
					if (nearestSlot == null)
					{
						return null;
					}

					this.DayView.AppointmentResizeData.StartResize(
						this.resizingFromBottom,
						this.Appointment,
						nearestSlot.OverallPosition);

					// start Appointment resize
					return new SelectableTimeSlot(this.DayView, 
						nearestSlot.StartDateTime,
						nearestSlot.EndDateTime, 
						SelectableTimeSlotType.AppointmentResizing,
						nearestSlot.OverallPosition);
				}
				else
				{
					// return Appointment because of Move operation
					return this.Appointment;
				}
			}
		}

		private void GetVisibleApptAndSlotMinutes(ref int slotMinutes, ref int apptMinutes)
		{
			// determine the "visible" duration of the appointment
			DateTime thisDateTime = (DateTime)this.Parent.GetContext(typeof(System.DateTime));

			// The appointment's slot range on this date is clamped to the visible slots, so the
			// visible span is measured only over slots on screen.
			int beginApptSlotIndex = Math.Max(
				this.DayView.GetStartingTimeSlotIndexForAppointmentOnDate(this.Appointment, thisDateTime),
				this.DayView.FirstVisibleTimeSlotIndex);

			int endApptSlotIndex = Math.Min(
				this.DayView.GetEndingTimeSlotIndexForAppointmentOnDate(this.Appointment, thisDateTime),
				this.DayView.LastVisibleTimeSlotIndex);

			// determine the visible date time of the appointment
			DateTime visibleApptBegin =
				this.DayView.GetStartingDateTimeForAppointmentOnDay(this.Appointment, thisDateTime);

			// if the appointment's actual start time is before the first visible slot
			if (visibleApptBegin < this.DayView.TimeSlots[beginApptSlotIndex].GetStartDateTimeOnDate(thisDateTime))
			{
				// then the beginning of the visible duration of the appointment is the 
				// start of the first visible slot
				visibleApptBegin = this.DayView.TimeSlots[beginApptSlotIndex].GetStartDateTimeOnDate(thisDateTime);
			}

			DateTime visibleApptEnd =
				this.DayView.GetEndingDateTimeForAppointmentOnDay(this.Appointment, thisDateTime);

			// if the appointment actually ends after the last visible slot,
			// show the end of the visible duration at the end of the last visible slot
			if (visibleApptEnd > this.DayView.TimeSlots[endApptSlotIndex].GetEndDateTimeOnDate(thisDateTime))
			{
				visibleApptEnd = this.DayView.TimeSlots[endApptSlotIndex].GetEndDateTimeOnDate(thisDateTime);
			}

			// determine the duration time
			TimeSpan visibleApptDuration = visibleApptEnd - visibleApptBegin;

			// return the total visible minutes of the appointment
			apptMinutes = Convert.ToInt32(visibleApptDuration.TotalMinutes);

			// status color bar will display time in minutes
			// a 30-minute time slot displays a 30-minute color bar
			slotMinutes = ((endApptSlotIndex - beginApptSlotIndex + 1) *
				(int)this.DayView.TimeSlotInterval) - 1; // minus a minuted displays more
															// accurate color bars
		}



		private int GetPixelOffsetIntoTimeSlot()
		{
			// The slot is looked up from the time of day only. The date is then rebuilt from the
			// appointment's start so that the slot start can be taken away from it.
			int timeSlotIndex = this.DayView.TimeSlots.GetTimeSlotFromTime(this.Appointment.StartDateTime);

			DateTime visibleStartDateTime = new DateTime(
				this.Appointment.StartDateTime.Year,
				this.Appointment.StartDateTime.Month,
				this.Appointment.StartDateTime.Day,
				this.DayView.TimeSlots[timeSlotIndex].StartTime.Hour,
				this.DayView.TimeSlots[timeSlotIndex].StartTime.Minute,
				0
				);

			TimeSpan offsetIntoSlot = new TimeSpan(0);

			// verify the start of the visible time of the appointment is on the correct date
			if (this.Appointment.StartDateTime.Date == (DateTime)this.Parent.GetContext(typeof(System.DateTime)))
			{
				// the 0-based pixel offset into the slot of the start of the appointment
				offsetIntoSlot = this.Appointment.StartDateTime - visibleStartDateTime;
			}

			// the percentage of a timeslothheight that the above pixel offset represents
			float timeSlotOffsetFraction = (float)offsetIntoSlot.TotalMinutes / (int)DayView.TimeSlotInterval;

			return Convert.ToInt32(timeSlotOffsetFraction * this.DayView.TimeSlotHeight);
		}

		/// <summary>
		/// Determines whether or not the appointment is too long to properly display
		/// and customized tooltip must be displayed because of this
		/// </summary>
		/// <param name="apptText"></param>
		/// <param name="availableRect"></param>
		private void MeasureAppointmentText(string apptText, Rectangle availableRect)
		{
			SizeF textSize = new SizeF();

			Graphics g = DrawUtility.CreateReferenceGraphics(this.DayView);

			// we can't set the font of the appointment, because the full font may not be set
			// so let the DayView.ResolveAppointmentAppearanceMethod that allows user to
			// restore all "available" appointment font attributes use the originating
			// font and setting for the DayView

			// so resolve the appointment's appearance as if we were around OnDrawForeground
			// so we get a proper reading on the appointment's text size

			// use DayView logic for resolving the appointment's appearance
			AppearanceData apptAppearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRenderAndCursor;
			this.DayView.ResolveAppointmentAppearance(this.Appointment, ref apptAppearance, ref requestedProps);

			bool tempFont = false;

			// CreateFont gives a new font only when the appearance sets font properties. In that
			// case the font is disposed at the end, and the DayView's own font never is.
			Font apptFont = apptAppearance.CreateFont(this.DayView.Font);
			if (apptFont == null)
			{
				tempFont = false;
				apptFont = this.DayView.Font;

			} else
			{
				tempFont = true;
			}


			textSize = g.MeasureString(apptText, apptFont, availableRect.Width);

			// now check to see if the appointment's text will all fit...

			// by using the text printout, determine if the text will fit in the rectangle
			// available
			this.appointmentTextFits = (Convert.ToInt32(textSize.Height) <= availableRect.Height);

			if (!this.AppointmentTextFits)
			{
				// create a rectangle to use for tooltip that is slightly longer than
				// how long the appointmentuielement is
				int rectangleWidth = this.RectInsideBorders.Width + (TimeSlotUIElement.COLOR_BAR_WIDTH + 5);

				textSize = g.MeasureString(apptText, apptFont, rectangleWidth);

				// the appointment text rect is really to determine the height of the 
				// text.

				// width has to be same width because multi-line text wraps per character
				// height for this rectangle determines the actual size of the "tooltip"
				appointmentTextRect = this.RectInsideBorders;
				appointmentTextRect.X += TimeSlotUIElement.COLOR_BAR_WIDTH;
				appointmentTextRect.Width = rectangleWidth;
				appointmentTextRect.Height = Convert.ToInt32(textSize.Height);
			}
			g.Dispose();
			if (tempFont)
			{
				apptFont.Dispose();
			}
		}

		private bool PointInAdjustableArea(Point mouseLoc, ref bool pointInLowerAdjustableArea)
		{
			// determine if the mouse location is over the area to resize the appointment
			// the area is computed as a small rectangle of 8 pixels in height around the Appointment lines of
			// demarcation, allowing the user to use the cursor over an Appointment with a dotted Border style
			// to resize the Appointment

			// 1. first compute the top of the Appointment allowable area
			Rectangle adjustableApptTopArea = this.RectInsideBorders;
			// The color bar is left out of the resize bands, so pressing on the bar always moves
			// the appointment.
			adjustableApptTopArea.X += TimeSlotUIElement.COLOR_BAR_WIDTH;
			adjustableApptTopArea.Width -= TimeSlotUIElement.COLOR_BAR_WIDTH;
			// Each band is 8 pixels tall and centered on an edge, reaching 4 pixels outside and 4
			// pixels inside.
			adjustableApptTopArea.Offset(0, -4);
			adjustableApptTopArea.Height = 8;

			// 2. now compute bottom of the Appointment allowable area
			Rectangle adjustableApptBottomArea = this.RectInsideBorders;
			adjustableApptBottomArea.X += TimeSlotUIElement.COLOR_BAR_WIDTH;
			adjustableApptBottomArea.Width -= TimeSlotUIElement.COLOR_BAR_WIDTH;
			adjustableApptBottomArea.Offset(0, adjustableApptBottomArea.Height - 4);
			adjustableApptBottomArea.Height = 8;

			// set the pointInLowerAdjustableArea so that we know if the resize is from the top or bottom
			pointInLowerAdjustableArea = adjustableApptBottomArea.Contains(mouseLoc);

			// hit test the current system mouse position
			return adjustableApptTopArea.Contains(mouseLoc) || adjustableApptBottomArea.Contains(mouseLoc);
		}

		/// <summary>
		/// Determine if the point Y is inside the color bar for an appointment
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		internal bool PointInColorBar(Point point)
		{
			Rectangle colorBar = this.RectInsideBorders;
			// The hit area for the color bar includes the indent after it, so it lines up with
			// where PointInBodyArea begins.
			colorBar.Width = LEFT_MARGIN;
			return colorBar.Contains(point);
		}

		/// <summary>
		/// Determine if the point Y is inside the body (rest of appointment except color bar) for an appointment
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		internal bool PointInBodyArea(Point point)
		{
			Rectangle bodyRect = this.RectInsideBorders;
			bodyRect.X += LEFT_MARGIN;
			bodyRect.Width -= LEFT_MARGIN;
			return bodyRect.Contains(point);
		}

		internal UltraDayView DayView
		{
			get
			{
				// This cast assumes the control that owns this element is always an UltraDayView.
				return (UltraDayView)this.Control;
			}
		}

		internal Appointment Appointment
		{
			get
			{
				return (Appointment)this.PrimaryContext;
			}
			set
			{
				this.PrimaryContext = value;
			}
		}

		internal bool AppointmentTextFits
		{
			get
			{
				return this.appointmentTextFits;
			}
		}

		/// <summary>
		/// Bounds of the in-place editor inside the appointment
		/// </summary>
		/// <returns></returns>
		internal Rectangle InPlaceEditorBounds
		{
			get
			{
				Point editorLoc = this.InPlaceEditorLocation;
				Size editorSize = this.InPlaceEditorSize;
				return new Rectangle(
					editorLoc.X,
					editorLoc.Y,
					editorSize.Width,
					editorSize.Height);
			}
		}

		internal Point InPlaceEditorLocation
		{
			get
			{
				Rectangle innerRect = this.RectInsideBorders;
				return new Point(
					innerRect.Left + TimeSlotUIElement.COLOR_BAR_WIDTH + ARBITRARY_INDENT,
					this.RectInsideBorders.Y + 1);
			}
		}

		internal Size InPlaceEditorSize
		{
			get
			{
				Rectangle innerRect = this.RectInsideBorders;
				return new Size(
					innerRect.Width - (TimeSlotUIElement.COLOR_BAR_WIDTH + ARBITRARY_INDENT), 
					this.RectInsideBorders.Height - 1);
			}
		}
	}
}
