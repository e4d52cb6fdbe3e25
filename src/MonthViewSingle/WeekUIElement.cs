using System;
using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Parent element for day elements.  Also serves as the parent element for multi day
	/// calendar info items.
	/// </summary>
	public class  WeekUIElement : UIElement
	{
		/// <summary>
		/// Set from the constructor or InitElement; the Week property looks up its Week object from
		/// this date.
		/// </summary>
		private DateTime			firstVisibleDayInWeek;
		/// <summary>
		/// Cached lazily by the Week getter and cleared by InitElement only when the first visible
		/// date changes.
		/// </summary>
		private Week				week;
		/// <summary>
		/// Stays -1 only if no position is passed; both the constructor and InitElement always
		/// overwrite it.
		/// </summary>
		private int					visiblePosition = -1;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="visiblePosition"></param>
		/// <param name="firstVisibleDayInWeek"></param>
		public WeekUIElement( UIElement parent, int visiblePosition, System.DateTime firstVisibleDayInWeek ) : base( parent )
		{
			this.visiblePosition		= visiblePosition;
			this.firstVisibleDayInWeek	= firstVisibleDayInWeek;
		}

		/// <summary>
		/// Gets the position on the screen from 1 to some number.  
		/// </summary>
		public int VisiblePosition
		{
			get
			{
				return this.visiblePosition;
			}
		}

		/// <summary>
		/// Returns a reference to a weeks object.
		/// </summary>
		public Week Week
		{
			get
			{
				// The lookup runs once and is reused until InitElement sees a different first
				// visible day.
				if ( null == this.week )
				{
					this.week = ((UltraMonthViewSingle)this.Control).CalendarInfo.GetWeek( this.firstVisibleDayInWeek );
				}

				return this.week;
			}
		}


		internal DateTime FirstVisibleDayInWeek
		{
			get
			{
				return firstVisibleDayInWeek;
			}
		}

		/// <summary>
		/// Draws the week elements background.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
			control.CalendarLook.ResolveWeekAppearance( this.Week.WeekNumber, this.Week.Year.YearNumber, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// This function causes automatic elements to be created
		/// as child elements of this element during verification.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		///	This function is called when child elements are created and may be
		///	called when they are verified (child elements get discarded when 
		///	they are no longer up-to-date). Overriding this function allows a 
		///	derrived element to create child elements on demand so that the
		///	child elements exist only when needed to render part of the 
		///	user interface.
		///	</p></remarks>
		/// <seealso cref="UIElement.PositionChildElements"/>
		/// <seealso cref="UIElement.DirtyChildElements"/>
		/// <seealso cref="UIElement.InitializeRect"/>
		/// <seealso cref="UIElement.PositionChildElements"/>
		protected override void PositionChildElements()
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
			// Keeps the old children so CreateDayUIElement can reuse DayUIElement instances
			// instead of allocating new ones each layout pass.
			UIElementsCollection oldElements = this.childElementsCollection;

			if ( null != this.childElementsCollection )
				this.childElementsCollection = null;

			// Day elements must exist first; the multi-day pass reads their rects and shrinks
			// their MultiDayActivityArea.
			this.AddDayUIElements( oldElements );

			if ( control.ActivityDisplayStyle == ActivityDisplayStyleEnum.None )
				return;

			// Whichever kind of activity starts earliest in this week is laid out first, so it
			// gets the top rows of the day cells.
			object activity = this.GetEarliestVisibleMultidayActivityInThisWeek();

			if ( null == activity )
				return;

			// Both branches add the same two collections and differ only in order; the first
			// collection placed claims space before the second.
			if ( activity is Appointment )
			{
				if ( 0 != ( control.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments ) )
				{
					this.AddMultiDayActivityUIElements( control.CalendarInfo.Appointments );
				}

				if ( 0 != ( control.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays ) )
					this.AddMultiDayActivityUIElements( control.CalendarInfo.Holidays );
			}
			else
			{
				if ( 0 != ( control.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays ) )
				{
					this.AddMultiDayActivityUIElements( control.CalendarInfo.Holidays );
				}

				if ( 0 != ( control.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments ) )
					this.AddMultiDayActivityUIElements( control.CalendarInfo.Appointments );
			}
		}

		private void AddMultiDayActivityUIElements( Infragistics.Shared.SubObjectsCollectionBase activities )
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
			// Bars are inset horizontally by this padding on each side before they are added.
			int borderSize = control.GetDefaultPaddingConst( );

			// Holidays and appointments are only items we are concerned with.
			if ( activities.GetType() != typeof( AppointmentsCollection ) &&
				activities.GetType() != typeof( HolidaysCollection ) )
				return;

			// There are no day uielements here.
			if ( this.ChildElements.Count < 1 )
				return;

			bool isAppointment = false;

			if ( typeof( AppointmentsCollection ) == activities.GetType() )
				isAppointment = true;

			// The collection is swapped for the control's own so that the Appointments[i] and
			// Holidays[i] index lookups below match the loop count.
			if ( isAppointment )
				activities = control.CalendarInfo.Appointments;
			else
				activities = control.CalendarInfo.Holidays;
			
			bool isWeekendCompressed = control.InternalGetWeekendDisplayStyle( ) == WeekendDisplayStyleEnum.Compressed ? true : false;

			// Get the week we are dealing with.
			DayUIElement dayUIElement = this.GetFirstDayUIElement( );

			System.DateTime firstDayInWeek = control.RemoveTime( dayUIElement.Date );
			
			dayUIElement = this.GetLastDayUIElement( );

			System.DateTime lastDayInWeek = control.RemoveTime( dayUIElement.Date );

			// Returns early when no visible activity falls in the week, so nothing is added.
			if ( !control.CalendarInfo.DoesDateRangeHaveVisibleActivity( firstDayInWeek, lastDayInWeek ) )
				return;
			
			UIElement multiDayActivityUIElement = null;
       
			Rectangle activityRect = new Rectangle( );
			// Cleared once an activity has been pushed to a "more" marker; later activities then
			// get a marker on every Sunday they cover.
			bool firstTimeThrough = true;

			// Iterate thru all the activities.
			for ( int i = 0; i < activities.Count; i++ )
			{
				DateTime startTrim;
				DateTime endTrim;

				// We only care about multi day activities that fall on or inbetween
				// the dates we are dealing with.
				if ( isAppointment )
				{
					Appointment appointment = control.CalendarInfo.Appointments[ i ];

					// Skip invisible activities.
					if ( !appointment.Visible )
						continue;

					startTrim = control.RemoveTime( appointment.StartDateTime );

					// If the appointment spans from 6pm to midnight, then the 
					// end date address as 12am and spans in the next date.  This will
					// be reversed here to look like it spans one day.
					endTrim = control.RemoveTime( appointment.EndDateTime );

					// An end at exactly midnight belongs to the day before. For example, 9:00 on
					// the 3rd to 0:00 on the 5th becomes the 3rd to the 4th.
					if ( appointment.EndDateTime == appointment.EndDateTime.Date && startTrim != endTrim )
						endTrim = endTrim.AddDays( -1 );
				}
				else
				{
					Holiday holiday = control.CalendarInfo.Holidays[ i ];

					// Skip invisible activities.
					if ( !holiday.Visible )
						continue;

					startTrim = control.RemoveTime( holiday.StartDate );
					endTrim = control.RemoveTime( holiday.EndDate );
				}

					// Single day activities will fall thru here.  Really, they
					// are just skipped.  They will get added at the day ui element level
				if ( startTrim != endTrim )
				{
					for ( int j = 0; j <= this.ChildElements.Count - 1; j ++ )
					{
						// We don't care about non day ui eles.
						if ( !( this.ChildElements[ j ] is DayUIElement ) )
							continue;

						DayUIElement dayElement = (DayUIElement)this.ChildElements[ j ];
						DateTime dayDate = control.RemoveTime( dayElement.Date );

						// This test ensures that we dont skip complete appointments based
						// on heights.
						if ( !firstTimeThrough )
						{
							DateTime date = dayElement.Date;
                        
							// Once space has run out, a later activity that covers Sunday only
							// gets a marker there and takes no bar.
							if ( date.DayOfWeek ==  System.DayOfWeek.Sunday )
							{
								if ( dayDate >= startTrim && dayDate <= endTrim )
								{
								
									this.AddMoreActivityUIElement( dayElement );
									continue;
								}
							}
						}

						// Only those that fall between the ranges.
						if ( dayDate >= startTrim && dayDate <= endTrim )
						{
							// We need to skip the weekend if compressed.  Most will get
							// dropped thru here
							if ( isWeekendCompressed && control.IsWeekendDay( dayElement.Date ) )
							{
								// The second day of the weekend invokes this.
								if ( dayElement.Date.DayOfWeek == System.DayOfWeek.Saturday )
								{
									// We need to see if there was an activity in the previous day.
									if ( activityRect.Bottom > dayElement.Rect.Bottom - borderSize )
									{
										// Check to see if we are at the day end limit.
										if ( activityRect.Height < dayElement.MultiDayActivityArea.Height && null != multiDayActivityUIElement )
										{
											activityRect.Inflate( borderSize * -1, 0 );
											multiDayActivityUIElement.Rect = activityRect; 
											this.ChildElements.Add( multiDayActivityUIElement );
											multiDayActivityUIElement = null;


											bool isBeginning = false;

											if (dayDate == startTrim)
												isBeginning = true;

											bool isEnding = false;

											if (dayDate == endTrim)
												isEnding  = true;


											// Fire multiday ele to hold; spanning form friday to next sat.
											// Will not show up as a draw filter on the saturday intersection.
											int height = 0;

											if ( isAppointment )
											{
												Appointment appointment = control.CalendarInfo.Appointments[ i ];
												multiDayActivityUIElement = new MultiDayAppointmentUIElement( this, appointment,isBeginning,isEnding );
												height = control.GetAppointmentRectHeight( appointment );
											}
											else
											{
												Holiday holiday = control.CalendarInfo.Holidays[ i ];
												multiDayActivityUIElement = new MultiDayHolidayUIElement( this, holiday, isBeginning, isEnding );
												height = control.GetHolidayRectHeight( holiday );
											}
					

											
											Rectangle activityRectCopy = dayElement.MultiDayActivityArea;
											activityRect = new Rectangle( activityRectCopy.Left, dayElement.MultiDayActivityArea.Top, dayElement.MultiDayActivityArea.Width, height );
											// The padding is taken along with the height so the
											// next bar is placed below this one with a gap.
											dayElement.DecreaseMultiDayActivityAreaHeight( height + control.GetInterActivityPaddingConst( ) );


											activityRect.Inflate( borderSize * -1, 0 );
											multiDayActivityUIElement.Rect = activityRect;
											this.ChildElements.Add( multiDayActivityUIElement );

											multiDayActivityUIElement = null;
											continue;
										}
									}

									// Here we come across an situation where an appointment
									// takes up the space on the weekend and it happens to fall
									// at the bottom of the rect.  Here we check for that.
									if ( activityRect.Height > dayElement.MultiDayActivityArea.Height )
									{
										if ( null != multiDayActivityUIElement )
										{
											activityRect.Inflate( borderSize * -1, 0 );
											multiDayActivityUIElement.Rect = activityRect; 
											this.ChildElements.Add( multiDayActivityUIElement );
											multiDayActivityUIElement = null;
											firstTimeThrough = false;
											this.AddMoreActivityUIElement( dayElement );
										}
									}
									else
									{
										if ( null != multiDayActivityUIElement )
										{
											// The bar is widened by one cell so it carries on
											// across this day.
											activityRect = new Rectangle( activityRect.Left, activityRect.Top, activityRect.Width + dayElement.RectInsideBorders.Width, activityRect.Height );
											dayElement.DecreaseMultiDayActivityAreaHeight( activityRect.Height + control.GetInterActivityPaddingConst() );
											
											if (dayDate == endTrim)
											{
												if ( isAppointment)
												{
													MultiDayAppointmentUIElement multi = (MultiDayAppointmentUIElement)multiDayActivityUIElement;
													multi.HasEndDate = true;
												}
												else
												{
													MultiDayHolidayUIElement multi = (MultiDayHolidayUIElement)multiDayActivityUIElement;
													multi.HasEndDate = true;
												}
											}

											activityRect.Inflate( borderSize * -1, 0 );
											multiDayActivityUIElement.Rect = activityRect;
											this.ChildElements.Add( multiDayActivityUIElement );
											multiDayActivityUIElement = null;
											continue;
										}
										else
										{
											bool isBeginning = false;

											if (dayDate == startTrim)
												isBeginning = true;

											int height = 0;

											if ( isAppointment )
											{
												Appointment appointment = control.CalendarInfo.Appointments[ i ];
												multiDayActivityUIElement = new MultiDayAppointmentUIElement( this, appointment,isBeginning,false );
												height = control.GetAppointmentRectHeight( appointment );
											}
											else
											{
												Holiday holiday = control.CalendarInfo.Holidays[ i ];
												multiDayActivityUIElement = new MultiDayHolidayUIElement( this, holiday, isBeginning,false );
												height = control.GetHolidayRectHeight( holiday );
											}
					
							
											// Fire multiday ele to hold; spanning form friday to next sat.
											// Will not show up as a draw filter on the saturday intersection.

											if ( height > dayElement.MultiDayActivityArea.Height )
											{
												firstTimeThrough = false;
												this.AddMoreActivityUIElement( dayElement );
												multiDayActivityUIElement = null;
											}
											else
											{
												Rectangle activityRectCopy = dayElement.MultiDayActivityArea;
												activityRect = new Rectangle( activityRectCopy.Left, dayElement.MultiDayActivityArea.Top, dayElement.MultiDayActivityArea.Width, height );
												dayElement.DecreaseMultiDayActivityAreaHeight( height + control.GetInterActivityPaddingConst( ) );

												activityRect.Inflate( borderSize * -1, 0 );
												multiDayActivityUIElement.Rect = activityRect;
												this.ChildElements.Add( multiDayActivityUIElement );
												multiDayActivityUIElement = null;
											}
										}
									}
								}
								else
								{
									bool isBeginning = false;

									if (dayDate == startTrim)
										isBeginning = true;
									
									bool isEnding = false;

									if (dayDate == endTrim)
										isEnding  = true;
								
									int height = 0;

									if ( isAppointment )
									{
										Appointment appointment = control.CalendarInfo.Appointments[ i ];
										multiDayActivityUIElement = new MultiDayAppointmentUIElement( this, appointment,isBeginning,isEnding );
										height = control.GetAppointmentRectHeight( appointment );
									}
									else
									{
										Holiday holiday = control.CalendarInfo.Holidays[ i ];
										multiDayActivityUIElement = new MultiDayHolidayUIElement( this, holiday, isBeginning,isEnding );
										height = control.GetHolidayRectHeight( holiday );
									}
					

									// Too tall for this half-height weekend cell, so a marker is
									// shown in place of the bar.
									if ( height > dayElement.MultiDayActivityArea.Height )
									{
										this.AddMoreActivityUIElement( dayElement );
										multiDayActivityUIElement = null;
									}
									else
									{
										Rectangle activityRectCopy = dayElement.MultiDayActivityArea;
										activityRect = new Rectangle( activityRectCopy.Left, dayElement.MultiDayActivityArea.Top, dayElement.MultiDayActivityArea.Width, height );
										dayElement.DecreaseMultiDayActivityAreaHeight( height + control.GetInterActivityPaddingConst( ) );


										activityRect.Inflate( borderSize * -1, 0 );
										multiDayActivityUIElement.Rect = activityRect;
										this.ChildElements.Add( multiDayActivityUIElement );
										multiDayActivityUIElement = null;
									}
								}
							}
							else
							{
								if ( null == multiDayActivityUIElement )
								{
									bool isBeginning = false;

									if (dayDate == startTrim)
										isBeginning = true;

									bool isEnding = false;

									if (dayDate == endTrim)
										isEnding  = true;

									
									int height = 0;
						
									if ( isAppointment )
									{
										Appointment appointment = control.CalendarInfo.Appointments[ i ];
										height = control.GetAppointmentRectHeight( appointment );

										// When the bar does not fit, every day it covers in this
										// week gets a marker and the day scan stops for this
										// activity.
										if ( height > dayElement.MultiDayActivityArea.Height )
										{
											this.ShowMoreActivityIndicatorForDayUIElements( appointment );

											break;
										}

										multiDayActivityUIElement = new MultiDayAppointmentUIElement( this, appointment,isBeginning,isEnding );
									}
									else
									{
										Holiday holiday = control.CalendarInfo.Holidays[ i ];
										height = control.GetHolidayRectHeight( holiday );

										if ( height > dayElement.MultiDayActivityArea.Height )
										{
											this.ShowMoreActivityIndicatorForDayUIElements( holiday );

											break;
										}

										multiDayActivityUIElement = new MultiDayHolidayUIElement( this, holiday, isBeginning, isEnding );
									}

								
									activityRect = new Rectangle( dayElement.MultiDayActivityArea.Left, dayElement.MultiDayActivityArea.Top, dayElement.MultiDayActivityArea.Width, height );
									dayElement.DecreaseMultiDayActivityAreaHeight( height + control.GetInterActivityPaddingConst( ) );
								}
								else
								{
									// Extends the bar started on an earlier day by one cell; each
									// cell it crosses loses the same height so later bars stack
									// below.
									activityRect = new Rectangle( activityRect.Left, activityRect.Top, activityRect.Width + dayElement.RectInsideBorders.Width, activityRect.Height );
									dayElement.DecreaseMultiDayActivityAreaHeight( activityRect.Height + control.GetInterActivityPaddingConst() );

									// The bar is finished and added on its last day; bars that run
									// past the week are added after the day loop.
									if (dayDate == endTrim)
									{
										if ( isAppointment)
										{
											MultiDayAppointmentUIElement multi = (MultiDayAppointmentUIElement)multiDayActivityUIElement;
											multi.HasEndDate = true;
										}
										else
										{
											MultiDayHolidayUIElement multi = (MultiDayHolidayUIElement)multiDayActivityUIElement;
											multi.HasEndDate = true;
										}

										activityRect.Inflate( borderSize * -1, 0 );
										multiDayActivityUIElement.Rect = activityRect;
										this.ChildElements.Add( multiDayActivityUIElement );
										multiDayActivityUIElement = null;
									}
								}
							}
						}
					}

					// Handle.
					if ( null != multiDayActivityUIElement )
					{
						activityRect.Inflate( borderSize * -1, 0 );
						multiDayActivityUIElement.Rect = activityRect;
						this.ChildElements.Add( multiDayActivityUIElement );
						multiDayActivityUIElement = null;
					}
					
					// I cant', get rid of level 4 warnings if this is taken out
					multiDayActivityUIElement = null;
				}
			}

		}

		private void AddDayUIElements( UIElementsCollection oldElements )
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			// Dumb case, will never happen
			int visibleHeaders = control.GetNumberOfVisibleHeaders( );

			// If there are no visible headers there are no columns, so no day elements are made.
			if ( visibleHeaders < 1 )
				return;
           
			// We have to determine the appropriate rect size for the day elements.  Check for
			// a compressed weekend display.
			bool weekendCompressed = false;

			if ( control.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed )
				weekendCompressed = true;

			
			// Since we determine our activities based on our visible placement on the screen, we need
			// to know what date corresponds to the first visible day.
			DateTime helperDate			= firstVisibleDayInWeek;

			// We need to determine the initial left.  This too can get affected
			// with the compressed weekend top.
			int height			= this.RectInsideBorders.Height;
			int top				= this.RectInsideBorders.Top;
			int left			= this.RectInsideBorders.Left;
			
			// Multiplying by 10 then dividing by 10 still floors to whole pixels. For example,
			// width 703 with 7 headers gives 100.
			int width			= this.RectInsideBorders.Width	* 10 / visibleHeaders; width /= 10;
           
			// We need to determine the position in the week ele by the first day of the
			// week.  Then we check to see what day this actually is; This in turn
			// determines the visible position of the day ele, which in turn determines it
			// width.
			for ( int i = 0; i < visibleHeaders; i++ )
			{
				if ( i == visibleHeaders - 1 )
				{
					// The last column takes the rest so the columns fill the row. For example, 703
					// - 6*100 gives 103.
					width =  this.RectInsideBorders.Width - width * ( visibleHeaders - 1 );
				}

				// Compressed.
				if ( weekendCompressed && control.IsWeekendDay( helperDate ) )
				{
					// Division issues on odd heights w/ r.heights being half a pixel.
					height = this.RectInsideBorders.Height / 2;
				
					if ( helperDate.DayOfWeek == System.DayOfWeek.Saturday )
					{	
						// Reset the top.  3 situations here:
						// 1. First/only day ui ele in the week is a Saturday.  In this case this one
						//    day ui ele would be half height.
						// 2. One with the next day ui being a half height day ui ele.
						// 3. Both half height day uis
						//
						// Top reset to the top instead of the top + height, because its been used in
						// step computation.
						top  = this.RectInsideBorders.Top;
						Rectangle rect = new Rectangle( left, top, width, height );
						this.CreateDayUIElement( oldElements, rect, i, helperDate );
						helperDate = control.GetNextVisibleDay( helperDate );
					}

					// Not else-if: after Saturday the helper date moves on, so the same column
					// also gets Sunday in its lower half.
					if ( helperDate.DayOfWeek == System.DayOfWeek.Sunday )
					{
						top = this.RectInsideBorders.Top + height;

						// This despite what you may think is needed;  see BnA 2674.
						if ( height * 2 < this.RectInsideBorders.Height )
							height = this.RectInsideBorders.Height - height;

						Rectangle rect = new Rectangle( left, top, width, height );
						this.CreateDayUIElement( oldElements, rect, i, helperDate );
						helperDate = control.GetNextVisibleDay( helperDate );
					}
				}
				else
				{
					height = this.RectInsideBorders.Height;
					top  = this.RectInsideBorders.Top;
					Rectangle rect = new Rectangle( left, top, width, height );
					this.CreateDayUIElement( oldElements, rect, i, helperDate );
					helperDate = control.GetNextVisibleDay( helperDate );
				}

				// Sits outside the branches, so a compressed weekend moves left by only one
				// column.
				left += width;
			}
		}

		private DayUIElement GetLastDayUIElement( )
		{
			for ( int i = this.ChildElements.Count - 1; i >= 0; i-- )
			{
				if ( this.ChildElements[ i ] is DayUIElement )
					return (DayUIElement)this.ChildElements[ i ];
			}

			return null;
		}

		private DayUIElement GetFirstDayUIElement( )
		{
			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				if ( this.ChildElements[ i ] is DayUIElement )
					return (DayUIElement)this.ChildElements[ i ];
			}

			return null;
		}

		private void CreateDayUIElement( UIElementsCollection oldElements, Rectangle rect, int visiblePosition, DateTime date )
		{
			// Takes a DayUIElement from the old children when one exists, so its state is kept
			// across layouts.
			DayUIElement eleOldOptRef = (DayUIElement)UIElement.ExtractExistingElement( oldElements, typeof( DayUIElement ), true );

			// Creation / Init.
			if ( null == eleOldOptRef )
				eleOldOptRef = new DayUIElement( this, visiblePosition, date );
			else
				eleOldOptRef.InitDate( visiblePosition, date );

			eleOldOptRef.Rect = rect;
			this.ChildElements.Add( eleOldOptRef );
		}

		internal void InitElement( int visiblePosition, System.DateTime firstVisibleDayInWeek )
		{
			// if the dates have changed, set the week object to null.
			if ( null != this.week && this.firstVisibleDayInWeek != firstVisibleDayInWeek )
				week = null;
 
			this.visiblePosition = visiblePosition;
			this.firstVisibleDayInWeek = firstVisibleDayInWeek;
		}

		internal void AddMoreActivityUIElement( DayUIElement dayUIElement )
		{
			// Keeps each date to at most one marker, compared by date only.
			if ( !this.HasMoreActivityUIElement( dayUIElement))
			{
				MoreActivityIndicatorUIElement more = new MoreActivityIndicatorUIElement( this, dayUIElement.Date );
				this.ChildElements.Add( more );
				dayUIElement.MoreActivityIndicatorVisible = true;
			}
		}

		private void RemoveMoreActivityUIElement( DayUIElement dayUIElement )
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				if ( this.ChildElements[ i ] is MoreActivityIndicatorUIElement )
				{
					MoreActivityIndicatorUIElement more = (MoreActivityIndicatorUIElement)this.ChildElements[ i ];

					if ( control.RemoveTime( dayUIElement.Date ) == control.RemoveTime( more.Date ) )
					{
						this.ChildElements.RemoveAt( i );
						dayUIElement.MoreActivityIndicatorVisible = false;
						return;
					}
				}
			}
		}

		private bool HasMoreActivityUIElement( DayUIElement dayUI )
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				if ( this.ChildElements[ i ] is MoreActivityIndicatorUIElement )
				{
					MoreActivityIndicatorUIElement more = (MoreActivityIndicatorUIElement)this.ChildElements[ i ];

					if ( control.RemoveTime( more.Date ) == control.RemoveTime( dayUI.Date ) )
					{
						return true;
					}
				}
			}

			return false;
		}

		private void ShowMoreActivityIndicatorForDayUIElements( Appointment appointment )
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			DateTime startDate = control.RemoveTime( appointment.StartDateTime );
			DateTime endDate   = control.RemoveTime( appointment.EndDateTime );

			// An end at exactly midnight belongs to the day before, as in the bar layout.
			if ( appointment.EndDateTime == appointment.EndDateTime.Date && startDate != endDate )
				endDate = endDate.AddDays( -1 );

			this.ShowMoreActivityIndicatorForDayUIElements( startDate, endDate );
		}

		private void ShowMoreActivityIndicatorForDayUIElements( Holiday holiday )
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			DateTime startDate = control.RemoveTime( holiday.StartDate );
			DateTime endDate   = control.RemoveTime( holiday.EndDate );
			
			this.ShowMoreActivityIndicatorForDayUIElements( startDate, endDate );
		}

		private void ShowMoreActivityIndicatorForDayUIElements( DateTime startDate, DateTime endDate )
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
			
			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				if ( this.ChildElements[ i ] is DayUIElement )
				{
					DayUIElement day = (DayUIElement)this.ChildElements[ i ];

					if ( control.RemoveTime( day.Date ) >= startDate && control.RemoveTime( day.Date ) <= endDate )
					{
						day.MoreActivityIndicatorVisible = true;
						this.AddMoreActivityUIElement( day );
					}
				}
			}
		}

		private object GetEarliestVisibleMultidayActivityInThisWeek( )
		{
			// Sentinel dates later than any real activity, so the earliest match wins the
			// comparison below.
			DateTime dateAppointment		= new DateTime( 9999, 12, 31 );
			DateTime dateHoliday			= new DateTime( 9999, 12, 31 );

			Appointment appointment			= null;
			Holiday		holiday				= null;


			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			foreach ( Infragistics.Win.UIElement e in this.ChildElements )
			{

				if ( e is DayUIElement )
				{
					DayUIElement dayUIEle = (DayUIElement)e;

					if ( control.CalendarInfo.DoesDateRangeHaveVisibleActivity( dayUIEle.Date ) )
					{
					
						foreach ( Holiday hol in control.CalendarInfo.Holidays )
						{
							if ( control.IsMultiDayHoliday( hol ) )
							{
								if ( control.RemoveTime( dayUIEle.Date ) >= control.RemoveTime( hol.StartDate ) && control.RemoveTime( dayUIEle.Date ) <= control.RemoveTime( hol.EndDate ) )
								{
									dateHoliday = dayUIEle.Date;
									holiday = hol;
									break;
								}
							}
						}
				
						foreach ( Appointment apt in control.CalendarInfo.Appointments )
						{
							if ( control.IsMultiDayAppointment( apt ) )
							{
								if ( control.RemoveTime( dayUIEle.Date ) >= control.RemoveTime( apt.StartDateTime ) && control.RemoveTime( dayUIEle.Date ) <= control.RemoveTime( apt.EndDateTime ) )
								{
									dateAppointment = dayUIEle.Date;
									appointment = apt;
									break;
								}
							}
						}


						// Returns at the first day that has any multi-day activity; on a tie the
						// holiday is returned.
						if ( null != appointment || null != holiday )
						{
							if (dateAppointment < dateHoliday)
								return appointment;
							else
								return holiday;
						}

					}
				}
			}

			return null;
		}

		internal bool CanMergeAdjacentBorders( )
		{
			UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

			UIElementBorderStyle style = control.GetResolvedBorderStyleDay( ); 


			// These border styles are the only ones for which adjacent borders may be merged.
			if ( 
				style == UIElementBorderStyle.Dotted ||
				style == UIElementBorderStyle.Dashed ||
				style == UIElementBorderStyle.Solid )
			{ 
				return true;
			}

			return false;
		}
	}
}
