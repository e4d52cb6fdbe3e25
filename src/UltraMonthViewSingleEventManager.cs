namespace Infragistics.Win.UltraWinSchedule
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Text;
	using System.Drawing.Drawing2D;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;


#region UltraMonthViewSingleEventManager Class

	/// <summary>
	/// This class provides controlled access to events for the UltraMonthViewSingleBase.
	/// </summary>
	/// <remarks>
	/// <p class="body">This class provides an exposed instance of the event manager via 
	/// the <b>Events</b> property of the control. One of the unique characteristics of the
	/// event manager is that it allows for applications to programmatically specify
	/// which events they explicitly want to be fired or, conversely, not be fired. 
	/// This allows developers to flexibly control event-firing behavior. You will, of course, lose event 
	/// notification that you've directed the control not to fire.
	/// </p>
    /// <seealso cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingleEventIds" />
    /// <seealso cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingleEventGroups" />
	/// </remarks>
	public class UltraMonthViewSingleEventManager : Infragistics.Shared.EventManagerBase
	{
		#region Member Variables

		private UltraMonthViewSingleBase control;
		/// <summary>
		/// Static, so every manager instance shares the same group index arrays.
		/// </summary>
		private static int[] beforeEventIndexes;
		private static int[] afterEventIndexes;

		#endregion // Member Variables

		#region Constructor

		// Changed access modifier for event manager class constructors from public to internal.
		internal UltraMonthViewSingleEventManager( UltraMonthViewSingleBase control )
            : base( 12 )
		{
			this.control = control;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The UltraMonthViewSingleBase instance that the EventManager instance was created for.
		/// </summary>
		[Browsable( false )]
		public UltraMonthViewSingleBase UltraMonthViewSingleBase { get { return control; } }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns an indication of whether or not the specified event is currently in progress.
		/// </summary>
		/// <param name="eventid">The UltraMonthViewSingleEventIds value that identifies the event to query.</param>
		/// <returns>Returns true if the event is currently in progress.</returns>
		/// <remarks>
        /// <p class="body">When the control is processing certain events, that processing can itself cause
        /// or reenter the same event in which case the event is said to be in progress. Since the control
        /// avoids firing events in certain circumstances, the event in progress flag is available to your 
        /// own code in anticipation of possible events to be fired smiultaneously.</p>
		/// </remarks>
		public bool InProgress( UltraMonthViewSingleEventIds eventid )  
		{
			return this.InProgress((int)eventid);
		}

		/// <summary>
		/// Returns an indication of whether or not the specified event is currently enabled.
		/// </summary>
		/// <param name="eventid">The UltraMonthViewSingleEventIds value that identifies the event to query.</param>
		/// <returns>Returns true if the event is currently enabled.</returns>
		/// <remarks>
		/// <p class="body">The <b>IsEnabled</b> method returns an indication of whether or not
		/// the specified event is currently enabled and thus whether or not an event
		/// notification should be made to the control.</p>
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingleEventIds" />
		/// </remarks>
		public bool IsEnabled( UltraMonthViewSingleEventIds eventid )
		{
			return this.IsEnabled((int)eventid);
		}

		/// <summary>
		/// Sets the enabled value of a specific event.
		/// </summary>
		/// <param name="eventid">The Id of the event to set the value for.</param>
		/// <param name="enabled">The value of the enabled property.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("This overload is no longer being used and will be removed in a future version of the control.", false)]
		public void SetEnabled(CalendarInfoEventIds eventid, bool enabled)
		{
			this.SetEnabled((int)eventid, enabled);
		}

		/// <summary>
		/// Sets the enabled value of a specific event.
		/// </summary>
		/// <param name="eventid">The Id of the event to set the value for.</param>
        /// <param name="enabled">The value of the enabled property.</param>
		public void SetEnabled( UltraMonthViewSingleEventIds eventid, bool enabled)
		{
			this.SetEnabled((int)eventid, enabled);
		}

		/// <summary>
		/// Returns the enabled value of a specific event group. This allows you to enable a subset
		/// of events, not just all or a single event.
		/// </summary>
		/// <param name="group">The group to set the value for.</param>
		/// <returns>Returns true if the event is currently enabled.</returns>
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingleEventGroups" />
		public bool IsEnabled(UltraMonthViewSingleEventGroups group)
		{
			// Unknown groups return false.
			switch(group)
			{
				case UltraMonthViewSingleEventGroups.AllEvents:
					return this.AllEventsEnabled;
				case UltraMonthViewSingleEventGroups.BeforeEvents:
					return IsEnabled(this.BeforeEventIndexes);
				case UltraMonthViewSingleEventGroups.AfterEvents:
					return IsEnabled(this.AfterEventIndexes);
			}
			return false;
		}

		/// <summary>
		/// Sets the enabled value of a specific event group. This allows you to enable a subset
		/// of events, not just all or a single event.
		/// </summary>
		/// <param name="group">The group to set the value for.</param>
        /// <param name="enabled">The value of the enabled property.</param>
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingleEventGroups" />
		public void SetEnabled( UltraMonthViewSingleEventGroups group, bool enabled)
		{
			// Unknown groups are ignored.
			switch(group)
			{
				case UltraMonthViewSingleEventGroups.AllEvents:
					this.AllEventsEnabled =  enabled;
					break;
				case UltraMonthViewSingleEventGroups.BeforeEvents:
					this.SetEnabled(this.BeforeEventIndexes, enabled);
					break;
				case UltraMonthViewSingleEventGroups.AfterEvents:
					this.SetEnabled(this.AfterEventIndexes, enabled);
					break;
			}
		}

		#endregion // Methods

		#region Private\Internal Properties

		#region AfterEventIndexes

		// Provides the indexes of all After events so they can be
		// controlled via the AfterEvents group.
		protected int[] AfterEventIndexes
		{
			get 
			{
				if ( afterEventIndexes == null )
				{
					int[] indexes = new int[] { (int)UltraMonthViewSingleEventIds.AfterScroll, (int)UltraMonthViewSingleEventIds.AfterAppointmentEdit, (int)UltraMonthViewSingleEventIds.AfterNoteEdit };
					
					afterEventIndexes = indexes;
				}

				return afterEventIndexes;
			}
		}
        #endregion //AfterEventIndexes

        #region BeforeEventIndexes

        // Provides the indexes of all Before events so they can be
        // controlled via the BeforeEvents group.
        protected int[] BeforeEventIndexes
        {
            get
            {
                if (beforeEventIndexes == null)
                {
                    int[] indexes = new int[] { (int)UltraMonthViewSingleEventIds.BeforeScroll, (int)UltraMonthViewSingleEventIds.BeforeAppointmentEdit, (int)UltraMonthViewSingleEventIds.BeforeNoteEdit, (int)UltraMonthViewSingleEventIds.BeforeActivitiesDeleted };

                    beforeEventIndexes = indexes;
                }

                return beforeEventIndexes;
            }
        }
		#endregion // BeforeEventIndexes

		#endregion // Private\Internal Properties

		#region Private\Internal Methods

		#region IncrementInProgress
		
		// This method provides code consistency between the main class and the 
		// event manager class.
        internal void IncrementInProgress(UltraMonthViewSingleEventIds eventid)
		{
			// Uses the enum as the numeric event id, as the other overloads do.
			this.IncrementInProgress((int)eventid);
		}

		#endregion // IncrementInProgress

		#region DecrementInProgress

		// This method provides code consistency between the main class and the 
		// event manager class.
        internal void DecrementInProgress(UltraMonthViewSingleEventIds eventid)
		{
			this.DecrementInProgress((int)eventid);
		}
		#endregion // DecrementInProgress

		#endregion // Private\Internal Methods

        #region CanFireEvent
		/// <summary>
		/// This method is called prior to firing an event that does 
		/// not have a Before/After pattern. It checks whether the event is 
		/// enabled.
		/// </summary>
		/// <param name="eventid">Event id of the event that is 
		/// about to fire.</param>
		/// <returns>Returns true if the event if Enabled, otherwise returns false.</returns>
        public bool CanFireEvent(UltraMonthViewSingleEventIds eventid)
        {
			// Only checks the enabled flag; it does not look at whether the event is in progress.
			return this.IsEnabled(eventid);

        }

        #endregion //CanFireEvent


	}


	#endregion

}
