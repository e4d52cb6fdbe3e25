/*
 * Exercises UltraCalendarInfo through xUnit facts: day and week lookup, appointment subset and
 * activity queries, selection bookkeeping, the Changed event and the appointment dialog. Each fact
 * builds its own UltraCalendarInfo, so the only state shared between facts is the thread culture,
 * which WithCulture sets and then restores around the week facts. The dialog fact relies on
 * DisplayAppointmentDialog not returning until the dialog closes, so a WinForms timer fills in and
 * accepts the dialog while the call waits.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Day = Infragistics.Win.UltraWinSchedule.Day;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

namespace UltraWinSchedule.Tests
{
	public class CalendarInfoTests
	{
		#region Days

		[Fact]
		public void GetDayGivesOneDayPerDate()
		{
			UltraCalendarInfo info = new UltraCalendarInfo();
			Day day = info.GetDay(new DateTime(2024, 3, 5), true);

			// The time of day is dropped, so 14:30 on the same date gives the very same Day
			// object.
			Assert.Same(day, info.GetDay(new DateTime(2024, 3, 5, 14, 30, 0), true));
			// Once a day exists, asking without create returns it instead of null.
			Assert.Same(day, info.GetDay(new DateTime(2024, 3, 5), false));
			Assert.NotSame(day, info.GetDay(new DateTime(2024, 3, 6), true));
		}

		[Fact]
		public void GetDayWithoutCreateGivesNullUnlessTheDateHasActivity()
		{
			UltraCalendarInfo info = new UltraCalendarInfo();
			Assert.Null(info.GetDay(new DateTime(2024, 3, 5), false));

			// The appointment gives the date activity, so the lookup that follows without create
			// finds a Day listing it.
			Appointment appointment = info.Appointments.Add(new DateTime(2024, 3, 5, 9, 0, 0), new DateTime(2024, 3, 5, 10, 0, 0), "Meeting");
			Day day = info.GetDay(new DateTime(2024, 3, 5), false);

			Assert.NotNull(day);
			Assert.Equal(new[] { appointment }, day.Appointments.Cast<Appointment>());
		}

		#endregion Days

		#region Weeks

		[Fact]
		public void WeekAcrossYearEndBelongsToTheYearOfJanuaryFirstUnderFirstDayRule()
		{
			// en-US weeks start on Sunday and use the first-day rule. Sunday 31 Dec 2023 to
			// Saturday 6 Jan 2024 holds 1 January, so that week is week 1 of 2024. Saturday 30 Dec
			// falls in the week before, week 52 of 2023.
			WithCulture("en-US", delegate
			{
				UltraCalendarInfo info = new UltraCalendarInfo();
				Week week = info.GetWeek(new DateTime(2023, 12, 31));

				Assert.Equal(1, week.WeekNumber);
				Assert.Equal(2024, week.Year.YearNumber);
				Assert.Same(week, info.GetWeek(new DateTime(2024, 1, 6)));
				Assert.Same(week, info.GetWeek(1, 2024));
				Assert.Equal(52, info.GetWeek(new DateTime(2023, 12, 30)).WeekNumber);
			});
		}

		[Fact]
		public void WeekAcrossYearEndFollowsTheFourDayRule()
		{
			// de-DE weeks start on Monday and need four days in the new year. Mon 28 Dec 2020 to
			// Sun 3 Jan 2021 has only three 2021 days, so it is week 53 of 2020. Mon 30 Dec 2024
			// to Sun 5 Jan 2025 has five 2025 days, so it is week 1 of 2025.
			WithCulture("de-DE", delegate
			{
				UltraCalendarInfo info = new UltraCalendarInfo();

				Week week53 = info.GetWeek(new DateTime(2021, 1, 1));
				Assert.Equal(53, week53.WeekNumber);
				Assert.Equal(2020, week53.Year.YearNumber);
				Assert.Same(week53, info.GetWeek(53, 2020));

				Week week1 = info.GetWeek(new DateTime(2024, 12, 31));
				Assert.Equal(1, week1.WeekNumber);
				Assert.Equal(2025, week1.Year.YearNumber);
				Assert.Same(week1, info.GetWeek(1, 2025));
			});
		}

		#endregion Weeks

		#region Subset and activity

		[Fact]
		public void SubsetHoldsOverlappingAppointmentsButNotTouchingOnes()
		{
			UltraCalendarInfo info = new UltraCalendarInfo();
			DateTime nine = new DateTime(2024, 3, 5, 9, 0, 0);
			Appointment appointment = info.Appointments.Add(nine, nine.AddHours(1), "Meeting");
			Appointment instant = info.Appointments.Add(nine.AddHours(1), nine.AddHours(1), "Call");

			// 9:30 to 9:59 lies inside the 9:00 to 10:00 meeting, and the zero-length call at
			// 10:00 falls outside it.
			Assert.Equal(new[] { appointment }, Subset(info, nine.AddMinutes(30), nine.AddMinutes(59), true));
			// The meeting ends exactly at 10:00 where this range starts, so only the call at 10:00
			// counts.
			Assert.Equal(new[] { instant }, Subset(info, nine.AddHours(1), nine.AddMinutes(90), true));
			// This range ends at 9:00, where the meeting starts, so touching ends do not overlap.
			Assert.Empty(Subset(info, nine.AddMinutes(-30), nine, true));

			appointment.AllDayEvent = true;
			// With includeAllDayEvents false, the meeting is left out once it is marked all-day.
			Assert.Empty(Subset(info, nine, nine.AddMinutes(30), false));
		}

		[Fact]
		public void DoesDateRangeHaveVisibleActivityCountsOnlyVisibleAppointments()
		{
			UltraCalendarInfo info = new UltraCalendarInfo();
			DateTime date = new DateTime(2024, 3, 5);
			Assert.False(info.DoesDateRangeHaveVisibleActivity(date));

			// 23:00 to 01:00 the next day spans two dates, so both 5 and 6 March report activity.
			Appointment appointment = info.Appointments.Add(date.AddHours(23), date.AddHours(25), "Late");
			Assert.True(info.DoesDateRangeHaveVisibleActivity(date));
			Assert.True(info.DoesDateRangeHaveVisibleActivity(date.AddDays(1)));
			Assert.True(info.DoesDateRangeHaveVisibleActivity(date.AddDays(-3), date.AddHours(1)));
			Assert.False(info.DoesDateRangeHaveVisibleActivity(date.AddDays(2), date.AddDays(5)));

			appointment.Visible = false;
			Assert.False(info.DoesDateRangeHaveVisibleActivity(date));
		}

		#endregion Subset and activity

		#region Selection and change notification

		[Fact]
		public void AppointmentSelectionIsKeptInStepWithSelectedAppointments()
		{
			UltraCalendarInfo info = new UltraCalendarInfo();
			DateTime nine = new DateTime(2024, 3, 5, 9, 0, 0);
			Appointment first = info.Appointments.Add(nine, nine.AddHours(1), "First");
			Appointment second = info.Appointments.Add(nine, nine.AddHours(2), "Second");

			first.Selected = true;
			second.Selected = true;
			// The array keeps the order in which the appointments were selected.
			Assert.Equal(new[] { first, second }, info.SelectedAppointments.SelectedAppointmentsArray);

			first.Selected = false;
			Assert.Equal(new object[] { second }, info.SelectedAppointments.All);

			// Clearing the collection also resets each appointment's Selected flag.
			info.SelectedAppointments.Clear();
			Assert.False(second.Selected);

			second.Selected = true;
			// Removing an appointment from the calendar also drops it from the selection.
			info.Appointments.Remove(second);
			Assert.Empty(info.SelectedAppointments);
		}

		[Fact]
		public void SelectedDateRangesJoinAndAnswerExists()
		{
			UltraCalendarInfo info = new UltraCalendarInfo();
			info.SelectedDateRanges.Add(new DateTime(2024, 3, 5), new DateTime(2024, 3, 6));
			info.SelectedDateRanges.Add(new DateTime(2024, 3, 10), new DateTime(2024, 3, 10));
			// This reversed range covers 7 to 9 March and fills the gap between the other two
			// ranges. All three merge into one range from 5 to 10 March, with the 12:00 time
			// dropped.
			info.SelectedDateRanges.Add(new DateTime(2024, 3, 9, 12, 0, 0), new DateTime(2024, 3, 7));

			Assert.Single(info.SelectedDateRanges);
			Assert.Equal(new DateTime(2024, 3, 5), info.SelectedDateRanges[0].StartDate);
			Assert.Equal(new DateTime(2024, 3, 10), info.SelectedDateRanges[0].EndDate);
			// The range covers whole days, so 18:00 on its end date is inside it.
			Assert.True(info.SelectedDateRanges.Exists(new DateTime(2024, 3, 10, 18, 0, 0)));
			Assert.False(info.SelectedDateRanges.Exists(new DateTime(2024, 3, 11)));

			info.SelectedDateRanges.Clear();
			Assert.False(info.SelectedDateRanges.Exists(new DateTime(2024, 3, 5)));
		}

		[Fact]
		public void ChangesToActivitiesAndSelectionsRaiseChanged()
		{
			UltraCalendarInfo info = new UltraCalendarInfo();
			int changes = 0;
			info.Changed += delegate { changes++; };

			Appointment appointment = info.Appointments.Add(new DateTime(2024, 3, 5, 9, 0, 0), new DateTime(2024, 3, 5, 10, 0, 0), "Meeting");
			Assert.Equal(1, changes);

			appointment.Subject = "Review";
			Holiday holiday = info.Holidays.Add(new DateTime(2024, 3, 8), new DateTime(2024, 3, 8), "Holiday");
			holiday.Selected = true;
			info.Notes.Add(new DateTime(2024, 3, 5), "Note").Description = "Changed";
			info.SelectedDateRanges.Add(new DateTime(2024, 3, 5), new DateTime(2024, 3, 5));
			// Each of the six changes above raises Changed once, which added to the first addition
			// gives 7.
			Assert.Equal(7, changes);
		}

		#endregion Selection and change notification

		#region Appointment dialog

		[Fact]
		public void AppointmentDialogAddsTheAppointmentOnOk()
		{
			UltraCalendarInfo info = new UltraCalendarInfo();
			DateTime nine = new DateTime(2024, 3, 5, 9, 0, 0);

			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is AppointmentDialog && form.Visible)
					{
						// The timer is stopped first so a later tick cannot act on the dialog
						// again.
						timer.Stop();
						form.Controls.Find("subjectTextBox", true)[0].Text = "Lunch";
						((Button)form.AcceptButton).PerformClick();
						return;
					}
				}
			};
			timer.Start();

			// The timer ticks through the thread's message loop, which the open dialog keeps
			// running.
			info.DisplayAppointmentDialog(nine, nine.AddHours(1), false);
			timer.Dispose();

			Assert.Single(info.Appointments);
			Assert.Equal("Lunch", info.Appointments[0].Subject);
			Assert.Equal(nine, info.Appointments[0].StartDateTime);
			Assert.Equal(nine.AddHours(1), info.Appointments[0].EndDateTime);
		}

		#endregion Appointment dialog

		#region Helpers

		private static Appointment[] Subset(UltraCalendarInfo info, DateTime start, DateTime end, bool includeAllDayEvents)
		{
			return new AppointmentsSubsetCollection(info, start, end, includeAllDayEvents).Cast<Appointment>().ToArray();
		}

		private static void WithCulture(string name, Action test)
		{
			// The previous culture is restored in the finally block, so a failing assertion does
			// not leave the thread in the test culture.
			CultureInfo previous = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
			try
			{
				test();
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = previous;
			}
		}

		#endregion Helpers
	}
}
