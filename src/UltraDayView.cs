using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// UltraDayView control
	/// provides a view for a day and its timeslots which can be used for scheduling
	/// </summary>
	public partial class UltraDayView
	{
		#region Private Properties and Functions

		#region Functions

		#region GetUIElementFromAppointment

		/// <summary>
		/// Returns the element showing the appointment on the given date. The timed day area is
		/// searched first, then the all-day area; null if neither shows it. Both areas must exist,
		/// or this dereferences null.
		/// </summary>
		internal UIElement GetUIElementFromAppointment(Appointment appointment, DateTime date)
		{
			// Search the DayAreaUIElement
			DayAreaUIElement dayAreaUI = this.ControlUIElement.GetDescendant(typeof(DayAreaUIElement)) as DayAreaUIElement;
			DayUIElement dayUI = null;
			AppointmentUIElement apptUI;
			for ( int dayIndex = 0; dayIndex < dayAreaUI.ChildElements.Count; dayIndex++ )
			{
				dayUI = dayAreaUI.ChildElements[dayIndex] as DayUIElement;
				if ( dayUI != null )
				{
					if ( dayUI.Date.Date == date )
					{
						for ( int apptIndex = 0; apptIndex < dayUI.ChildElements.Count; apptIndex++ )
						{
							apptUI = dayUI.ChildElements[apptIndex] as AppointmentUIElement;
							if ( apptUI != null )
							{
								if ( apptUI.Appointment.Equals(appointment) )
									return apptUI;
							}
						}
					}
				}
			}

			// Search the AllDayEventAreaUIElement
			AllDayEventAreaUIElement areaUI = this.ControlUIElement.GetDescendant(typeof(AllDayEventAreaUIElement)) as AllDayEventAreaUIElement;
			AllDayEventUIElement eventUI = null;
			for ( int i = 0; i < areaUI.ChildElements.Count; i++ )
			{
				eventUI = areaUI.ChildElements[i] as AllDayEventUIElement;
				if ( eventUI != null )
				{
					if ( eventUI.AllDayEvent.Equals(appointment) )
						return eventUI;
				}
			}

			return null;
		}

		#endregion GetUIElementFromAppointment

		#region GetStartingTimeSlotIndexForAppointmentOnDate

		// provides the TimeSlot index for where the block of the appointment should start on a UIElement displaying appointment.Display and date.Date
		// important if appt on date DOES NOT START this date.  In this case, don't want it to start on the first TimeSlot of the view--only on the "earliest time of day TimeSlot")
		internal int GetStartingTimeSlotIndexForAppointmentOnDate(Appointment appointment, DateTime date)
		{
			// An appointment that began on an earlier date starts at slot 0 on this date.
			if ( appointment.StartDateTime.Date != date )
				return 0;

			return this.TimeSlots.GetTimeSlotFromTime(appointment.StartDateTime);
		}

		#endregion GetStartingTimeSlotIndexForAppointmentOnDate

		#region GetEndingTimeSlotIndexForAppointmentOnDate

		// provides the TimeSlot index for where the block of the appointment should end on a UIElement displaying appointment.Display and date.Date
		// important if appt on date DOES NOT END this date.
		internal int GetEndingTimeSlotIndexForAppointmentOnDate(Appointment appointment, DateTime date)
		{
			DateTime endingDay = appointment.EndDateTime;

			// The appointment continues past this date, so its block runs to the last slot of the
			// day.
			if ( endingDay.Date != date )
				return this.TotalTimeSlots - 1;

			// Appointment length zero special case
			if ( appointment.StartDateTime == appointment.EndDateTime )
				return this.TimeSlots.GetTimeSlotFromTime(appointment.EndDateTime);

			// The end time is exclusive, so one minute is taken off before looking up the slot.
			// Otherwise an appointment ending exactly at 10:00 would also fill the 10:00 slot.
			return this.TimeSlots.GetTimeSlotFromTime(appointment.EndDateTime.AddMinutes(-1));
		}

		#endregion GetEndingTimeSlotIndexForAppointmentOnDate

		#region GetStartingDateTimeForAppointmentOnDay

		// provides the DateTime (w/ Time) for where the block of the appointment should start on a UIElement displaying appointment.Display and date.Date
		// important if appt on date DOES NOT START this date.  In this case, don't want it to start on the first TimeSlot of the view--only on the "earliest time of day TimeSlot")
		internal DateTime GetStartingDateTimeForAppointmentOnDay(Appointment appointment, DateTime date)
		{
			// For an appointment that began on an earlier date, the block starts at this date's
			// earliest time of day.
			if ( appointment.StartDateTime.Date != date )
				return UltraCalendarInfo.ForceEarliestTimeOfDay(date);
			return appointment.StartDateTime;
		}

		#endregion GetStartingDateTimeForAppointmentOnDay

		#region GetEndingDateTimeForAppointmentOnDay

		// provides the DateTime (w/ Time) for where the block of the appointment should end on a UIElement displaying appointment.Display and date.Date
		// important if appt on date DOES NOT END this date.  In this case, don't want it to start on the first TimeSlot of the view--only on the "earliest time of day TimeSlot")
		internal DateTime GetEndingDateTimeForAppointmentOnDay(Appointment appointment, DateTime date)
		{
			// For an appointment that ends on a later date, the block stops at this date's latest
			// time of day.
			if ( appointment.EndDateTime.Date != date )
				return UltraCalendarInfo.ForceLatestTimeOfDay(date);
			return appointment.EndDateTime;
		}

		#endregion GetEndingDateTimeForAppointmentOnDay

		#region ScrollAppointmentIntoVisibile

		internal bool ScrollAppointmentIntoView(Appointment appointment, DateTime date)
		{
			// All-day appointments are not in the scrolling slot area, so scrolling never brings
			// them into view.
			if ( this.DisplayAppointmentInAllDayEventArea(appointment) )
				return false;

			int index = this.GetStartingTimeSlotIndexForAppointmentOnDate(appointment, date);
			if ( index < this.firstVisibleTimeSlotIndex || index > this.LastVisibleTimeSlotIndex )
			{
				// The new first slot is clamped so scrolling never leaves empty space below the
				// last slot.
				this.FirstVisibleTimeSlotIndex = Math.Min(this.LargestAllowableFirstVisibleTimeSlotIndex, index);
				return true;
			}
			return false;
		}

		#endregion ScrollAppointmentIntoVisibile

		#region ScrollBy

		internal void ScrollBy(int numberOfTimeSlots)
		{
			int oldIndex = this.FirstVisibleTimeSlotIndex;
			this.FirstVisibleTimeSlotIndex += numberOfTimeSlots;
			// Scrollbar metrics are reset only when the FirstVisibleTimeSlotIndex setter actually
			// changed the value, for example when it was not clamped at a limit.
			if ( this.FirstVisibleTimeSlotIndex != oldIndex )
				this.ResetScrollbarMetrics();
		}

		#endregion ScrollBy

		#region IsAppointmentInView

		/// <summary>
		/// All-day appointments always count as in view. Timed ones count only by their starting
		/// slot.
		/// </summary>
		internal bool IsAppointmentInView(Appointment appointment, DateTime date)
		{
			if ( this.DisplayAppointmentInAllDayEventArea(appointment) )
				return true;

			int startingIndex = this.GetStartingTimeSlotIndexForAppointmentOnDate(appointment, date);
			return ( startingIndex >= this.firstVisibleTimeSlotIndex && startingIndex <= this.LastVisibleTimeSlotIndex );
		}

		#endregion IsAppointmentInView

		#region HideAppointmentToolTip

		internal void HideAppointmentToolTip()
		{
			if ( this.toolTip != null )
			{
				this.toolTip.Hide();
				this.toolTip.Dispose();
				this.toolTip = null;
			}
		}

		#endregion HideAppointmentToolTip

		#region DisplayAppointmentToolTip

		internal void DisplayAppointmentToolTip(Appointment appointment, Rectangle displayRect)
		{
			// No tooltip is shown during an appointment drag or an in-place edit.
			if ( this.appointmentDragData != null )
				return;
			if ( this.InPlaceApptEditManager.EditIsPending || this.InPlaceApptEditManager.EditInProgress )
				return;

			string toolTipText = GetAppointmentToolTipText(appointment);
			BeforeAppointmentToolTipDisplayedEventArgs e = new BeforeAppointmentToolTipDisplayedEventArgs(appointment, toolTipText);
			// Handlers may cancel the tooltip or replace its text before it is shown.
			this.FireEvent(DayViewEventIds.BeforeAppointmentToolTipDisplayed, e);
			if ( e.Cancel )
				return;

			this.ToolTip.ToolTipText = e.ToolTipText;
			this.ToolTip.BackColor = SystemColors.Info;
			this.ToolTip.ForeColor = SystemColors.InfoText;

			this.ToolTip.InitialDelay = 750;
			// The tooltip is shown after 750 ms. AutoPopDelay is set to 0.
			this.ToolTip.AutoPopDelay = 0;

			this.ToolTip.BorderStyle = ToolTipBorderStyle.FixedSingle;
			try
			{
				// FindForm can return null. Any exception from setting the owner is ignored, so
				// the tooltip still shows.
				this.ToolTip.Owner = this.FindForm();
			}
			catch {}
			Font font = new Font(AppointmentUIElement.FONT_NAME, AppointmentUIElement.FONT_SIZE);
			this.ToolTip.Font = font;
			// The font is disposed straight after being assigned. Whatever the tooltip keeps from
			// it has to outlive this call.
			font.Dispose();

			// Show takes screen coordinates, so the control-relative rectangle is converted first.
			Point p = this.PointToScreen(new Point(displayRect.X, displayRect.Y));
			displayRect.X = p.X;
			displayRect.Y = p.Y;

			this.ToolTip.Show(displayRect);
		}

		#endregion DisplayAppointmentToolTip

		#region IsStateActive

		internal bool IsStateActive(UltraDayViewState state)
		{
			// True only when every flag in state is set.
			return ( (this.CurrentState & state) == state );
		}

		#endregion IsState

		#region TimeSlotNearestPoint

		// this functions returns a TimeSlotUIElement which is the TimeSlot nearest a DayAreaUIElement point
		internal TimeSlotUIElement TimeSlotNearestPoint(Point point, bool restrictPointToTimeSlotArea)
		{
			DayAreaUIElement dayAreaUI = this.ControlUIElement.GetDescendant(typeof(DayAreaUIElement)) as DayAreaUIElement;
			if ( dayAreaUI == null )
				return null;

			DayUIElement dayUI = this.DayNearestPoint(point);
			if ( dayUI == null )
				return null;

			if ( restrictPointToTimeSlotArea )
			{
				// The test area spans the control width minus the scrollbar and the day area's
				// vertical extent. Points over the scrollbar or headers give null.
				Rectangle clientArea = this.ControlUIElement.RectInsideBorders;
				clientArea.Width -= this.ScrollBarWidth;
				clientArea.Y = dayAreaUI.RectInsideBorders.Y;
				clientArea.Height = dayAreaUI.RectInsideBorders.Height;
				if ( !clientArea.Contains(point) )
					return null;
			}

			int timeSlotIndex = -1;
			for ( int i = 0; i < dayUI.ChildElements.Count; i++ )
			{
				if ( dayUI.ChildElements[i].GetType() == typeof(TimeSlotUIElement) )
				{
					timeSlotIndex++;
					// Points above the first slot or below the last visible slot clamp to that
					// slot. Points between slots skip ahead to the next slot.
					if ( timeSlotIndex == 0 && point.Y < dayUI.ChildElements[i].Rect.Top )
						return ((TimeSlotUIElement)dayUI.ChildElements[i]);
					if ( timeSlotIndex == this.TotalVisibleTimeSlots - 1 && point.Y > dayUI.ChildElements[i].Rect.Bottom )
						return ((TimeSlotUIElement)dayUI.ChildElements[i]);
					if ( point.Y < dayUI.ChildElements[i].Rect.Top || point.Y > dayUI.ChildElements[i].Rect.Bottom )
						continue;

					return ((TimeSlotUIElement)dayUI.ChildElements[i]);
				}
			}

			return null;
		}

		#endregion TimeSlotNearestPoint

		#region ClearSelections

		private void ClearSelections(bool repaint, bool clearTimeSlotSelections, bool clearVisibleDaySelections, bool clearAppointmentSelections, bool clearHolidaySelections)
		{
			if ( clearVisibleDaySelections && this.SelectedVisibleDays.Count > 0 )
			{
				this.SelectedVisibleDays.Clear();
				if ( repaint )
					this.ControlUIElement.GetDescendant(typeof(HeadingAreaUIElement)).Invalidate(true);
			}
			if ( clearAppointmentSelections )
			{
				// Since the control uses an inplace edit control, we need to make sure we end the edit before
				// we tell the CalendarInfo to deselect the appointments.
				this.InPlaceApptEditManager.EndCurrentEdit(true);

				if ( this.CalendarInfo.SelectedAppointments.Count > 0 )
				{
					this.CalendarInfo.SelectedAppointments.Clear();
					if ( repaint )
						this.ControlUIElement.GetDescendant(typeof(DayAreaUIElement)).Invalidate(true);
				}
			}
			if ( clearTimeSlotSelections && this.selectedTimeSlotRange != null )
			{
				this.selectedTimeSlotRange = null;
				if ( repaint )
					this.ControlUIElement.GetDescendant(typeof(DayAreaUIElement)).Invalidate(true);
			}
			if ( clearHolidaySelections && this.CalendarInfo.SelectedHolidays.Count > 0 )
			{
				this.CalendarInfo.SelectedHolidays.Clear();
				if ( repaint )
					this.ControlUIElement.GetDescendant(typeof(DayAreaUIElement)).Invalidate(true);
			}
		}

		#endregion ClearSelections

		#region DayNearestPoint

		private DayUIElement DayNearestPoint(Point point)
		{
			DayAreaUIElement dayAreaUI = this.ControlUIElement.GetDescendant(typeof(DayAreaUIElement)) as DayAreaUIElement;
			DayUIElement dayUI = null;

			if ( dayAreaUI != null )
			{
				for ( int i = 0; i < dayAreaUI.ChildElements.Count; i++ )
				{
					dayUI = dayAreaUI.ChildElements[i] as DayUIElement;
					if ( dayUI != null )
					{
						// Points left of the first day or right of the last day clamp to that day.
						if ( i == 0 )
							if ( point.X < dayUI.Rect.Left )
							{
								return dayUI;
							}
						if ( i == dayAreaUI.ChildElements.Count - 1 )
							if ( point.X > dayUI.Rect.Right )
							{
								return dayUI;
							}
						if ( dayUI.IsXCoordinateInElement(point.X) )
						{
							return dayUI;
						}
					}
				}
			}

			return null;
		}

		#endregion DayNearestPoint

		#region DragAppointments

		private void DragAppointments(MouseMessageInfo msginfo)
		{
			// safe because already checked for appointmentDragData != null, ref. DragAppointments
			this.HideAppointmentToolTip();

			// appointment drag is into the ALL_DAY_EVENT area
			bool allDayEventAreaDrag = false;
			AllDayEventAreaUIElement allDayEventAreaUI = this.ControlUIElement.GetDescendant(typeof(AllDayEventAreaUIElement)) as AllDayEventAreaUIElement;
			if ( allDayEventAreaUI != null && allDayEventAreaUI.PointInElement(new Point(msginfo.X, msginfo.Y)) )
				allDayEventAreaDrag = true;
			if ( allDayEventAreaDrag )
				this.DragAppointmentsIntoAllDayEventArea(msginfo);
			else
				this.DragAppointmentsToTimeSlot(msginfo);
		}

		#endregion DragAppointments

		#region DragAppointmentsIntoAllDayEventArea

		private void DragAppointmentsIntoAllDayEventArea(MouseMessageInfo msginfo)
		{
			DayUIElement dayUI = this.DayNearestPoint(new Point(msginfo.X, msginfo.Y));
			// Clearing this makes the next time-slot drag act on its first move, even if it lands
			// in the same slot as before.
			this.appointmentDragData.ReceivedInitialTimeSlotDrag = false;

			// Nothing is done while the mouse stays over the same day, so the before and after
			// moved events fire once per day change.
			if ( this.appointmentDragData.LastAllDayEventAreaDragDate.Date == dayUI.Date )
			{
				return;
			}

			// Added the ability to cancel the move using BeforeAppointmentsMoved event.
			CancelableAppointmentsEventArgs cancelableArgs = new CancelableAppointmentsEventArgs( this.CalendarInfo.SelectedAppointments.SelectedAppointmentsArray );
			this.FireEvent( DayViewEventIds.BeforeAppointmentsMoved, cancelableArgs );
			// A handler may cancel or may end the drag state. Either way no appointment is
			// changed.
			if ( cancelableArgs.Cancel || !this.IsStateActive( UltraDayViewState.DraggingAppointments ) )
				return;

			bool displayInAllDayEventArea = this.DisplayAppointmentInAllDayEventArea(this.appointmentDragData.PrimaryAppointment);
			TimeSpan moveSpan = new TimeSpan(0);

			if(displayInAllDayEventArea)
			{
				// Every all-day appointment moves by the number of days between the primary
				// appointment's start date and the day under the mouse. This applies only when the
				// primary appointment is itself shown in the all-day area; otherwise the span
				// stays zero.
				moveSpan = dayUI.Date - this.appointmentDragData.PrimaryAppointment.StartDateTime.Date;
			}

			foreach (object obj in this.CalendarInfo.SelectedAppointments.All)
			{
				Appointment a = obj as Appointment;

				if(! a.Locked)
				{
					AppointmentInfo info = this.appointmentDragData.GetAppointmentInfo( a );
					bool operatingOnAllDayEvent = this.DisplayAppointmentInAllDayEventArea(a);

					if(operatingOnAllDayEvent)
					{
						a.OffsetStartTime(moveSpan);
					}
					else // appointment is a normal appointment and becomes All-Day
					{
						a.AllDayEvent = true;

						// We should not compare the primary appointment's last used time slot with all appointments. 
						// When moving appointments, the time slot they were last in may not be visible, so they
						// can get out of synch. Instead, we should store the last used date.
						if ( a.StartDateTime.Date != info.LastExplicitDate.Date )
						{
							a.StartDateTime = new DateTime( info.LastExplicitDate.Year, info.LastExplicitDate.Month, info.LastExplicitDate.Day, 0, 0, 0 );
							TimeSpan delta = info.OriginalEndDateTime - info.OriginalStartDateTime;
							a.EndDateTime = a.StartDateTime.Add( delta );

							info.DatesAdjusted = true;
						}
					}

					info.LastExplicitDate = a.StartDateTime.Date;
				}
			}

			// Recalculate the child elements.
			//
			this.ControlUIElement.DirtyChildElements( false );

			this.ControlUIElement.Invalidate( true );

			// fire after event
			// Use the AfterAppointmentsMovedEventArgs because the appointments may have been moved to dates out of the 
			// current date range, if the control is in the middle of its own DateRange. This will ensure the control
			// does not show the ErrorDialog, because the appointments were still moved correctly.
			AfterAppointmentsMovedEventArgs afterMovedArgs = 
				new AfterAppointmentsMovedEventArgs( this.CalendarInfo.SelectedAppointments.SelectedAppointmentsArray );

			this.FireEvent( DayViewEventIds.AfterAppointmentsMoved, afterMovedArgs );

			// A handler of AfterAppointmentsMoved may have ended the drag, in which case the drag
			// data is left unchanged.
			if ( this.IsStateActive( UltraDayViewState.DraggingAppointments ) )
			{
				// remember the day that we were in
				this.appointmentDragData.LastAllDayEventAreaDragDate = dayUI.Date;

				// synchronize LastTimeSlot...to the correct parent DayUIElement...indexed to same TimeSlot relative to this DayUIElement
				DayUIElement timeSlotParentDayUI = this.appointmentDragData.LastTimeSlot.GetAncestor(typeof(DayUIElement)) as DayUIElement;
				// LastTimeSlot is re-pointed to the slot with the same index under the new day.
				// Offsets taken on the next time-slot drag are then measured from the day the
				// appointments now sit on.
				if ( timeSlotParentDayUI.Date != dayUI.Date )
				{
					TimeSlotUIElement timeSlotUI = null;
					for ( int i = 0; i < dayUI.ChildElements.Count; i++ )
					{
						timeSlotUI = dayUI.ChildElements[i] as TimeSlotUIElement;
						if ( timeSlotUI != null && timeSlotUI.TimeSlotIndex == this.appointmentDragData.LastTimeSlot.TimeSlotIndex )
						{
							this.appointmentDragData.LastTimeSlot = timeSlotUI;
							return;
						}
					}
				}
			}
		}

		#endregion DragAppointmentsIntoAllDayEventArea

		#region DragAppointmentsToTimeSlot

		private void DragAppointmentsToTimeSlot(MouseMessageInfo msginfo)
		{
			// crossed from ALL_DAY_EVENT area into day block
			this.appointmentDragData.LastAllDayEventAreaDragDate = new DateTime(1, 1, 1);

			// day block drag
			TimeSlotUIElement timeSlotUI = this.TimeSlotNearestPoint(new Point(msginfo.X, msginfo.Y), true);
			// The first time-slot move after entering the day area always runs, even into the same
			// slot as before. After that, a move runs only when the slot start time changes.
			if ( timeSlotUI != null && ( this.appointmentDragData.ReceivedInitialTimeSlotDrag == false || this.appointmentDragData.LastTimeSlot.StartDateTime != timeSlotUI.StartDateTime ) )
			{
				this.appointmentDragData.ReceivedInitialTimeSlotDrag = true;

				TimeSpan offsetSpan = timeSlotUI.StartDateTime - this.appointmentDragData.LastTimeSlot.StartDateTime;

				// Don't raise appointment moved event if the time difference is zero and 
				// the primary appointment is not all day event.
				//
				if ( 0 == offsetSpan.TotalMinutes && null != this.appointmentDragData.PrimaryAppointment && !this.appointmentDragData.PrimaryAppointment.AllDayEvent )
					return;

				// Notify the app that the appointments are about to be moved.
				//
				CancelableAppointmentsEventArgs e = new CancelableAppointmentsEventArgs( this.CalendarInfo.SelectedAppointments.SelectedAppointmentsArray );
				this.FireEvent( DayViewEventIds.BeforeAppointmentsMoved, e );

				// Don't move the appointments if the user has canceled the move or if 
				// he/she altered the drag state.
				//
				if ( e.Cancel || ! this.IsStateActive( UltraDayViewState.DraggingAppointments ) )
					return;

				object [] selectedAppointments = this.CalendarInfo.SelectedAppointments.All;

				// The primary appointment is processed first. Appointments that follow copy its
				// new start time, so it has to be updated before them.
				this.EnsurePrimaryAppointmentIsFirst( ref selectedAppointments, this.appointmentDragData.PrimaryAppointment );

				foreach ( object obj in selectedAppointments )
				{
					Appointment a = (Appointment)obj;

					if(!a.Locked)
					{
						AppointmentInfo info = this.appointmentDragData.GetAppointmentInfo( a );

						bool displayInAllDayEvent = this.DisplayAppointmentInAllDayEventArea(a);

						if ( displayInAllDayEvent )
						{
							// this is a AllDayEvent and moved to the day view...
							if ( a.AllDayEvent )
							{
								// Do the adjustments in dates and times logic to the last dragged appointment only.
								//
								// ----------------------------------------------------------
								if ( this.appointmentDragData.PrimaryAppointment.Equals( a ) )
								{
									a.StartDateTime = timeSlotUI.StartDateTime;
									TimeSpan delta = info.OriginalEndDateTime - info.OriginalStartDateTime;
									a.EndDateTime = a.StartDateTime.Add( delta );
								}
								// And move the rest along with it.
								else if( info.DatesAdjusted )
								{
									a.StartDateTime = this.appointmentDragData.PrimaryAppointment.StartDateTime.Add( info.OriginalOffsetFromPrimaryAppointment );
									TimeSpan delta = info.OriginalEndDateTime - info.OriginalStartDateTime;
									a.EndDateTime = a.StartDateTime.Add( delta );
									info.DatesAdjusted = false;
								}
								else 
								{
									a.OffsetStartTime(offsetSpan);
								}			
								// ----------------------------------------------------------
								a.AllDayEvent = false;
							}
								// this is a normal Appointment and now becomes a normal Appointment
							else if ( a.Equals(this.appointmentDragData.PrimaryAppointment) )
							{
								a.StartDateTime = timeSlotUI.StartDateTime;
								// Timed appointments that are shown in the all-day area become
								// 30-minute blocks. Non-primary ones stack on the primary
								// appointment's new start.
								a.EndDateTime = a.StartDateTime.AddMinutes(30);
							}
							else
							{
								a.StartDateTime = this.appointmentDragData.PrimaryAppointment.StartDateTime;
								a.EndDateTime = a.StartDateTime.AddMinutes(30);
							}
						}
						else
						{
							a.OffsetStartTime(offsetSpan);
						}

						// remember last date moved to DayView
						if ( timeSlotUI.StartDateTime.Date != this.appointmentDragData.LastTimeSlot.StartDateTime.Date )
							info.LastExplicitDate = a.StartDateTime.Date;
					}
				}  // end selected appointments

				// Recalculate the child elements.
				//
				this.ControlUIElement.DirtyChildElements( false );

				this.ControlUIElement.GetDescendant( typeof ( DayAreaUIElement ) ).Invalidate( true );
			
				// fire after event
				// Use the AfterAppointmentsMovedEventArgs because the appointments may have been moved to dates out of the 
				// current date range if the control is in the middle of its date range. This will ensure the control does 
				// not show the ErrorDialog, because the appointments were still moved correctly.
				AfterAppointmentsMovedEventArgs afterMovedArgs = 
					new AfterAppointmentsMovedEventArgs( this.CalendarInfo.SelectedAppointments.SelectedAppointmentsArray );

				this.FireEvent( DayViewEventIds.AfterAppointmentsMoved, afterMovedArgs );

				// LastTimeSlot is left unchanged if a handler of AfterAppointmentsMoved ended the
				// drag.
				if ( this.IsStateActive( UltraDayViewState.DraggingAppointments ) )
					this.appointmentDragData.LastTimeSlot = timeSlotUI;
			}
			// user has not moved into a new TimeSlotUIElement (e.g. moved to an undefined block between TimeSlotUIElements)
			// ensure that if drag was initiated in AllDayEventArea, then
			// a+ any AllDayEvents that are part of this move no longer show up as AllDayEvents (i.e., they are converted normal appointments)--or
			// b+ just move the primary appointment back to the ALL_DAY_EVENT area--nothing else
			else
			{
				// (a)+ means we are flipping to displaying appointments that were moved OUT of the ALL_DAY_EVENT area to the non-event area
				bool appointmentsChanged = false;
				// The mouse is outside any slot, for example between slots or beyond the area.
				// All-day flags are only cleared here and no times are shifted.
				foreach ( Appointment a in this.CalendarInfo.SelectedAppointments )
				{
					if ( !a.Locked && a.AllDayEvent )
					{
						a.AllDayEvent = false;
						appointmentsChanged = true;
					}
				}

				if ( appointmentsChanged )
				{
					// Recalculate the child elements.
					//
					this.ControlUIElement.DirtyChildElements( false );

					this.ControlUIElement.GetDescendant( typeof ( DayAreaUIElement ) ).Invalidate( true );
				}
			}
		}

		#endregion DragAppointmentsToTimeSlot

		#region EnsureDayExtraWidthUpdated

		private void EnsureDayExtraWidthUpdated()
		{
			// This recomputes only when the visible day count or the width inside the borders has
			// changed.
			if ( this.dayExtraWidthBasedOnCount != this.VisibleDays.Count || this.dayExtraWidthBasedOnControlWidth != this.ControlUIElement.RectInsideBorders.Width )
			{
				int index = 0;
				for ( ; index < VisibleDaysCollection.MAX_VISIBLE_DAYS; index++ )
					this.dayExtraWidth[index] = 0;

				// Put the 0 day check.
				//
				int moduloVal = 0;
				if ( this.VisibleDays.Count > 0 )
					moduloVal = this.DayAreaWidth % this.VisibleDays.Count;

				if ( moduloVal > 0 )
				{
					index = 0;
					for ( ; index < moduloVal; index++ )
						this.dayExtraWidth[index] = 1;
				}

				this.dayExtraWidthBasedOnCount = this.visibleDays.Count;
				this.dayExtraWidthBasedOnControlWidth = this.ControlUIElement.RectInsideBorders.Width;
			}
		}

		#endregion EnsureDayExtraWidthUpdated

		#region EnsurePrimaryAppointmentIsFirst

		private void EnsurePrimaryAppointmentIsFirst( ref object [] selectedAppts, Appointment primaryAppointment )
		{
			// This indexes element 0 with no length check, so the array must be non-empty. The
			// swap keeps every other element in place.
			if ( ((Appointment)selectedAppts[0]).Equals( primaryAppointment ) )
				return;

			Appointment firstAppt = selectedAppts[0] as Appointment;
			for ( int i = 1; i < selectedAppts.Length; i++ )
			{
				if ( ((Appointment)selectedAppts[i]).Equals( primaryAppointment ) )
				{
					selectedAppts[i] = firstAppt;
					selectedAppts[0] = primaryAppointment;
				}
			}
		}

		#endregion EnsurePrimaryAppointmentIsFirst

		#region PerformActionSelectNextAppt

		private bool PerformActionSelectNextAppt(bool shift, bool control)
		{
			if ( this.CalendarInfo == null )
				return false;

			// Put here to support pressing the tab key which will
			// then select the next item on the form, which will
			// be this control if we are using the control as a dropdown
			//
			if(this.useAsTimeSelectionComboControl)
			{
				// When the control is used as a time-selection dropdown, Tab moves focus to the
				// next control instead of selecting an appointment.
				this.Parent.SelectNextControl(this, true, true, true, true);
				return false;
			}
			
			if ( this.CalendarInfo.Appointments.Count == 0 )
				return false;

			// The search starts at the first selected appointment. That appointment is then
			// skipped because it is selected, so the next one matches.
			int currentIndex = 0;
			if ( this.CalendarInfo.SelectedAppointments.Count != 0 )
			{
				int apptIndex = this.CalendarInfo.Appointments.IndexOf(this.CalendarInfo.SelectedAppointments[0]);
				if ( apptIndex >= 0 && apptIndex < this.CalendarInfo.Appointments.Count )
					currentIndex = apptIndex;
			}

			bool appointmentFound = false;
			bool appointmentsExhausted = false;
			int loopCount = 0;

			while ( ! appointmentFound && ! appointmentsExhausted )
			{
				Appointment appt = this.CalendarInfo.Appointments[currentIndex];

				if ( appt.Visible && ! appt.Selected && ! appt.AllDayEvent && this.InOkDateRange( appt ) )
				{
					this.CalendarInfo.SelectedAppointments.Clear();
					appt.Selected = true;
					appointmentFound = true;
				}

				// look at next appointment
				++currentIndex;

				// flip at end of appointment collection
				if ( currentIndex >= this.CalendarInfo.Appointments.Count )
				{
					currentIndex = 0;

					// stop after one full trip through appointments
					++loopCount;
					// Wrapping past the end a second time stops the loop. Every index has been
					// visited at least once by then, so the loop ends even when nothing qualifies.
					// It still returns true.
					if ( loopCount > 1 )
						appointmentsExhausted = true;
				}
			}

			return true;
		}

		#endregion PerformActionSelectNextAppt

		#region InOkDateRange

		private bool InOkDateRange( Appointment appt )
		{
			// With no selected date range, no appointment qualifies.
			if(this.CalendarInfo.SelectedDateRanges.Count == 0)
			{
				return false;
			}

			DateTime s = appt.StartDateTime;
			DateTime e = appt.EndDateTime;
			DateTime rs = this.CalendarInfo.SelectedDateRanges[0].StartDate;
			DateTime re = this.CalendarInfo.SelectedDateRanges[0].EndDate;
			// The range end is stretched to 23:59:59 so appointments on the last day count. An
			// appointment counts if it starts in the range, ends in it, or covers it.
			re = new DateTime( re.Year, re.Month, re.Day, 23, 59, 59 );
			
			if ( ( s >= rs && s <= re )  || 
				( e >= rs && e <= re ) || 
				( s < rs && e > re ))
				return true;
			else
				return false;

		}

		#endregion InOkDateRange

		#region PerformActionNextTimeSlot

		private bool PerformActionNextTimeSlot(bool shift, bool control)
		{
			this.VerifyAllDaysInSelectedTimeSlotRangeVisible();
			int anchor = this.SelectedTimeSlotRange.EndDateTimeSlotIndexAsSelectedByUser;
			this.selectingTimeSlots = true;

			// set scroll location to keep the thumb visible
			//	(assume no selected appointments == direct user select of time slots w/ mouse or keyboard--
			//	 in these cases, expect no scrolling to occur)
			if ( this.CalendarInfo.SelectedAppointments.Count == 0 )
			{
				// At the last slot of the day the view is only kept in place and false is
				// returned, so there is no move past the end.
				if ( anchor < this.TotalTimeSlots - 1 )
					this.EnsureTimeSlotVisible(anchor + 1, false);
				else
				{
					this.EnsureTimeSlotVisible(anchor, false);
					this.selectingTimeSlots = false;
					return false;
				}
			}

			// Without Shift the pivot is dropped, so the selection collapses to the new slot
			// instead of extending.
			if ( shift == false )
				this.timeSlotPivot = null;
			int start = this.SelectedTimeSlotRange.StartDateTimeSlotIndexAsSelectedByUser;
			TimeSlotUIElement nextTimeSlotUI = shift ? this.TimeSlotFromDateAndIndex(this.SelectedTimeSlotRange.EndDateTimeAsSelectedByUser.Date, anchor + 1) :
				this.TimeSlotFromDateAndIndex(this.SelectedTimeSlotRange.StartDateTimeAsSelectedByUser.Date, start + 1);

			// add next TimeSlot after primary appointment (kind of a hack to negotiate in and out of view)
			if ( nextTimeSlotUI == null && this.CalendarInfo.SelectedAppointments.Count > 0 )
			{
				Appointment appointment = this.appointmentPivot;
				int numberOfMinutes = (int)this.TimeSlotInterval;

				DateTime fakeEndTime = new DateTime(appointment.EndDateTime.Year, appointment.EndDateTime.Month, appointment.EndDateTime.Day, this.FirstVisibleTimeSlot.EndTime.Hour, this.FirstVisibleTimeSlot.EndTime.Minute, 0);
				TimeSpan difference = appointment.EndDateTime.Subtract(fakeEndTime);
				int totalMinsDifferenceFromEndOfFirstTimeSlot = (int)difference.TotalMinutes;
				// Steps whole intervals from the end of the first visible slot to the
				// appointment's end, plus one for the slot after it. With 30-minute slots, first
				// visible slot ending 8:30 at index 16 and the appointment ending 10:00, 90 / 30 +
				// 1 = 4, so index 20, the slot starting at 10:00.
				int index = this.firstVisibleTimeSlotIndex + totalMinsDifferenceFromEndOfFirstTimeSlot / numberOfMinutes + 1;
				// A zero-length appointment occupies the slot its time falls in, so one more step
				// is needed to move past it. This is only done when the result lies more than one
				// slot past the first visible one.
				if ( appointment.StartDateTime == appointment.EndDateTime && index - this.firstVisibleTimeSlotIndex > 1 )
					++index;
				nextTimeSlotUI = this.TimeSlotFromDateAndIndex(appointment.EndDateTime, index);
				this.EnsureTimeSlotVisible(index, false);
			}

			SelectableTimeSlot timeSlot = null;
			if ( nextTimeSlotUI != null )
				timeSlot = nextTimeSlotUI.SelectableItem as Infragistics.Win.UltraWinSchedule.DayView.SelectableTimeSlot;

			// assume shiftDown, perform a range select
			if ( timeSlot != null )
			{
				ISelectionStrategy strat;
				strat = new SelectionStrategyContiguous(this);
				strat.ProcessKeyBoardItem(timeSlot, shift, control);
			}

			this.selectingTimeSlots = false;
			return true;
		}

		#endregion PerformActionNextTimeSlot

		#region PerformActionPreviousTimeSlot

		private bool PerformActionPreviousTimeSlot(bool shift, bool control)
		{
			this.VerifyAllDaysInSelectedTimeSlotRangeVisible();
			int anchor = this.SelectedTimeSlotRange.EndDateTimeSlotIndexAsSelectedByUser;
			int start = this.SelectedTimeSlotRange.StartDateTimeSlotIndexAsSelectedByUser;
			this.selectingTimeSlots = true;

			// set scroll location to keep the thumb visible
			//	(assume no selected appointments == direct user select of time slots w/ mouse or keyboard--
			//	 in these cases, expect no scrolling to occur)
			if ( this.CalendarInfo.SelectedAppointments.Count == 0 )
			{
				// At slot 0 the view is only kept in place and false is returned.
				if ( start > 0 )
					this.EnsureTimeSlotVisible(start - 1, false);
				else
				{
					this.EnsureTimeSlotVisible(start, false);
					this.selectingTimeSlots = false;
					return false;
				}
			}

			if ( shift == false )
				this.timeSlotPivot = null;
			TimeSlotUIElement previousTimeSlotUI = shift ? this.TimeSlotFromDateAndIndex(this.SelectedTimeSlotRange.EndDateTimeAsSelectedByUser.Date, anchor - 1) :
				this.TimeSlotFromDateAndIndex(this.SelectedTimeSlotRange.StartDateTimeAsSelectedByUser.Date, start - 1);

			// add previous TimeSlot after primary appointment (kind of a hack to negotiate in and out of view)
			if ( previousTimeSlotUI == null && this.CalendarInfo.SelectedAppointments.Count > 0 )
			{
				Appointment appointment = this.appointmentPivot;
				int numberOfMinutes = (int)this.TimeSlotInterval;

				DateTime fakeStartTime = new DateTime(appointment.StartDateTime.Year, appointment.StartDateTime.Month, appointment.StartDateTime.Day, this.FirstVisibleTimeSlot.EndTime.Hour, this.FirstVisibleTimeSlot.EndTime.Minute, 0);
				TimeSpan difference = appointment.StartDateTime.Subtract(fakeStartTime);
				int totalMinsDifferenceFromEndOfFirstTimeSlot = (int)difference.TotalMinutes;
				// Same arithmetic as for the next slot but measured to the appointment's start and
				// with no +1. With 30-minute slots, first visible slot ending 8:30 at index 16 and
				// the start at 9:30, 60 / 30 = 2 gives index 18, the 9:00 slot just before it.
				int index = this.firstVisibleTimeSlotIndex + totalMinsDifferenceFromEndOfFirstTimeSlot / numberOfMinutes;
				previousTimeSlotUI = this.TimeSlotFromDateAndIndex(appointment.StartDateTime, index);
				this.EnsureTimeSlotVisible(index, false);
			}

			SelectableTimeSlot timeSlot = null;
			if ( previousTimeSlotUI != null )
				timeSlot = previousTimeSlotUI.SelectableItem as Infragistics.Win.UltraWinSchedule.DayView.SelectableTimeSlot;

			// assume shiftDown, perform a range select
			if ( timeSlot != null )
			{
				ISelectionStrategy strat;
				strat = new SelectionStrategyContiguous(this);
				strat.ProcessKeyBoardItem(timeSlot, shift, control);
			}

			this.selectingTimeSlots = false;
			return true;
		}

		#endregion PerformActionPreviousTimeSlot

		#endregion Functions
        
        #endregion Private Properties and Functions
	}
}
