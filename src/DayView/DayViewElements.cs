using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	#region HeadingAreaUIElement

	/// <summary>
	/// The band above the day columns: one header per visible day showing its date; the headers of the
	/// selected visible days are highlighted.
	/// </summary>
	public class HeadingAreaUIElement : UIElement
	{
		// Date formats tried in turn until one fits the header.
		private static readonly string[] DATE_FORMATS = { "dddd, MMMM d", "dddd, MMM d", "ddd, MMM d", "MMM d", "%d" };

		/// <summary>
		/// Creates the heading area.
		/// </summary>
		/// <param name="parent">The root element.</param>
		public HeadingAreaUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// The headers have the control's colours.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraMonthViewSingleBase.ApplyColors(ref appearance, ref requestedProps, SystemColors.Control, Color.Empty, Color.Empty);
		}

		/// <summary>
		/// Draws each visible day's header: the selected ones highlighted, a divider line on the left
		/// and a line under the headers.
		/// </summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			UltraDayView dayView = (UltraDayView)this.Control;
			Pen linePen = drawParams.GetPen(DrawCache.PenType.DarkGray, SystemColors.ControlDark);
			Rectangle area = this.RectInsideBorders;

			for ( int i = 0; i < dayView.VisibleDays.Count; i++ )
			{
				VisibleDay day = dayView.VisibleDays[i];
				Rectangle rect = new Rectangle(area.X + dayView.GetWidthOfPreceedingVisibleDays(i), area.Y,
					dayView.GetVisibleDayWidth(i), area.Height);
				bool selected = ((Infragistics.Shared.ISelectableItem)day).IsSelected;

				Color textColor = SystemColors.ControlText;
				if ( selected )
				{
					using ( SolidBrush brush = drawParams.CreateSolidBrush(SystemColors.Highlight) )
						drawParams.Graphics.FillRectangle(brush, rect);
					textColor = SystemColors.HighlightText;
				}

				drawParams.Graphics.DrawLine(linePen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);

				string text = day.Date.ToString(DATE_FORMATS[DATE_FORMATS.Length - 1]);
				foreach ( string format in DATE_FORMATS )
				{
					string candidate = day.Date.ToString(format);
					if ( TextRenderer.MeasureText(candidate, dayView.Font).Width <= rect.Width - 4 )
					{
						text = candidate;
						break;
					}
				}

				TextRenderer.DrawText(drawParams.Graphics, text, dayView.Font, rect, textColor,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
			}

			drawParams.Graphics.DrawLine(linePen, area.Left, area.Bottom - 1, area.Right - 1, area.Bottom - 1);
		}
	}

	#endregion // HeadingAreaUIElement

	#region DayAreaUIElement

	/// <summary>
	/// The area of the time slots: one <see cref="DayUIElement"/> per visible day.
	/// </summary>
	public class DayAreaUIElement : UIElement
	{
		/// <summary>
		/// Creates the day area.
		/// </summary>
		/// <param name="parent">The root element.</param>
		public DayAreaUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// The days are clipped to the area.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		/// <summary>
		/// Places a day column for each visible day.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraDayView dayView = (UltraDayView)this.Control;
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			Rectangle area = this.RectInsideBorders;
			for ( int i = 0; i < dayView.VisibleDays.Count; i++ )
			{
				DayUIElement dayUI = (DayUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DayUIElement), true);
				if ( dayUI == null )
					dayUI = new DayUIElement(this);

				dayUI.Date = dayView.VisibleDays[i].Date;
				dayUI.Rect = new Rectangle(area.X + dayView.GetWidthOfPreceedingVisibleDays(i), area.Y,
					dayView.GetVisibleDayWidth(i), area.Height);
				this.ChildElements.Add(dayUI);
			}
		}
	}

	#endregion // DayAreaUIElement

	#region DayUIElement

	/// <summary>
	/// One day column of the time slot area: its visible time slots, the appointments placed over
	/// the slots of their times (side by side where they overlap) and the frame of each selected one.
	/// </summary>
	public class DayUIElement : UIElement
	{
		// Space between an appointment and the right edge of the day.
		private const int RIGHT_MARGIN = 4;

		// How far the frame of a selected appointment reaches past its top and bottom.
		private const int SELECTED_FRAME_HEIGHT = 4;

		/// <summary>
		/// Creates the day column; its date is set by the day area.
		/// </summary>
		/// <param name="parent">The day area.</param>
		public DayUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// The date of the day (also the element's DateTime context).
		/// </summary>
		public DateTime Date
		{
			get { return (DateTime)this.PrimaryContext; }
			internal set { this.PrimaryContext = value.Date; }
		}

		/// <summary>
		/// Returns true when the x coordinate lies within the column.
		/// </summary>
		internal bool IsXCoordinateInElement(int xCoordinate)
		{
			return xCoordinate >= this.Rect.Left && xCoordinate < this.Rect.Right;
		}

		/// <summary>
		/// Appointments are clipped to the column.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		/// <summary>
		/// Places the visible time slots, then the appointments over them.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraDayView dayView = (UltraDayView)this.Control;
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			Rectangle area = this.RectInsideBorders;
			int first = dayView.FirstVisibleTimeSlotIndex;
			int height = dayView.TimeSlotHeight;
			bool inFirstVisibleDay = dayView.VisibleDays.Count > 0 && dayView.VisibleDays[0].Date == this.Date;

			for ( int i = 0; i < dayView.TotalVisibleTimeSlots; i++ )
			{
				TimeSlotUIElement timeSlotUI = (TimeSlotUIElement)UIElement.ExtractExistingElement(oldElements, typeof(TimeSlotUIElement), true);
				if ( timeSlotUI == null )
					timeSlotUI = new TimeSlotUIElement(this, first + i, i == 0, inFirstVisibleDay);
				else
				{
					timeSlotUI.TimeSlotIndex = first + i;
					timeSlotUI.IsFirstTimeSlot = i == 0;
					timeSlotUI.InFirstVisibleDay = inFirstVisibleDay;
				}

				timeSlotUI.Rect = new Rectangle(area.X, area.Y + i * height, area.Width, height);
				this.ChildElements.Add(timeSlotUI);
			}

			this.PositionAppointments(dayView, oldElements, area);
		}

		private void PositionAppointments(UltraDayView dayView, UIElementsCollection oldElements, Rectangle area)
		{
			// The timed appointments on this date, with their first and last slot.
			List<Appointment> appointments = new List<Appointment>();
			DateTime date = this.Date;
			for ( int i = 0; i < dayView.CalendarInfo.Appointments.Count; i++ )
			{
				Appointment appointment = dayView.CalendarInfo.Appointments[i];
				if ( !appointment.Visible || dayView.DisplayAppointmentInAllDayEventArea(appointment) )
					continue;

				if ( AllDayEventManager.Covers(appointment.StartDateTime, appointment.EndDateTime, date) )
					appointments.Add(appointment);
			}

			int count = appointments.Count;
			int[] startSlot = new int[count];
			int[] endSlot = new int[count];
			for ( int i = 0; i < count; i++ )
			{
				startSlot[i] = dayView.GetStartingTimeSlotIndexForAppointmentOnDate(appointments[i], date);
				endSlot[i] = dayView.GetEndingTimeSlotIndexForAppointmentOnDate(appointments[i], date);
			}

			int[] order = new int[count];
			for ( int i = 0; i < count; i++ )
				order[i] = i;
			Array.Sort(order, delegate(int a, int b)
			{
				return startSlot[a] != startSlot[b] ? startSlot[a].CompareTo(startSlot[b]) : endSlot[b].CompareTo(endSlot[a]);
			});

			// Overlapping appointments form a group and share its width in columns: each takes the
			// first column that is free at its start.
			int[] column = new int[count];
			int[] columnCount = new int[count];
			List<int> columnEnds = new List<int>();
			int groupStart = 0;
			int groupEnd = -1;
			for ( int k = 0; k <= count; k++ )
			{
				if ( k == count || ( k > groupStart && startSlot[order[k]] > groupEnd ) )
				{
					for ( int j = groupStart; j < k; j++ )
						columnCount[order[j]] = columnEnds.Count;
					columnEnds.Clear();
					groupStart = k;
					if ( k == count )
						break;
				}

				int index = order[k];
				int c = 0;
				while ( c < columnEnds.Count && columnEnds[c] >= startSlot[index] )
					c++;
				if ( c == columnEnds.Count )
					columnEnds.Add(endSlot[index]);
				else
					columnEnds[c] = endSlot[index];

				column[index] = c;
				groupEnd = k == groupStart ? endSlot[index] : Math.Max(groupEnd, endSlot[index]);
			}

			int first = dayView.FirstVisibleTimeSlotIndex;
			int last = dayView.LastVisibleTimeSlotIndex;
			int height = dayView.TimeSlotHeight;
			int left = area.X + TimeSlotUIElement.COLOR_BAR_WIDTH + 2;
			int width = area.Right - RIGHT_MARGIN - left;

			foreach ( int index in order )
			{
				// Only the part over the visible slots is shown.
				if ( endSlot[index] < first || startSlot[index] > last )
					continue;

				int columnWidth = width / columnCount[index];
				int top = area.Y + ( Math.Max(startSlot[index], first) - first ) * height;
				int bottom = area.Y + ( Math.Min(endSlot[index], last) - first + 1 ) * height;
				Rectangle rect = new Rectangle(left + column[index] * columnWidth, top, columnWidth - 1, bottom - top);
				Appointment appointment = appointments[index];

				if ( appointment.Selected )
				{
					AppointmentSelectedUIElement selectedUI = (AppointmentSelectedUIElement)UIElement.ExtractExistingElement(oldElements, typeof(AppointmentSelectedUIElement), true);
					if ( selectedUI == null )
						selectedUI = new AppointmentSelectedUIElement(this, appointment);
					else
						selectedUI.Appointment = appointment;

					selectedUI.Rect = Rectangle.Inflate(rect, 1, SELECTED_FRAME_HEIGHT);
					this.ChildElements.Add(selectedUI);
				}

				AppointmentUIElement appointmentUI = (AppointmentUIElement)UIElement.ExtractExistingElement(oldElements, typeof(AppointmentUIElement), true);
				if ( appointmentUI == null )
					appointmentUI = new AppointmentUIElement(this, appointment);
				else
					appointmentUI.Appointment = appointment;

				appointmentUI.Rect = rect;
				this.ChildElements.Add(appointmentUI);
			}
		}
	}

	#endregion // DayUIElement

	#region TimeSlotDescriptorAreaUIElement

	/// <summary>
	/// The column left of the days that labels the visible time slots: one
	/// <see cref="TimeSlotDescriptorUIElement"/> per hour (or per slot for hour-long slots).
	/// </summary>
	public class TimeSlotDescriptorAreaUIElement : UIElement
	{
		/// <summary>
		/// Creates the descriptor area.
		/// </summary>
		/// <param name="parent">The root element.</param>
		public TimeSlotDescriptorAreaUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// The descriptors are clipped to the area.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		/// <summary>
		/// The area has the descriptor appearance, on the control colour.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			((UltraDayView)this.Control).TimeSlotDescriptorAppearance.MergeData(ref appearance, ref requestedProps);

			UltraMonthViewSingleBase.ApplyColors(ref appearance, ref requestedProps, SystemColors.Control, Color.Empty, Color.Empty);
		}

		/// <summary>
		/// Places a descriptor for each group of slots (an hour) that has a visible slot.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraDayView dayView = (UltraDayView)this.Control;
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			if ( dayView.TotalVisibleTimeSlots == 0 )
				return;

			Rectangle area = this.RectInsideBorders;
			int perDescriptor = dayView.TimeSlotsPerDescriptor;
			int height = dayView.TimeSlotHeight;
			int first = dayView.FirstVisibleTimeSlotIndex;
			int last = dayView.LastVisibleTimeSlotIndex;
			int firstDescriptor = first / perDescriptor;
			int lastDescriptor = last / perDescriptor;
			int firstComplete = ( first + perDescriptor - 1 ) / perDescriptor;

			for ( int descriptor = firstDescriptor; descriptor <= lastDescriptor; descriptor++ )
			{
				int firstTimeSlotIndex = descriptor * perDescriptor;
				int firstVisibleIndex = Math.Max(firstTimeSlotIndex, first);
				bool isFirst = descriptor == firstDescriptor;
				bool isFirstComplete = descriptor == firstComplete;
				bool isLast = descriptor == lastDescriptor;

				TimeSlotDescriptorUIElement descriptorUI = (TimeSlotDescriptorUIElement)UIElement.ExtractExistingElement(oldElements, typeof(TimeSlotDescriptorUIElement), true);
				if ( descriptorUI == null )
					descriptorUI = new TimeSlotDescriptorUIElement(this, firstTimeSlotIndex, firstVisibleIndex, isFirst, isFirstComplete, isLast);
				else
				{
					descriptorUI.FirstTimeSlotIndex = firstTimeSlotIndex;
					descriptorUI.FirstVisibleTimeSlotIndex = firstVisibleIndex;
					descriptorUI.IsFirstDescriptor = isFirst;
					descriptorUI.IsFirstCompletelyVisibleDescriptor = isFirstComplete;
					descriptorUI.IsLastDescriptor = isLast;
				}

				descriptorUI.Rect = new Rectangle(area.X, area.Y + ( firstTimeSlotIndex - first ) * height, area.Width, perDescriptor * height);
				this.ChildElements.Add(descriptorUI);
			}
		}
	}

	#endregion // TimeSlotDescriptorAreaUIElement

	#region TimeSlotDescriptorLabelUIElement

	/// <summary>
	/// A text label of a time slot descriptor: its own alignment and font, then the descriptor appearance.
	/// </summary>
	public abstract class TimeSlotDescriptorLabelUIElement : TextUIElement
	{
		private HAlign textHAlign;
		private VAlign textVAlign;

		/// <summary>
		/// Creates the label.
		/// </summary>
		/// <param name="parent">The time slot descriptor.</param>
		protected TimeSlotDescriptorLabelUIElement(UIElement parent) : base(parent, string.Empty)
		{
		}

		/// <summary>The horizontal alignment of the text.</summary>
		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set { this.textHAlign = value; }
		}

		/// <summary>The vertical alignment of the text.</summary>
		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set { this.textVAlign = value; }
		}

		/// <summary>True when the label uses the large font (the small one by default).</summary>
		protected virtual bool UseLargeFont
		{
			get { return false; }
		}

		/// <summary>
		/// The label's alignment and font, then the descriptor appearance.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			bool large = this.UseLargeFont;
			appearance.TextHAlign = this.textHAlign;
			appearance.TextVAlign = this.textVAlign;
			appearance.FontData.Name = large ? TimeSlotDescriptorUIElement.LARGE_FONT_NAME : TimeSlotDescriptorUIElement.SMALL_FONT_NAME;
			appearance.FontData.SizeInPoints = large ? TimeSlotDescriptorUIElement.LARGE_FONT_SIZE : TimeSlotDescriptorUIElement.SMALL_FONT_SIZE;
			requestedProps &= ~( AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign | AppearancePropFlags.FontName | AppearancePropFlags.FontSize );

			((UltraDayView)this.Control).TimeSlotDescriptorAppearance.MergeData(ref appearance, ref requestedProps);
		}
	}

	#endregion // TimeSlotDescriptorLabelUIElement

	#region HourUIElement

	/// <summary>
	/// The hour label of a time slot descriptor: large when the descriptor spans several slots.
	/// </summary>
	public class HourUIElement : TimeSlotDescriptorLabelUIElement
	{
		/// <summary>
		/// Creates the hour label.
		/// </summary>
		/// <param name="parent">The time slot descriptor.</param>
		public HourUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>The large font when the descriptor spans several slots.</summary>
		protected override bool UseLargeFont
		{
			get { return ((UltraDayView)this.Control).TimeSlotsPerDescriptor > 1; }
		}
	}

	#endregion // HourUIElement

	#region MinuteUIElement

	/// <summary>
	/// The minute (or AM/PM) label of a time slot descriptor, in the small font.
	/// </summary>
	public class MinuteUIElement : TimeSlotDescriptorLabelUIElement
	{
		/// <summary>
		/// Creates the minute label.
		/// </summary>
		/// <param name="parent">The time slot descriptor.</param>
		public MinuteUIElement(UIElement parent) : base(parent)
		{
		}
	}

	#endregion // MinuteUIElement
}
