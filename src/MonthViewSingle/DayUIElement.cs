using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Represents a ui element for a day of a week
	/// </summary>
	public class DayUIElement : UIElement
	{
		#region Private Members

		/// <summary>
		/// Set through the constructor and InitDate; the day number text, the enabled state and the
		/// activity filters all follow it.
		/// </summary>
		private DateTime date;
		/// <summary>
		/// Cached lazily by the Day property. InitDate clears it when the date changes, so a reused
		/// element never returns the Day of its previous date.
		/// </summary>
		private Day day;
		private DayNumberUIElement dayNumberElement;
		private bool moreActivityIndicatorVisible;
		/// <summary>
		/// Zero based column within the week row. Column 0 of row 0 shows the month in its label
		/// and has no left border.
		/// </summary>
		private int visiblePosition = -1;
		/// <summary>
		/// An all-zero rectangle means "not yet computed". MultiDayActivityArea rebuilds it on the
		/// next read.
		/// </summary>
		private Rectangle multiDayActivityArea = new Rectangle(0, 0, 0, 0);

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Creates a instance of a DayUIElement
		/// </summary>
		/// <param name="parent">The element used as a parent for this UIElement</param>
		/// <param name="visiblePosition">The visible zero based index within a week at which to display the date</param>
		/// <param name="date">The date to represent.</param>
		public DayUIElement(Infragistics.Win.UIElement parent, int visiblePosition, DateTime date) : base(parent)
		{
			this.visiblePosition = visiblePosition;

			this.date = date;
			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = (Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle)this.Control;
			
			if(monthView.CalendarInfo.IsDateEnabled(this.Date) == false)
			{
				this.Enabled = false;
			}
		}

		#endregion Constructor

		#region InitDate

		/// <summary>
		/// Re-targets a reused element at a new position and date. It resets the cached Day, the
		/// enabled state, the activity area and the more-indicator, so no layout from the previous
		/// date is carried over.
		/// </summary>
		internal void InitDate(int visiblePosition, System.DateTime date)
		{
			if (this.day != null && this.date != date)
			{
				this.day = null;
			}
			this.visiblePosition = visiblePosition;
			this.date = date;
			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;

			if (monthView.CalendarInfo.IsDateEnabled(this.Date) == false)
			{
				this.Enabled = false;
			}
			else
			{
				this.Enabled = true;
			}

			// Resetting to zero size makes MultiDayActivityArea measure again against the current
			// bounds.
			this.multiDayActivityArea = new Rectangle(0, 0, 0, 0);

			this.moreActivityIndicatorVisible = false;
		}

		#endregion InitDate

		#region GetDayNumberUIElement 
	
		internal DayNumberUIElement GetDayNumberUIElement()
		{
			return this.DayNumberElement;
		}

		#endregion GetDayNumberUIElement 

		#region Date

		/// <summary>
		/// Gets the date associated with this day.
		/// </summary>
		public DateTime Date
		{
			get
			{
				return this.date;
			}
		}

		#endregion Date

		#region Day

		/// <summary>
		/// Gets the <see cref="Day"/> object associated with this day.
		/// </summary>
		public Day Day 
		{ 
			get 
			{
				if (null == this.day)
				{
                    // Passing true asks CalendarInfo for the Day even when none is stored yet, so
                    // SelectableItem and GetContext get an object. HasMultiDayActivity and
                    // PositionChildElements pass false instead, so they see null when there is no
                    // Day.
                    this.day = ((UltraMonthViewSingle)this.Control).CalendarInfo.GetDay(this.date, true);
				}

				return this.day;
			} 
		}
		#endregion Day

		#region GetContext

		/// <summary>
		/// Overridden. Returns an object of specified type from this element's context collection.
		/// </summary>
		/// <param name="type">Object type to return.</param>
		/// <param name="checkParentElements">If true, checks the element's Context collection as 
		/// well as that of its ancestors. If false, only checks the element's Context collection.
		/// </param>
		/// <returns>Object of specified type from this element's context collection, or null 
		/// if no object of the specified type exists in the collection.</returns>
		public override object GetContext(Type type, bool checkParentElements)
		{
			// Only the Day is supplied from this element. Any other type is passed to the parent,
			// or gives null when checkParentElements is false.
			if (type == typeof(Day))
				return this.Day;
				
			if (checkParentElements && this.Parent != null)
				return this.Parent.GetContext(type);

			return null;
		}

		#endregion GetContext

		#region ContinueDescendantSearch

		/// <summary>
		/// Overridden. Determines if the search for an element should continue down this branch.
		/// </summary>
		/// <param name="type">The type of element to search
		///	for. If null then all element types will be returned.</param>
		/// <param name="contexts">Allows the caller to receive
		/// only elements that have the specified objects in its context. This method examines
		/// only this and descendent elements. If null, no specific context check will be
		/// performed.</param>
		/// <exception cref="ArgumentException">The argument passed must be of type
		/// <b>UIElement</b> or one if its derivatives</exception>
		/// <returns>True if searching should continue down this branch.</returns>
		/// <seealso cref="UIElement.ElementFromPoint"/>
		/// <seealso cref="UIElement.ElementsFromPoint"/>
		/// <seealso cref="UIElement.GetChildElementsCount"/> 
		/// <seealso cref="UIElement.GetDescendant"/>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)		
		{
			// Only the first DateTime or Day found in the contexts decides the result, and only
			// the date part is compared. A search with no such context always descends.
			if (contexts == null)
				return true;

			for (int i=0; i<contexts.Length; i++)
			{
				if ( contexts[i] is DateTime )
				{
					return this.date.Date == ((DateTime)contexts[i]).Date ;					
				}
				else if ( contexts[i] is Day )
				{
					// When the Day is cached, the match is by reference. Otherwise the dates are
					// compared, so the Day is not created only to answer a search.
					if (null != this.day)
					{
						return this.day == contexts[i];
					}
					else
					{
						return ( (Day)contexts[i] ).Date == this.date.Date;
					}
				}
			}
		
			return true;
		}

		#endregion ContinueDescendantSearch

		#region SelectableItem

		/// <summary>
		/// Overridden. Returns the Day object wrapped by this element.
		/// </summary>
		/// <returns>Day object</returns>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get { return this.Day; }
		}

		#endregion SelectableItem

		#region VisiblePosition

		/// <summary>
		/// Gets the zero based index of this day within the visible portion of the week row.
		/// </summary>
		public int VisiblePosition
		{
			get
			{
				return this.visiblePosition;
			}
		}
		#endregion VisiblePosition

		#region MultiDayActivityArea

		internal System.Drawing.Rectangle MultiDayActivityArea
		{
			get
			{
				// A computed area that has been shrunk to zero height by
				// DecreaseMultiDayActivityAreaHeight keeps its width, so it is not measured again.
				if (this.multiDayActivityArea.Width == 0 &&
					this.multiDayActivityArea.Height == 0)
				{
					Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;
				    // "Wj" gives a line height with both ascender and descender. The area starts
				    // below that line plus padding on both sides. For example, height 15 and
				    // padding 2 give a top 19 pixels below the inner border.
				    Size size = monthView.MeasureString("Wj", this);
					int padding = monthView.GetDayNumberHeightPaddingConst ( );
					this.multiDayActivityArea = new Rectangle(
						this.RectInsideBorders.Left,
						this.RectInsideBorders.Top + size.Height + padding * 2, 
						this.RectInsideBorders.Width,
						this.RectInsideBorders.Height - (size.Height + padding * 2));
				}
				
				return this.multiDayActivityArea;
			}
		}


		#endregion MultiDayActivityArea

		#region MoreActivityIndicatorVisible

		/// <summary>
		/// Gets a value that determines if the more activties indicator is displayed in this day.
		/// </summary>
		public bool MoreActivityIndicatorVisible
		{
			get
			{
				return this.moreActivityIndicatorVisible;
			}

			set
			{
				this.moreActivityIndicatorVisible = value;
			}
		}


		#endregion MoreActivityIndicatorVisible

		#region DecreaseMultiDayActivityAreaHeight

		/// <summary>
		/// Consumes space from the top of the activity area after an item is placed. If the amount
		/// is equal to or larger than the remaining height, the area collapses to zero height at
		/// its bottom edge and never gets a negative height.
		/// </summary>
		internal void DecreaseMultiDayActivityAreaHeight(int amount)
		{
			if (amount >= this.MultiDayActivityArea.Height)
			{

				this.multiDayActivityArea = new Rectangle(
					this.multiDayActivityArea.Left,
					this.multiDayActivityArea.Bottom,
					this.multiDayActivityArea.Width,
					0);
				return;
			}				

			this.multiDayActivityArea = new Rectangle(
				this.multiDayActivityArea.Left,
				this.multiDayActivityArea.Top + amount,
				this.multiDayActivityArea.Width,
				this.multiDayActivityArea.Height - amount);


		}


		#endregion DecreaseMultiDayActivityAreaHeight

		#region GetRow

		/// <summary>
		/// Assumes the parent is always a WeekUIElement; the cast throws otherwise.
		/// </summary>
		private int GetRow()
		{
			WeekUIElement weekElem = (WeekUIElement)this.Parent;
			return weekElem.VisiblePosition;
		}

		#endregion GetRow

		#region BorderStyle

		/// <summary>
		/// Overridden. Gets the border style of this element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;
				return monthView.GetResolvedBorderStyleDay();
			}
		}
		#endregion BorderStyle

		#region BorderSides

		/// <summary>
		/// Gets the border sides of this element.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// If we are not drawing the borders don't draw borders at all.
				if (UIElementBorderStyle.None == this.BorderStyle)
					return 0;

				return this.GetBorderSides();
			}
		}
		#endregion BorderSides

		#region ClipChildren

		/// <summary>
		/// Overridden. Returns a boolean indicating if the area of child elements will be
		/// clipped to the client area of this element.
		/// </summary>
		protected override bool ClipChildren { get { return true; } }

		#endregion ClipChildren

		#region DayNumberElement

		/// <summary>
		/// Re-evaluates the enabled state on every access, so a date enabled or disabled after
		/// construction is reflected when the cell is laid out.
		/// </summary>
		private DayNumberUIElement DayNumberElement	
		{ 
			get
			{
				Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;
				if(monthView.CalendarInfo.IsDateEnabled(this.Date) == false)
				{
					this.Enabled = false;
				}
				else
				{
					this.Enabled = true;
				}
				if( this.dayNumberElement == null )
					this.dayNumberElement = new DayNumberUIElement(this);

				return this.dayNumberElement; 
			} 
		}
		#endregion DayNumberElement

		#region PositionChildElements

		/// <summary>
		/// Overridden. Positions the child elements of this element
		/// </summary>
		protected override void PositionChildElements()
		{
			// i stays 1, so each activity is inset horizontally by exactly one padding on each
			// side.
			int i = 1;
			// Discarding the collection makes ChildElements start empty, so every layout rebuilds
			// the children instead of appending to them.
			if (childElementsCollection != null)
				childElementsCollection = null;

			// Add the day number UIElement
			this.DayNumberElement.InitText(GetDisplayString() );
			this.ChildElements.Add(this.DayNumberElement);

			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;						
			
			// Get the default padding.
			int padding = monthView.GetDefaultPaddingConst();
			int interActivityPadding = monthView.GetInterActivityPaddingConst();
			int borderPadding = monthView.GetDayNumberBorderPaddingConst ( );

			WeekUIElement week = (WeekUIElement)this.Parent;

			bool showAppointments = false;
			bool showNotes = false;
			bool showHolidays = false;
			if ((monthView.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays) != 0)
				showHolidays = true;

			if ((monthView.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments) != 0)
				showAppointments = true;

			if ((monthView.ActivityDisplayStyle & ActivityDisplayStyleEnum.Notes) != 0)
				showNotes = true;

			Size size = monthView.MeasureString("Wj", this);
			this.DayNumberElement.Rect = new Rectangle(
				this.RectInsideBorders.Left + borderPadding, 
				this.RectInsideBorders.Top + borderPadding, 
				this.RectInsideBorders.Width - borderPadding * 2,
				size.Height + monthView.GetDayNumberHeightPaddingConst() + borderPadding );

			UltraScheduleControlBase control = (UltraScheduleControlBase)this.Control;
			// Passing false avoids creating a Day only for layout. With no Day, only the day
			// number is shown.
			Day dayInMonth = control.CalendarInfo.GetDay(this.Date, false);
			int activityRectHeight = 0; 
			if (dayInMonth != null)
			{
				if (control.CalendarInfo.Holidays.Count > 0)
				{
					if (showHolidays)
					{
						Holiday holiday = null;
						for(int holidayIndex = 0; holidayIndex < control.CalendarInfo.Holidays.Count; holidayIndex++)
						{
							holiday = control.CalendarInfo.Holidays[holidayIndex];
							if (control.IsMultiDayHoliday(holiday) == false 
								&& holiday.Visible == true 
								&& control.RemoveTime(this.Date) == control.RemoveTime(holiday.StartDate))
							{
								SingleDayHolidayUIElement holidayItem = new SingleDayHolidayUIElement(this, holiday);
								activityRectHeight = monthView.GetHolidayRectHeight(holidayItem.Holiday);
								
								// Items are placed in order: holidays, then appointments, then
								// notes. The first item that does not fit adds the more-activity
								// indicator and stops the layout, so all later items and
								// categories are dropped.
								Rectangle tempRect = GetNextSingleDayActivityArea(activityRectHeight);
								if (tempRect.Height < activityRectHeight)
								{
									week.AddMoreActivityUIElement(this);
									return;
								}
								else
								{
									tempRect.Inflate( padding * -1 * i, 0 );

									holidayItem.Rect = tempRect;
									this.ChildElements.Add(holidayItem);

									// The inter-activity padding is consumed together with the
									// item height, which leaves a gap before the next item.
									this.DecreaseMultiDayActivityAreaHeight( activityRectHeight + interActivityPadding );
								}

							}
						}
					}
				}       // end Holidays


				Appointment appointment = null;
				if (control.CalendarInfo.Appointments.Count > 0)
				{
					if (showAppointments)
					{
						for(int appointmentIndex = 0; appointmentIndex < control.CalendarInfo.Appointments.Count; appointmentIndex++)
						{
							appointment = control.CalendarInfo.Appointments[appointmentIndex];
							// Appointments that span days are left out here. Only appointments
							// that fit on this date and start on it are stacked in the cell.
							if ( this.IsSingleDayAppointment( appointment ) && appointment.Visible && control.RemoveTime( this.Date ) == control.RemoveTime( appointment.StartDateTime ) )
							{
								SingleDayAppointmentUIElement appointmentItem = new SingleDayAppointmentUIElement(this, appointment);

								activityRectHeight = monthView.GetAppointmentRectHeight(appointment);
								
								Rectangle tempRect = this.GetNextSingleDayActivityArea(activityRectHeight);

								if (tempRect.Height < activityRectHeight)
								{
									week.AddMoreActivityUIElement(this);
									return;
								}
								else
								{
									tempRect.Inflate( padding * -1 * i, 0 );
									appointmentItem.Rect = tempRect;
									this.ChildElements.Add(appointmentItem);

									this.DecreaseMultiDayActivityAreaHeight( activityRectHeight + interActivityPadding );
								}

							}
						}
					}

				}       // end Appointments

				Note note = null;
				if (control.CalendarInfo.Notes.Count > 0)
				{
					if (showNotes)
					{
						for(int noteIndex = 0; noteIndex < control.CalendarInfo.Notes.Count; noteIndex++)
						{
							note = control.CalendarInfo.Notes[noteIndex];

							if ( note.Visible && control.RemoveTime( note.Date ) == control.RemoveTime( this.Date ) )
							{
								NoteUIElement noteItem = new NoteUIElement(this, note);
								activityRectHeight = monthView.GetNoteRectHeight(note);

								Rectangle tempRect = GetNextSingleDayActivityArea(activityRectHeight);
								if (tempRect.Height < activityRectHeight)
								{
									week.AddMoreActivityUIElement(this);
									return;
								}
								else
								{
									tempRect.Inflate( padding * -1 * i, 0 );

									noteItem.Rect = tempRect;
									this.ChildElements.Add(noteItem);

									this.DecreaseMultiDayActivityAreaHeight( activityRectHeight + interActivityPadding );
								}

							}
						}
					}

				}       // end Notes
			}


		}
		#endregion PositionChildElements

		#region InitAppearance

		/// <summary>
		/// Overridden. Initializes the appearance for the ui element.
		/// </summary>
		/// <param name="appearance">The appearance structure to resolve.</param>
		/// <param name="requestedProps">Used to determine which properties to resolve to improve performance.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;
			monthView.ResolveDayAppearance(Date, ref appearance, ref requestedProps);
		}
		#endregion InitAppearance

		#region GetDisplayString

		private string GetDisplayString()
		{
			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;
			string displayString = string.Empty;
			string tempFormat = string.Empty;
			string resolvedFormat = string.Empty;

			if (monthView.DayDisplayStyle == DayDisplayStyleEnum.AlwaysNumeric)
			{
				tempFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(@"dddd", string.Empty, ref tempFormat);
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(@"ddd", string.Empty, ref tempFormat);
				UltraScheduleControlBase.CleanFormatString(ref tempFormat);
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref tempFormat);

				// The first day of the month and the first day in the first row display the month.
				if ( this.Date.Day == 1 || ( 0 == this.visiblePosition && 0 == this.GetRow() ) )
				{
					// The year stays in two-digit form only on the 1st, depending on
					// YearDisplayStyle: every month for FirstDayOfMonth, January only for
					// FirstDayOfYear. Otherwise the year is stripped.
					if ( 1 == this.Date.Day && (
						( YearDisplayStyleEnum.FirstDayOfYear == monthView.YearDisplayStyle && 1 == this.Date.Month )
						|| YearDisplayStyleEnum.FirstDayOfMonth == monthView.YearDisplayStyle ) )
					{
						UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("yyyy", "yy", ref tempFormat);
					}
					else
					{
						
						UltraScheduleControlBase.StripYearPortionFromFormatString(ref tempFormat);
						UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref tempFormat);
					}
					
					resolvedFormat = tempFormat;                    
					monthView.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref resolvedFormat);

                    displayString = this.Date.ToString(resolvedFormat);
                                    
					Size size = monthView.MeasureString(displayString, this); 

					// Falls back in steps to fit the width: full month name, then the abbreviated
					// month, then the day portion alone.
					if (size.Width > this.RectInsideBorders.Width)
					{
						UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM", "MMM", ref tempFormat);

						resolvedFormat = tempFormat;
						
						monthView.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref resolvedFormat);
						displayString = this.Date.ToString(resolvedFormat);
						size = monthView.MeasureString(displayString, this); 

						if (size.Width > this.RectInsideBorders.Width)
						{
							return monthView.GetDayPortionOfDisplayString(this.Date.Day);
						}

						return displayString;
					}
					else
					{
						return displayString;
					}
				}
				else
				{
					return monthView.GetDayPortionOfDisplayString(this.Date.Day);
				}


			}
			else if (monthView.DayDisplayStyle == DayDisplayStyleEnum.Full ||
				monthView.DayDisplayStyle == DayDisplayStyleEnum.Medium)
			{
				tempFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

				if ( 1 == this.Date.Day && (
					( YearDisplayStyleEnum.FirstDayOfYear == monthView.YearDisplayStyle && 1 == this.Date.Month )
					|| YearDisplayStyleEnum.FirstDayOfMonth == monthView.YearDisplayStyle ) )
				{
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("yyyy", "yy", ref tempFormat);
				}
				else
				{
					UltraScheduleControlBase.StripYearPortionFromFormatString(ref tempFormat);
					UltraScheduleControlBase.CleanFormatString(ref tempFormat);
					UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref tempFormat);
				}

				if (monthView.DayDisplayStyle == DayDisplayStyleEnum.Medium)
				{
					// Medium shortens the month name and the day-of-week name.
					tempFormat = tempFormat.Replace(@"MMMM", @"MMM");
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(@"MMMM", @"MMM", ref tempFormat);
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(@"dddd", @"ddd", ref tempFormat);

				}

				monthView.ApplyMonthOfYearDescriptionToFormatString(this.Date, ref tempFormat);
				displayString = this.Date.ToString(tempFormat);

				
				return displayString;
			}
				
			else if (monthView.DayDisplayStyle == DayDisplayStyleEnum.Short)
			{
				return monthView.GetDayPortionOfDisplayString(this.Date.Day);
			}
			else
			{
				return monthView.GetDayPortionOfDisplayString(this.Date.Day);
			}
		
		}


		#endregion GetDisplayString

		#region GetBorderSides

		private Border3DSide GetBorderSides()
		{
			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;

			WeekUIElement weekUIElement = (WeekUIElement)this.Parent;

			Border3DSide borders = Border3DSide.All;
			if (!weekUIElement.CanMergeAdjacentBorders())
				return borders;

			// Left stuff
			if (this.visiblePosition == 0)
				borders = borders & ~Border3DSide.Left;
			
			// Top stuff
			if (weekUIElement.VisiblePosition == 0 && this.IsCompressedSunday() == false)
				borders = borders & ~Border3DSide.Top;
			

			// Right stuff
			borders = borders & ~Border3DSide.Right;

			// Bottom stuff
			//
			if (weekUIElement.VisiblePosition == (monthView.VisibleWeeks - 1)
				&& monthView.BorderStyle == UIElementBorderStyle.None
				&& this.IsCompressedSaturday() == false)
			{
				// No border around the control, so the
				// last week keeps its bottom border.
			}
			else
			{
				borders = borders & ~Border3DSide.Bottom;
			}

			return borders;
		}
		private bool IsCompressedSaturday()
		{
			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;
			if (monthView.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed)
			{
				if (this.Date.DayOfWeek == System.DayOfWeek.Saturday)
				{
					return true;
				}
			}
			return false;
		}
		private bool IsCompressedSunday()
		{
			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;
			if (monthView.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed)
			{
				if (this.Date.DayOfWeek == System.DayOfWeek.Sunday)
				{
					return true;
				}
			}
			return false;
		}
		
		#endregion GetBorderSides


		#region IsSingleDayAppointment

		private bool IsSingleDayAppointment(Appointment appointment)
		{
			// Start time is 12:00 AM, 
			// endtime is also 12:00 AM
			if (appointment.EndDateTime == appointment.EndDateTime.Date)
			{
				if (appointment.StartDateTime == appointment.EndDateTime)
					return true;

				// start time is a day, end time is a day.
				// start time is 12:00 am & end time is 12:00am
				if (appointment.EndDateTime.AddDays(-1).Date == appointment.StartDateTime.Date)
				{
					return true;
				}

				return false;
			}

			// Otherwise both the start and the end must fall on this element's date.
			if (appointment.StartDateTime.Year == this.Date.Year
				&& appointment.StartDateTime.Month == this.Date.Month
				&& appointment.StartDateTime.Day == this.Date.Day
				&& appointment.EndDateTime.Year == this.Date.Year
				&& appointment.EndDateTime.Month == this.Date.Month
				&& appointment.EndDateTime.Day == this.Date.Day)
			{
				return true;
			}

			return false;
		}

		#endregion IsSingleDayAppointment

		#region IsFirstDayOfMultiDayAppointment

		private bool IsFirstDayOfMultiDayAppointment(Appointment appointment)
		{
			return false;
		}

		#endregion IsFirstDayOfMultiDayAppointment 

		#region IsLastDayOfMultiDayAppointment

		private bool IsLastDayOfMultiDayAppointment(Appointment appointment)
		{
			return false;
		}

		#endregion IsLastDayOfMultiDayAppointment 

		#region GetNextSingleDayActivityArea

		/// <summary>
		/// Returns a rectangle of the requested height, or an empty one when there is no room.
		/// Callers treat a height smaller than requested as overflow.
		/// </summary>
		private Rectangle GetNextSingleDayActivityArea(int height)
		{
			// Height 0 is never less than the area height, so a request for 0 always gets a
			// rectangle.
			if (this.MultiDayActivityArea.Height < height)
			{
				return new Rectangle(0,0,0,0);
			}
			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;
			if (monthView.CalendarInfo.DoesDateRangeHaveVisibleActivity(this.Date) == false)
			{
				return new Rectangle(this.MultiDayActivityArea.Left,
					this.MultiDayActivityArea.Top, 
					this.MultiDayActivityArea.Width,
					height);
			}

			// Without multi-day items, the free area starts at the top of the remaining activity
			// area.
			if (this.HasMultiDayActivity() == false)
			{
				return new Rectangle(this.MultiDayActivityArea.Left,
					this.MultiDayActivityArea.Top, 
					this.MultiDayActivityArea.Width,
					height);
			}

			WeekUIElement week = (WeekUIElement)this.Parent;

			// Probes downward one pixel at a time through the centre column. Hit-testing returns
			// the DayUIElement only where no multi-day bar covers the point, so it finds the first
			// free vertical run at least height pixels tall.
			int middle = this.RectInsideBorders.Left + this.RectInsideBorders.Width / 2; 

			UIElement element = null;
			Point point = new Point();
			int contiguousDayUIElementAreaCount = 0;
			int stackTop = 0;
			int top = this.DayNumberElement.Rect.Bottom + 1;
			Rectangle rect;
			while(top < this.RectInsideBorders.Bottom)
			{
				point.X = middle;
				point.Y = top;

				element = monthView.GetControlUIElement().ElementFromPoint(point);

				if (element is DayUIElement)
				{
					if (contiguousDayUIElementAreaCount == 0)
					{
						// Start of an contiguous area of 
						// DayUIElements therefore save
						// the top position.
						//
						stackTop = top;


					}
					contiguousDayUIElementAreaCount++;					
				}
				else
				{
					// Must find a contiguous area
					//
					contiguousDayUIElementAreaCount = 0;
				}

				// The count reaches height only after height consecutive free pixels, so the
				// result starts one inter-activity padding below the start of that run.
				if (contiguousDayUIElementAreaCount >= height)
				{
					rect = this.RectInsideBorders;
					return new Rectangle(
						rect.Left, 
						stackTop + monthView.GetInterActivityPaddingConst(), 
						this.RectInsideBorders.Width,
						height);
				}

				top += 1;
			}

			return new Rectangle(0, 0, 0, 0);
		}

		#endregion GetNextSingleDayActivityArea

		#region HasMultiDayActivity

		private bool HasMultiDayActivity()
		{
			Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle monthView = ( Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle )this.Control;
			Day day = monthView.CalendarInfo.GetDay(this.Date, false);
			if (day == null)
				return false;

			// Checks only the Day's own appointments and holidays; without a stored Day there is
			// no multi-day activity.
			foreach(Appointment appointment in day.Appointments)
			{
				if (monthView.IsMultiDayAppointment(appointment))
				{
					return true;
				}
			}

			foreach(Holiday holiday in day.Holidays)
			{
				if (monthView.IsMultiDayHoliday(holiday))
				{
					return true;
				}
			}
			
			return false;
		}

		#endregion HasMultiDayActivity

	}
}
