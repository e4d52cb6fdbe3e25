/*
 * Drives a real UltraDayView, hosted on a shown form, through its root UI element and checks
 * layout, scrolling, selection, Tab order, drag, resize, tooltips, the appointment dialog and
 * in-place editing. Each test gets a fresh form and view from the constructor, with the two-day
 * range Monday to Tuesday selected, and Dispose tears them down. The helpers read the element tree
 * through Root, which lays elements out again before each read. They also feed synthetic mouse
 * input straight to that root element and key input through the protected OnKeyDown, so no real
 * pointer or focus is needed. Modal dialogs are answered by a polling timer while the action that
 * opens them blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinSchedule.DayView;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;

namespace UltraWinSchedule.Tests
{
	/// <summary>
	/// The day view, through the real control and its root element (jobs D1 to D10).
	/// </summary>
	public class DayViewTests : IDisposable
	{
		/// <summary>
		/// A fixed weekday, so slot times can be written as Monday.AddHours(h) and Tuesday is
		/// always the second visible column.
		/// </summary>
		private static readonly DateTime Monday = new DateTime(2024, 3, 4);
		private static readonly DateTime Tuesday = Monday.AddDays(1);

		private readonly Form form;
		private readonly UltraDayView dayView;

		public DayViewTests()
		{
			// The client size leaves a margin around the 600 by 500 view, so the view's rectangle
			// lies fully inside the form.
			this.form = new Form();
			this.form.ClientSize = new Size(620, 520);
			this.dayView = new UltraDayView();
			this.dayView.Bounds = new Rectangle(0, 0, 600, 500);
			this.form.Controls.Add(this.dayView);
			// Selecting two days gives two day columns, which is why Day(0) is Monday and Day(1)
			// is Tuesday in every test.
			this.Info.SelectedDateRanges.Add(Monday, Tuesday);
			// Showing the form and pumping messages creates the handles and runs the first layout
			// before any test reads element rectangles.
			this.form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			// Disposing the form also disposes the day view it contains, so each test starts with
			// no appointments or handlers left from the last one.
			this.form.Dispose();
		}

		#region Helpers

		private UltraCalendarInfo Info
		{
			get { return this.dayView.CalendarInfo; }
		}

		private UltraDayViewUIElement Root
		{
			get
			{
				// Positions the child elements for the current data and scroll state before
				// returning, so rectangles read after a change are up to date.
				this.dayView.ControlUIElement.VerifyChildElements();
				return this.dayView.ControlUIElement;
			}
		}

		private T Area<T>() where T : UIElement
		{
			// The cast throws if GetDescendant finds nothing of that type, so a missing area fails
			// the test at this call rather than later.
			return (T)this.Root.GetDescendant(typeof(T));
		}

		private DayUIElement Day(int index)
		{
			// Assumes every child of the day area is a DayUIElement in column order; any other
			// child at that index makes the cast throw.
			return (DayUIElement)this.Area<DayAreaUIElement>().ChildElements[index];
		}

		private TimeSlotUIElement Slot(int dayIndex, int timeSlotIndex)
		{
			// Single throws when the slot is scrolled out of view, so callers must only ask for
			// slots between FirstVisibleTimeSlotIndex and LastVisibleTimeSlotIndex.
			return this.Day(dayIndex).ChildElements.OfType<TimeSlotUIElement>().Single(s => s.TimeSlotIndex == timeSlotIndex);
		}

		private AppointmentUIElement AppointmentElement(Appointment appointment)
		{
			// Searches each day column in turn and stops at the first match.
			for ( int i = 0; i < this.Area<DayAreaUIElement>().ChildElements.Count; i++ )
			{
				AppointmentUIElement element = this.Day(i).ChildElements.OfType<AppointmentUIElement>().FirstOrDefault(a => a.Appointment == appointment);
				if ( element != null )
					return element;
			}
			// Null when no column holds a timed element for the appointment, for example when it
			// is scrolled out or is drawn in the all-day area; several tests assert on this null.
			return null;
		}

		private static Point Center(UIElement element)
		{
			// Integer division rounds down: a rectangle at X 10 with width 5 gives X 12.
			return new Point(element.Rect.X + element.Rect.Width / 2, element.Rect.Y + element.Rect.Height / 2);
		}

		private void Down(Point point, int clicks = 1)
		{
			// The clicks argument lets D9 send the second press of a double click with a count of
			// 2.
			this.Root.ProcessMouseDown(new MouseEventArgs(MouseButtons.Left, clicks, point.X, point.Y, 0));
		}

		private void Move(Point point)
		{
			// The left button is reported as held with no click, which the view treats as a drag
			// or selection in progress after a Down.
			this.Root.ProcessMouseMove(new MouseEventArgs(MouseButtons.Left, 0, point.X, point.Y, 0));
		}

		private void Up(Point point)
		{
			// Without the Up, the view stays in its drag, resize or selection state and later
			// moves keep changing the data.
			this.Root.ProcessMouseUp(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
		}

		private void Key(Keys keyData)
		{
			// OnKeyDown is protected on Control, so it is reached by reflection; the view then
			// handles the key as if the control had received it.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(this.dayView, new object[] { new KeyEventArgs(keyData) });
		}

		/// <summary>
		/// Runs the action while a timer closes the modal dialog it opens (pressing OK after
		/// <paramref name="onDialog"/> ran on it); returns the dialog's type name.
		/// </summary>
		private static string WithDialog(Action action, Action<Form> onDialog)
		{
			string dialogName = null;
			// A WinForms timer ticks on the UI thread, and the modal ShowDialog loop started
			// inside action keeps pumping messages, so Tick runs while action is blocked.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// LastOrDefault takes the most recently opened modal form; until one exists the
				// tick returns and tries again 100 ms later.
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if ( dialog == null )
					return;

				// Stopped before the dialog is touched, so one call answers exactly one dialog.
				timer.Stop();
				dialogName = dialog.GetType().Name;
				onDialog(dialog);
				// Setting DialogResult on a modal form closes it, which lets ShowDialog and then
				// action return.
				dialog.DialogResult = DialogResult.OK;
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// Disposing the timer stops polling even when no dialog opened or action threw, so
				// it cannot close a dialog of a later test.
				timer.Dispose();
			}
			// Stays null when action returned without opening a modal form, which D9 uses to show
			// that no dialog appeared.
			return dialogName;
		}

		#endregion // Helpers

		#region D1 display

		[Fact]
		public void D1_ShowsSlotsAppointmentsSelectionFrameAndAllDayArea()
		{
			// A timed appointment from 9:00 to 10:00 on Monday, an all-day one covering Monday and
			// a holiday on Tuesday.
			Appointment meeting = this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "Meeting");
			Appointment trip = this.Info.Appointments.Add(Monday, Tuesday, "Trip");
			trip.AllDayEvent = true;
			Holiday holiday = this.Info.Holidays.Add(Tuesday, Tuesday, "Holiday");
			meeting.Selected = true;

			// one header per day, the descriptor column and the day columns with their slots
			Assert.Equal(this.dayView.DayAreaWidth, this.Area<HeadingAreaUIElement>().Rect.Width);
			// One column per selected day.
			Assert.Equal(2, this.Area<DayAreaUIElement>().ChildElements.Count);
			Assert.Equal(new[] { Monday, Tuesday }, new[] { this.Day(0).Date, this.Day(1).Date });
			List<TimeSlotUIElement> slots = this.Day(0).ChildElements.OfType<TimeSlotUIElement>().ToList();
			Assert.Equal(this.dayView.TotalVisibleTimeSlots, slots.Count);
			// The first shown slot is index 16 and starts at 8:00, so slots are 30 minutes long:
			// 16 × 30 minutes is 8 hours, and index 18 is 9:00.
			Assert.Equal(16, slots[0].TimeSlotIndex);
			Assert.Equal(Monday.AddHours(8), slots[0].StartDateTime);
			TimeSlotDescriptorUIElement descriptor = this.Area<TimeSlotDescriptorAreaUIElement>().ChildElements
				.OfType<TimeSlotDescriptorUIElement>().First();
			Assert.Same(this.dayView.TimeSlots[16], descriptor.FirstTimeSlot);
			// The descriptor column lines up with the first visible slot.
			Assert.Equal(slots[0].Rect.Top, descriptor.Rect.Top);

			// the appointment lies over the 9:00 and 9:30 slots, framed because it is selected
			AppointmentUIElement meetingUI = this.AppointmentElement(meeting);
			// Slot 18 (9:00) and slot 19 (9:30) bound the 9:00 to 10:00 appointment top and
			// bottom.
			Assert.Equal(this.Slot(0, 18).Rect.Top, meetingUI.Rect.Top);
			Assert.Equal(this.Slot(0, 19).Rect.Bottom, meetingUI.Rect.Bottom);
			Assert.True(this.Day(0).Rect.Contains(meetingUI.Rect));
			Assert.True(this.Day(0).ChildElements.OfType<AppointmentSelectedUIElement>().Single().Rect.Contains(meetingUI.Rect));
			// The public lookup returns the same element the tree walk found.
			Assert.Same(meetingUI, this.dayView.GetUIElementFromAppointment(meeting, Monday));

			// the all-day appointment over Monday and the holiday over Tuesday, each in its column
			List<AllDayEventUIElement> events = this.Area<AllDayEventAreaUIElement>().ChildElements.OfType<AllDayEventUIElement>().ToList();
			Assert.Equal(2, events.Count);
			AllDayEventUIElement tripUI = events.Single(e => e.AllDayEvent == trip);
			AllDayEventUIElement holidayUI = events.Single(e => e.AllDayEvent == holiday);
			// Each bar is placed by the X centre of its bar falling inside its day column.
			Assert.True(this.Day(0).IsXCoordinateInElement(Center(tripUI).X));
			Assert.True(this.Day(1).IsXCoordinateInElement(Center(holidayUI).X));
			// Both bars share the first row, since they cover different days.
			Assert.Equal(tripUI.Rect.Top, holidayUI.Rect.Top);
			Assert.True(this.Area<AllDayEventAreaUIElement>().Rect.Contains(tripUI.Rect));

			// an appointment of a day or more goes to the all-day area too, in a second row under Monday
			Appointment longOne = this.Info.Appointments.Add(Monday.AddHours(10), Tuesday.AddHours(12), "Long");
			// Running from Monday 10:00 to Tuesday 12:00, it gets no timed element in either
			// column.
			Assert.Null(this.AppointmentElement(longOne));
			AllDayEventUIElement longUI = this.Area<AllDayEventAreaUIElement>().ChildElements.OfType<AllDayEventUIElement>()
				.Single(e => e.AllDayEvent == longOne);
			// The Monday trip holds the first row, so this bar is pushed to a lower row.
			Assert.True(longUI.Rect.Top > this.Area<AllDayEventAreaUIElement>().ChildElements.OfType<AllDayEventUIElement>()
				.Single(e => e.AllDayEvent == trip).Rect.Top);
		}

		[Fact]
		public void D1_AHolidayBarShowsNoTextOfAnotherActivity()
		{
			Appointment trip = this.Info.Appointments.Add(Monday, Tuesday, "Conference trip");
			trip.AllDayEvent = true;
			// The trip's bar has child elements, such as its text, which gives the holiday's empty
			// child list below something to differ from.
			Assert.NotEmpty(ElementTree.All<AllDayEventUIElement>(this.Root).Single().ChildElements);

			// the holiday, laid out first, reuses the trip's bar element
			Holiday holiday = this.Info.Holidays.Add(Monday, Monday, "Holiday");
			Assert.Empty(ElementTree.All<AllDayEventUIElement>(this.Root).Single(e => e.AllDayEvent == holiday).ChildElements);
		}

		[Fact]
		public void D1_TheLastSlotsAppointmentsEndAtMidnight()
		{
			// Ends at Tuesday midnight; slot 47 starts at 23:30, since 47 × 30 minutes is 23.5
			// hours, and is the last slot of the day.
			Appointment late = this.Info.Appointments.Add(Monday.AddHours(23.5), Tuesday, "Late");
			this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "Morning");
			// The morning appointment is added so the query has something to leave out: only the
			// late one may be returned for slot 47.
			Assert.Same(late, this.dayView.VisibleDays[Monday].GetAppointments(this.dayView.TimeSlots[47]).Cast<Appointment>().Single());
		}

		[Fact]
		public void D1_OverlappingAppointmentsShareTheColumn()
		{
			// A covers 9:00 to 10:00 and B covers 9:30 to 11:00, so they overlap from 9:30 to
			// 10:00.
			Appointment first = this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "A");
			Appointment second = this.Info.Appointments.Add(Monday.AddHours(9.5), Monday.AddHours(11), "B");

			Rectangle a = this.AppointmentElement(first).Rect;
			Rectangle b = this.AppointmentElement(second).Rect;
			Assert.False(a.IntersectsWith(b));
			// Laid out side by side, A to the left, rather than stacked on each other.
			Assert.True(a.Right <= b.Left);
			// B still starts at its own time, slot 19 (9:30).
			Assert.Equal(this.Slot(0, 19).Rect.Top, b.Top);
		}

		#endregion // D1 display

		#region D2 visible days

		[Fact]
		public void D2_VisibleDaysFollowTheSelectedDates()
		{
			// The range is cleared first, so the visible days come only from the new range.
			this.Info.SelectedDateRanges.Clear();
			this.Info.SelectedDateRanges.Add(Monday, Monday.AddDays(2));
			Assert.Equal(new[] { Monday, Tuesday, Monday.AddDays(2) }, this.dayView.VisibleDays.Cast<VisibleDay>().Select(d => d.Date));
			Assert.Equal(3, this.Area<DayAreaUIElement>().ChildElements.Count);

			this.Info.SelectedDateRanges.Clear();
			this.Info.SelectedDateRanges.Add(Monday.AddDays(4), Monday.AddDays(4));
			Assert.Equal(Monday.AddDays(4), this.dayView.VisibleDays.Cast<VisibleDay>().Single().Date);
			Assert.Equal(Monday.AddDays(4), this.Day(0).Date);

			// at most 14 days, the first ones
			this.Info.SelectedDateRanges.Add(Monday.AddDays(10), Monday.AddDays(30));
			Assert.Equal(14, this.dayView.VisibleDays.Count);
			Assert.Equal(Monday.AddDays(4), this.dayView.VisibleDays[0].Date);
			Assert.Equal(Monday.AddDays(22), this.dayView.VisibleDays[13].Date);
		}

		[Fact]
		public void D2_VisibleDaysCollectionLimitAndDuplicateCheck()
		{
			VisibleDaysCollection days = this.dayView.VisibleDays;
			// Monday is already visible from the constructor, so adding it again throws. The
			// message is asserted exactly, including the short date text of the current culture.
			InvalidOperationException duplicate = Assert.Throws<InvalidOperationException>(() => days.Add(Monday));
			Assert.Equal("LER_Exception_375: " + Monday.ToShortDateString(), duplicate.Message);

			// Monday and Tuesday are already there, so i from 2 to MAX_VISIBLE_DAYS minus 1 adds
			// 12 more and fills the collection to 14.
			for ( int i = 2; i < VisibleDaysCollection.MAX_VISIBLE_DAYS; i++ )
				days.Add(Monday.AddDays(i));
			// The fifteenth add throws, and the count stays at 14.
			InvalidOperationException full = Assert.Throws<InvalidOperationException>(() => days.Add(Monday.AddDays(20)));
			Assert.Equal("LER_Exception_374: 14", full.Message);
			Assert.Equal(14, days.Count);
		}

		[Fact]
		public void D2_VisibleDayAppointmentsForATimeSpan()
		{
			Appointment morning = this.Info.Appointments.Add(Tuesday.AddHours(9), Tuesday.AddHours(10), "Morning");
			this.Info.Appointments.Add(Tuesday.AddHours(13), Tuesday.AddHours(14), "Afternoon");
			this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "Other day");

			VisibleDay tuesday = this.dayView.VisibleDays[Tuesday];
			// The span is given on Monday's date, yet it finds the Tuesday 9:00 appointment and
			// not the Monday one. The test thus pins that only the time of day of the span is
			// matched against this visible day.
			AppointmentsSubsetCollection found = tuesday.GetAppointments(Monday.AddHours(9.5), Monday.AddHours(11));
			Assert.Single(found);
			Assert.Same(morning, found[0]);
			// Slot 18 is 9:00, so only the Tuesday morning appointment falls in it.
			Assert.Single(tuesday.GetAppointments(this.dayView.TimeSlots[18]));
		}

		#endregion // D2 visible days

		#region D8 scrolling

		[Fact]
		public void D8_ScrollingClampsAtBothEnds()
		{
			ScrollBarInfo scrollBar = this.dayView.ScrollBarInfo;
			// Negative values clamp to 0, and the first shown slot follows.
			this.dayView.FirstVisibleTimeSlotIndex = -5;
			Assert.Equal(0, this.dayView.FirstVisibleTimeSlotIndex);
			Assert.Equal(0, this.Day(0).ChildElements.OfType<TimeSlotUIElement>().First().TimeSlotIndex);

			this.dayView.FirstVisibleTimeSlotIndex = 1000;
			// The largest first index is the one that still fills the view down to slot 47, so
			// setting 1000 clamps to it.
			int largest = this.dayView.LargestAllowableFirstVisibleTimeSlotIndex;
			Assert.Equal(largest, this.dayView.FirstVisibleTimeSlotIndex);
			Assert.True(largest > 0 && largest < 47);
			Assert.Equal(47, this.dayView.LastVisibleTimeSlotIndex);
			// The scroll bar's Value mirrors the first visible slot index.
			Assert.Equal(largest, scrollBar.Value);

			// Scrolling past the end clamps the same way as setting the property; a negative
			// ScrollBy moves back by exactly that many slots.
			this.dayView.ScrollBy(100);
			Assert.Equal(largest, this.dayView.FirstVisibleTimeSlotIndex);
			this.dayView.ScrollBy(-3);
			Assert.Equal(largest - 3, this.dayView.FirstVisibleTimeSlotIndex);
			Assert.Equal(largest - 3, scrollBar.Value);

			// the wheel: a notch down shows later slots
			this.dayView.FirstVisibleTimeSlotIndex = 10;
			// A delta of -120 is one wheel notch downward.
			this.Root.ProcessMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 100, 200, -120));
			// One notch moves the lines-per-notch system setting, with at least one slot: a
			// setting of 3 takes index 10 to 13.
			Assert.Equal(10 + Math.Max(1, SystemInformation.MouseWheelScrollLines), this.dayView.FirstVisibleTimeSlotIndex);

			// the scroll bar: its lower arrow scrolls one slot
			this.dayView.FirstVisibleTimeSlotIndex = 10;
			ScrollBarUIElement bar = this.Area<ScrollBarUIElement>();
			// Three pixels above the bar's bottom lies on the lower arrow button.
			Point arrow = new Point(Center(bar).X, bar.Rect.Bottom - 3);
			this.Down(arrow);
			this.Up(arrow);
			Assert.Equal(11, this.dayView.FirstVisibleTimeSlotIndex);
			// The layout follows the new index, not only the property.
			Assert.Equal(11, this.Day(0).ChildElements.OfType<TimeSlotUIElement>().First().TimeSlotIndex);
		}

		[Fact]
		public void D8_AppointmentOutOfViewIsScrolledIntoView()
		{
			Appointment late = this.Info.Appointments.Add(Monday.AddHours(21), Monday.AddHours(22), "Late");
			// From slot 0 the view ends well before slot 42 (21:00), so the late appointment has
			// no element.
			this.dayView.FirstVisibleTimeSlotIndex = 0;
			Assert.False(this.dayView.IsAppointmentInView(late, Monday));
			Assert.Null(this.AppointmentElement(late));

			// Returns true because it had to scroll; the second call below returns false because
			// the appointment is already in view.
			Assert.True(this.dayView.ScrollAppointmentIntoView(late, Monday));
			Assert.True(this.dayView.IsAppointmentInView(late, Monday));
			// Slot 42 is 21:00: 42 × 30 minutes is 21 hours.
			Assert.Equal(this.Slot(0, 42).Rect.Top, this.AppointmentElement(late).Rect.Top);
			Assert.False(this.dayView.ScrollAppointmentIntoView(late, Monday));
		}

		#endregion // D8 scrolling

		#region D3 time slot selection

		[Fact]
		public void D3_MouseSelectsTimeSlotsAndKeysMoveTheSelection()
		{
			// Dragging from slot 18 to slot 20 selects 9:00, 9:30 and 10:00, so 10:00 is in the
			// range and 10:30 (slot 21) is not.
			this.Down(Center(this.Slot(0, 18)));
			this.Move(Center(this.Slot(0, 20)));
			this.Up(Center(this.Slot(0, 20)));

			Assert.True(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(9)));
			Assert.True(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(10)));
			Assert.False(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(10.5)));
			Assert.True(this.Slot(0, 19).IsSelected);
			Assert.True(this.dayView.SelectedVisibleDays.Exists(Monday));

			// the mouse is up: moving no longer changes the selection
			this.Move(Center(this.Slot(0, 22)));
			Assert.False(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(11)));

			// Down moves the single selected slot, Shift+Down extends it
			this.Down(Center(this.Slot(0, 18)));
			this.Up(Center(this.Slot(0, 18)));
			this.Key(Keys.Down);
			Assert.True(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(9.5)));
			Assert.False(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(9)));
			// Shift keeps the anchor at 9:30 and extends the range down to 10:00.
			this.Key(Keys.Down | Keys.Shift);
			Assert.True(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(9.5)));
			Assert.True(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(10)));
			// A plain Up collapses the range to one slot, one above the previous single slot.
			this.Key(Keys.Up);
			Assert.True(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(9)));
			Assert.False(this.dayView.IsDateTimeInSelectedTimeSlotRange(Monday.AddHours(10)));

			// the selection is kept in view
			int last = this.dayView.LastVisibleTimeSlotIndex;
			// Scrolls so that the last index is at the bottom, then selects the slot just above
			// it.
			this.dayView.EnsureTimeSlotVisible(last, false);
			this.Down(Center(this.Slot(0, last - 1)));
			this.Up(Center(this.Slot(0, last - 1)));
			int first = this.dayView.FirstVisibleTimeSlotIndex;
			// The second Down lands on last + 1, below the old bottom, so the view must scroll for
			// Slot(0, last + 1) to exist.
			this.Key(Keys.Down);
			this.Key(Keys.Down);
			Assert.True(this.dayView.FirstVisibleTimeSlotIndex > first);
			Assert.True(this.Slot(0, last + 1).IsSelected);
		}

		#endregion // D3 time slot selection

		#region D4 Tab

		[Fact]
		public void D4_TabSelectsTheNextAppointmentInTheSelectedRange()
		{
			Appointment first = this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "First");
			// A week later, outside the selected range, so Tab never reaches it and the third Tab
			// wraps back to the first appointment.
			this.Info.Appointments.Add(Monday.AddDays(7), Monday.AddDays(7).AddHours(1), "Outside");
			// At 20:00 this appointment is below the initial view, and the Tab must scroll it into
			// view.
			Appointment second = this.Info.Appointments.Add(Tuesday.AddHours(20), Tuesday.AddHours(21), "Second");

			this.Key(Keys.Tab);
			Assert.True(first.Selected);
			this.Key(Keys.Tab);
			Assert.True(second.Selected);
			Assert.False(first.Selected);
			// Tab replaces the selection rather than adding to it.
			Assert.Single(this.Info.SelectedAppointments);
			Assert.True(this.dayView.IsAppointmentInView(second, Tuesday));
			this.Key(Keys.Tab);
			Assert.True(first.Selected);
		}

		#endregion // D4 Tab

		#region D5 drag

		[Fact]
		public void D5_DraggingMovesTheAppointmentsAndCancelKeepsThem()
		{
			Appointment meeting = this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "Meeting");
			List<string> raised = new List<string>();
			// Read by the handler at event time, so the same handler cancels the first drag and
			// allows the second.
			bool cancel = true;
			this.dayView.BeforeAppointmentsMoved += delegate(object sender, CancelableAppointmentsEventArgs e)
			{
				raised.Add("before");
				Assert.Equal(new[] { meeting }, e.Appointments);
				// The before-event is raised while the drag state is still active.
				Assert.True(this.dayView.IsStateActive(UltraDayViewState.DraggingAppointments));
				e.Cancel = cancel;
			};
			this.dayView.AfterAppointmentsMoved += delegate { raised.Add("after"); };

			// cancelled: the appointment stays
			Point start = Center(this.AppointmentElement(meeting));
			this.Down(start);
			this.Move(new Point(start.X, start.Y + 2 * this.dayView.TimeSlotHeight));
			this.Up(new Point(start.X, start.Y + 2 * this.dayView.TimeSlotHeight));
			// Cancelling suppresses the after-event and leaves the times unchanged.
			Assert.Equal(new[] { "before" }, raised);
			Assert.Equal(Monday.AddHours(9), meeting.StartDateTime);
			// The drag state ends on mouse up even when the move was cancelled.
			Assert.False(this.dayView.IsStateActive(UltraDayViewState.DraggingAppointments));

			// moved two slots down and one day right
			cancel = false;
			raised.Clear();
			start = Center(this.AppointmentElement(meeting));
			// Two slot heights lower and in Tuesday's column: 9:00 Monday becomes 10:00 Tuesday,
			// and the one-hour length is kept, so it ends at 11:00.
			Point end = new Point(Center(this.Day(1)).X, start.Y + 2 * this.dayView.TimeSlotHeight);
			this.Down(start);
			this.Move(end);
			this.Up(end);
			Assert.Equal(new[] { "before", "after" }, raised);
			Assert.Equal(Tuesday.AddHours(10), meeting.StartDateTime);
			Assert.Equal(Tuesday.AddHours(11), meeting.EndDateTime);
			// The element now lives under Tuesday's column.
			Assert.Same(this.Day(1), this.AppointmentElement(meeting).Parent);

			// into the all-day area: it becomes an all-day appointment
			start = Center(this.AppointmentElement(meeting));
			// Dropped over the middle of the all-day area, so the appointment keeps its date and
			// loses its timed element.
			end = new Point(start.X, Center(this.Area<AllDayEventAreaUIElement>()).Y);
			this.Down(start);
			this.Move(end);
			this.Up(end);
			Assert.True(meeting.AllDayEvent);
			Assert.Equal(Tuesday, meeting.StartDateTime.Date);
			Assert.Null(this.AppointmentElement(meeting));
		}

		[Fact]
		public void D5_AnAllDayAppointmentDraggedAlongTheAreaStaysAllDay()
		{
			// a holiday in the first row on Tuesday, the appointment in the second; on Monday it fits the first row
			this.Info.Holidays.Add(Tuesday, Tuesday, "Holiday");
			Appointment trip = this.Info.Appointments.Add(Tuesday, Tuesday.AddDays(1), "Trip");
			trip.AllDayEvent = true;
			Point start = Center(ElementTree.All<AllDayEventUIElement>(this.Root).Single(e => e.AllDayEvent == trip));
			// Same height, Monday's column: a purely sideways drag within the all-day area.
			Point end = new Point(Center(this.Day(0)).X, start.Y);

			this.Down(start);
			this.Move(end);
			// The pointer moves once more and Up is sent back at Monday's centre; the assert then
			// checks only the final state.
			this.Move(new Point(end.X + 2, end.Y));
			this.Up(end);
			Assert.True(trip.AllDayEvent);
			// The start moves by exactly the column shift, one day back to Monday midnight.
			Assert.Equal(Monday, trip.StartDateTime);
		}

		[Fact]
		public void D5_AnAllDayAppointmentDraggedIntoTheSlotsLandsUnderThePointer()
		{
			// on its way in it is for a moment a 24-hour appointment that shares Tuesday with the workshop (two rows)
			Appointment dayOff = this.Info.Appointments.Add(Monday, Tuesday, "Day off");
			dayOff.AllDayEvent = true;
			// Runs from Tuesday 9:00 into Wednesday, so it occupies Tuesday in the all-day area
			// alongside the dragged appointment.
			this.Info.Appointments.Add(Tuesday.AddHours(9), Tuesday.AddHours(36), "Workshop");
			Point start = Center(ElementTree.All<AllDayEventUIElement>(this.Root).Single(e => e.AllDayEvent == dayOff));
			// The first shown slot index is read from the layout rather than assumed, so the
			// target slot is four slots below whatever is at the top.
			int firstSlot = this.Day(0).ChildElements.OfType<TimeSlotUIElement>().Min(s => s.TimeSlotIndex);
			Point end = Center(this.Slot(0, firstSlot + 4));
			DateTime underThePointer = this.Slot(0, firstSlot + 4).StartDateTime;

			this.Down(start);
			// Passes through the first slot and a pixel above the target before reaching it, so
			// the final position is a small move within the timed area.
			this.Move(Center(this.Slot(0, firstSlot)));
			this.Move(new Point(end.X, end.Y - 1));
			this.Move(end);
			this.Up(end);
			// The new start is the start time of the slot under the pointer at release.
			Assert.Equal(underThePointer, dayOff.StartDateTime);
		}

		#endregion // D5 drag

		#region D6 resize

		[Fact]
		public void D6_ResizingByTheBottomAndTopEdges()
		{
			Appointment meeting = this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "Meeting");
			int slot = this.dayView.TimeSlotHeight;

			Rectangle rect = this.AppointmentElement(meeting).Rect;
			// Two pixels above the bottom edge lands on the resize handle, not on the appointment
			// body.
			Point bottom = new Point(rect.X + rect.Width / 2, rect.Bottom - 2);
			this.Down(bottom);
			this.Move(new Point(bottom.X, bottom.Y + 2 * slot));
			// The end is updated during the move, before the button is released: two slots past
			// 10:00 is 11:00.
			Assert.Equal(Monday.AddHours(11), meeting.EndDateTime);
			this.Up(new Point(bottom.X, bottom.Y + 2 * slot));
			// A bottom resize leaves the start alone.
			Assert.Equal(Monday.AddHours(9), meeting.StartDateTime);

			// released: moving again changes nothing
			this.Move(new Point(bottom.X, bottom.Y + 4 * slot));
			Assert.Equal(Monday.AddHours(11), meeting.EndDateTime);

			rect = this.AppointmentElement(meeting).Rect;
			// Two pixels below the top edge grabs the top handle; moving up one slot takes the
			// start from 9:00 to 8:30, and the end stays at 11:00.
			Point top = new Point(rect.X + rect.Width / 2, rect.Top + 2);
			this.Down(top);
			this.Move(new Point(top.X, top.Y - slot));
			this.Up(new Point(top.X, top.Y - slot));
			Assert.Equal(Monday.AddHours(8.5), meeting.StartDateTime);
			Assert.Equal(Monday.AddHours(11), meeting.EndDateTime);
		}

		#endregion // D6 resize

		#region D7 tooltip

		[Fact]
		public void D7_HoveringAnAppointmentShowsItsToolTip()
		{
			Appointment meeting = this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "Meeting");
			bool cancel = false;
			// Checks the default text holds the subject, then replaces it; the view shows the
			// replaced text.
			this.dayView.BeforeAppointmentToolTipDisplayed += delegate(object sender, BeforeAppointmentToolTipDisplayedEventArgs e)
			{
				Assert.Same(meeting, e.Appointment);
				Assert.Contains("Meeting", e.ToolTipText);
				e.ToolTipText = "Replaced";
				e.Cancel = cancel;
			};

			Point inside = Center(this.AppointmentElement(meeting));
			// MouseButtons.None makes this a hover, not a drag.
			this.Root.ProcessMouseMove(new MouseEventArgs(MouseButtons.None, 0, inside.X, inside.Y, 0));
			Assert.Equal("Replaced", this.dayView.ToolTip.ToolTipText);

			// leaving hides (and drops) the tooltip
			Point outside = Center(this.Slot(0, 22));
			this.Root.ProcessMouseMove(new MouseEventArgs(MouseButtons.None, 0, outside.X, outside.Y, 0));
			// toolTip is the backing field; the public ToolTip property is read only when a
			// tooltip is expected, so this null shows the tooltip object itself was dropped.
			Assert.Null(this.dayView.toolTip);

			cancel = true;
			this.Root.ProcessMouseMove(new MouseEventArgs(MouseButtons.None, 0, inside.X, inside.Y, 0));
			// A cancelled tooltip is shown with empty text.
			Assert.Equal(string.Empty, this.dayView.ToolTip.ToolTipText);
		}

		[Fact]
		public void D7_ToolTipPopupKeepsTheFocusAndClearOfThePointer()
		{
			// low on the screen, with a text taller than the screen: above the appointment, cut short of it
			// (the real pointer is put in a corner the form does not reach, so it moves no tooltip)
			Rectangle screen = Screen.PrimaryScreen.WorkingArea;
			// The real cursor is parked at the top-right corner of the working area.
			Cursor.Position = new Point(screen.Right - 1, screen.Top);
			// The form's bottom edge sits on the working area's bottom edge, leaving no room below
			// the appointment.
			this.form.Top = screen.Bottom - this.form.Height;
			Appointment meeting = this.Info.Appointments.Add(Monday.AddHours(11), Monday.AddHours(12), "Meeting");
			// screen.Height / 10 line breaks add up to more height than the working area when a
			// line is over 10 pixels tall.
			this.dayView.BeforeAppointmentToolTipDisplayed += (sender, e) => e.ToolTipText = new string('\n', screen.Height / 10) + "End";
			this.dayView.Focus();
			Application.DoEvents();

			Func<Form> hover = delegate
			{
				Point inside = Center(this.AppointmentElement(meeting));
				this.Root.ProcessMouseMove(new MouseEventArgs(MouseButtons.None, 0, inside.X, inside.Y, 0));
				// The popup form is the tooltip's private field "form", read by reflection since
				// it is created asynchronously after the hover.
				FieldInfo popupField = this.dayView.ToolTip.GetType().GetField("form", BindingFlags.Instance | BindingFlags.NonPublic);
				// Pumps messages for up to 3 seconds until the popup exists; the final DoEvents
				// lets it finish showing before it is returned.
				for ( DateTime until = DateTime.Now.AddSeconds(3); popupField.GetValue(this.dayView.ToolTip) == null && DateTime.Now < until; )
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
				Application.DoEvents();
				return (Form)popupField.GetValue(this.dayView.ToolTip);
			};
			Form popup = hover();
			Assert.True(popup.Visible);
			// The view still has the focus after the popup appears.
			Assert.True(this.dayView.Focused);
			// Placed above the appointment: the popup's bottom is above the appointment's top on
			// screen.
			Assert.True(popup.Bounds.Bottom < this.dayView.RectangleToScreen(this.AppointmentElement(meeting).Rect).Top);

			// high on the screen: below the appointment, cut to the screen
			Point outside = Center(this.Slot(0, 26));
			// Moving off the appointment first hides the current popup, so the next hover shows a
			// new one at the new position.
			this.Root.ProcessMouseMove(new MouseEventArgs(MouseButtons.None, 0, outside.X, outside.Y, 0));
			this.form.Top = screen.Top;
			Application.DoEvents();
			popup = hover();
			Assert.True(popup.Bounds.Top > this.dayView.RectangleToScreen(this.AppointmentElement(meeting).Rect).Bottom);
			// With the form at the top, the popup goes below the appointment and is cut at the
			// screen's bottom.
			Assert.True(popup.Bounds.Bottom <= screen.Bottom);
		}

		[Fact]
		public void D7_ResizingHidesTheToolTip()
		{
			Appointment meeting = this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "Meeting");
			Rectangle rect = this.AppointmentElement(meeting).Rect;
			Point bottom = new Point(rect.X + rect.Width / 2, rect.Bottom - 2);
			this.Root.ProcessMouseMove(new MouseEventArgs(MouseButtons.None, 0, bottom.X, bottom.Y, 0));
			// Hovering the resize handle shows the appointment's tooltip.
			Assert.NotNull(this.dayView.toolTip);

			this.Down(bottom);
			this.Move(new Point(bottom.X, bottom.Y + this.dayView.TimeSlotHeight));
			// The first resize move drops the tooltip while the button is still down.
			Assert.Null(this.dayView.toolTip);
			this.Up(new Point(bottom.X, bottom.Y + this.dayView.TimeSlotHeight));
		}

		#endregion // D7 tooltip

		#region D9 dialog

		[Fact]
		public void D9_DoubleClickOpensTheAppointmentDialog()
		{
			// on a time slot: a new appointment of one slot there
			Point point = Center(this.Slot(0, 20));
			string name = WithDialog(delegate
			{
				// Mirrors the order Windows delivers a double click in: press, release, a second
				// press with a count of 2, the double-click, then the release.
				this.Down(point);
				this.Up(point);
				this.Down(point, 2);
				this.Root.ProcessMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
				this.Up(point);
			}, dialog => dialog.Controls.Find("subjectTextBox", true)[0].Text = "New");

			Assert.Equal("AppointmentDialog", name);
			// The test began with no appointments, so index 0 is the one the dialog added.
			Appointment added = this.Info.Appointments[0];
			Assert.Equal("New", added.Subject);
			// Slot 20 is 10:00, and the new appointment fills exactly that slot, ending at 10:30.
			Assert.Equal(Monday.AddHours(10), added.StartDateTime);
			Assert.Equal(Monday.AddHours(10.5), added.EndDateTime);

			// on the appointment: the dialog edits it
			point = Center(this.AppointmentElement(added));
			name = WithDialog(delegate
			{
				this.Down(point);
				this.Up(point);
				this.Down(point, 2);
				this.Root.ProcessMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
				this.Up(point);
			}, dialog => dialog.Controls.Find("subjectTextBox", true)[0].Text = "Edited");
			Assert.Equal("Edited", added.Subject);
			// Editing through the dialog adds no second appointment.
			Assert.Single(this.Info.Appointments);

			// no dialog when the automatic dialog is off
			this.dayView.AutoAppointmentDialog = false;
			point = Center(this.Slot(0, 22));
			name = WithDialog(delegate
			{
				this.Down(point);
				this.Root.ProcessMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
				this.Up(point);
				// Pumps messages for about 250 ms, so a dialog that opened late would still be
				// seen by the timer before WithDialog returns.
				for ( int i = 0; i < 5; i++ )
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}
			}, dialog => { });
			Assert.Null(name);
		}

		#endregion // D9 dialog

		#region D10 in-place edit

		[Fact]
		public void D10_ClickOnASelectedAppointmentEditsItsSubject()
		{
			Appointment meeting = this.Info.Appointments.Add(Monday.AddHours(9), Monday.AddHours(10), "Meeting");
			Point point = Center(this.AppointmentElement(meeting));

			// the first click selects, the second (on the selected appointment) makes the edit pending
			this.Down(point);
			this.Up(point);
			Assert.True(meeting.Selected);
			// The first click only selects; the edit becomes pending on a click on an already
			// selected appointment.
			Assert.False(this.dayView.InPlaceApptEditManager.EditIsPending);
			this.Down(point);
			this.Up(point);
			Assert.True(this.dayView.InPlaceApptEditManager.EditIsPending);

			// The pending edit starts after a delay, so the test pumps messages for up to 5
			// seconds until the editor is up.
			DateTime until = DateTime.Now.AddSeconds(5);
			while ( !this.dayView.InPlaceApptEditManager.EditInProgress && DateTime.Now < until )
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(this.dayView.InPlaceApptEditManager.EditInProgress);
			TextBox editor = this.dayView.InPlaceApptEditManager.Editor;
			Assert.Equal("Meeting", editor.Text);
			// The editor sits inside the appointment's rectangle.
			Assert.True(this.AppointmentElement(meeting).Rect.Contains(editor.Bounds));

			editor.Text = "Renamed";
			// true saves the editor text to the subject.
			this.dayView.InPlaceApptEditManager.EndCurrentEdit(true);
			Assert.Equal("Renamed", meeting.Subject);
			Assert.False(this.dayView.InPlaceApptEditManager.EditInProgress);
			// Ending the edit removes the text box from the view's controls.
			Assert.DoesNotContain(editor, this.dayView.Controls.Cast<Control>());

			// cancelled: the subject stays
			this.Down(point);
			this.Up(point);
			// The deadline is until + 5 seconds, which gives this wait its own time beyond the
			// first wait's limit.
			while ( !this.dayView.InPlaceApptEditManager.EditInProgress && DateTime.Now < until.AddSeconds(5) )
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			this.dayView.InPlaceApptEditManager.Editor.Text = "Lost";
			// false discards the text, so the subject stays as saved before.
			this.dayView.InPlaceApptEditManager.EndCurrentEdit(false);
			Assert.Equal("Renamed", meeting.Subject);

			// a scroll ends the edit, saved, rather than leave the editor where the appointment was
			this.Down(point);
			this.Up(point);
			// The deadline moves on another 5 seconds for the third edit.
			while ( !this.dayView.InPlaceApptEditManager.EditInProgress && DateTime.Now < until.AddSeconds(10) )
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			this.dayView.InPlaceApptEditManager.Editor.Text = "Scrolled";
			// A one-slot scroll is enough to end the edit, keeping the typed text.
			this.dayView.ScrollBy(1);
			Assert.False(this.dayView.InPlaceApptEditManager.EditInProgress);
			Assert.Equal("Scrolled", meeting.Subject);
		}

		#endregion // D10 in-place edit
	}
}
