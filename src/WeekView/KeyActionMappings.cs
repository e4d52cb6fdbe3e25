using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	/// <summary>
	/// Collection of key/action mappings used by the week view control.
	/// </summary>
	public class KeyActionMappings : KeyActionMappingsBase
	{
		/// <summary>
		/// Creates a new KeyActionMappings object.
		/// </summary>
		public KeyActionMappings() : base(75)
		{
		}

		/// <summary>
		/// Loads the default mappings for the calendar.
		/// </summary>
		public override void LoadDefaultMappings()
		{
			// Each entry reads: key, action, state bits that must be clear, state bits that must
			// be set, modifier keys that must not be pressed, and modifier keys that must be
			// pressed. For example, the arrow-key entries disallow every modifier except Ctrl and
			// Shift, so Ctrl+Down or Shift+Down still moves a day.
			KeyActionMapping[] mappings =
				new KeyActionMapping[]
				{
					// ***********************************************************
					//	Days
					// Move down one day
					new KeyActionMapping(Keys.Down, 
						UltraWeekViewAction.NextDay, 
						UltraWeekViewState.ActivityInEditMode, 
						UltraWeekViewState.Day, 
						SpecialKeys.All ^ (SpecialKeys.Ctrl | SpecialKeys.Shift), 
						SpecialKeys.None),
					// Move up one day
					new KeyActionMapping(Keys.Up, 
						UltraWeekViewAction.PreviousDay, 
						UltraWeekViewState.ActivityInEditMode, 
						UltraWeekViewState.Day, 
						SpecialKeys.All ^ (SpecialKeys.Ctrl | SpecialKeys.Shift), 
						SpecialKeys.None),
					// Move right one day
					new KeyActionMapping(Keys.Right, 
						UltraWeekViewAction.DayToTheRight, 
						UltraWeekViewState.ActivityInEditMode, 
						UltraWeekViewState.Day, 
						SpecialKeys.All ^ (SpecialKeys.Ctrl | SpecialKeys.Shift), 
						SpecialKeys.None),
					// Move left one day
					new KeyActionMapping(Keys.Left, 
						UltraWeekViewAction.DayToTheLeft, 
						UltraWeekViewState.ActivityInEditMode, 
						UltraWeekViewState.Day, 
						SpecialKeys.All ^ (SpecialKeys.Ctrl | SpecialKeys.Shift), 
						SpecialKeys.None),
					// Move to first day in the week
					new KeyActionMapping(Keys.Home, 
						UltraWeekViewAction.FirstDayInWeek, 
						UltraWeekViewState.DayFirst | UltraWeekViewState.ActivityInEditMode, 
						UltraWeekViewState.Day, 
						SpecialKeys.All ^ (SpecialKeys.Ctrl | SpecialKeys.Shift), 
						SpecialKeys.None),
					// Move to last day in the week
					new KeyActionMapping(Keys.End, 
						UltraWeekViewAction.LastDayInWeek, 
						UltraWeekViewState.ActivityInEditMode, 
						UltraWeekViewState.Day, 
						SpecialKeys.All ^ (SpecialKeys.Ctrl | SpecialKeys.Shift), 
						SpecialKeys.None),
           
					// ***********************************************************
					//	Focus/Selection
					// Move forward to the next activity by tab
					new KeyActionMapping(Keys.Tab, 
						UltraWeekViewAction.NextActivityByTab, 
						UltraWeekViewState.None, 
						UltraWeekViewState.Day,
						SpecialKeys.All ^ SpecialKeys.Ctrl, 
						SpecialKeys.None),
					// Move backward to the next activity by tab
					new KeyActionMapping(Keys.Tab, 
						UltraWeekViewAction.PreviousActivityByTab, 
						UltraWeekViewState.None, 
						UltraWeekViewState.Day, 
						SpecialKeys.All ^ (SpecialKeys.Ctrl | SpecialKeys.Shift), 
						SpecialKeys.Shift),
					// Toggle selection of an unlocked Day. No selection need be present
					new KeyActionMapping(Keys.Space, 
						UltraWeekViewAction.ToggleDaySelection, 
						UltraWeekViewState.ActivityInEditMode, 
						UltraWeekViewState.Day,
						SpecialKeys.All ^ SpecialKeys.Ctrl, 
						SpecialKeys.Ctrl),

					// ***********************************************************
					//	Activity Editing
					// Enter edit mode with the focused activity
					new KeyActionMapping(Keys.F2, 
						UltraWeekViewAction.EnterEditMode, 
						UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.ActivityIsLocked, 
						UltraWeekViewState.Day,
						SpecialKeys.All, 
						SpecialKeys.None),

					// Exit edit mode, cancelling any changes made to the activity 
					new KeyActionMapping(Keys.Escape, 
						UltraWeekViewAction.ExitEditModeAndCancelChanges, 
						UltraWeekViewState.None, 
						UltraWeekViewState.ActivityInEditMode,
						SpecialKeys.All, 
						SpecialKeys.None),
              
					// Enter the Appointment Dialog from the focused day
					new KeyActionMapping(Keys.Return, 
						UltraWeekViewAction.DisplayAppointmentDialog, 
						UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.PivotItemIsDay, 
						UltraWeekViewState.PivotItemIsActivity | UltraWeekViewState.SelectedAppointments | UltraWeekViewState.AutoAppointmentDialogEnabled,
						SpecialKeys.All, 
						SpecialKeys.None),
            
					// Exit edit mode, saving any changes made to the activity 
					new KeyActionMapping(Keys.Return, 
						UltraWeekViewAction.ExitEditModeAndSaveChanges, 
						UltraWeekViewState.None, 
						UltraWeekViewState.ActivityInEditMode,
						SpecialKeys.All, 
						SpecialKeys.None),
              
					// If there are no activities on the day, add an appointment to it
					new KeyActionMapping(Keys.Return, 
						UltraWeekViewAction.AddNewAppointment, 
						UltraWeekViewState.ActivityInEditMode, 
						UltraWeekViewState.Day | UltraWeekViewState.NoSelectedActivities,
						SpecialKeys.All, 
						SpecialKeys.None),
            
					// Delete activity
					new KeyActionMapping(Keys.Delete, 
						UltraWeekViewAction.RemoveSelectedActivities, 
						UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.PivotItemIsDay, 
						UltraWeekViewState.PivotItemIsActivity,
						SpecialKeys.All, 
						SpecialKeys.None)
				};

			// Order matters where several entries share a key. Return appears three times, and the
			// conditions on each entry (edit mode, pivot item, no selection) decide which of the
			// three can fire in a given state.
			foreach (KeyActionMapping mapping in mappings)
				this.Add(mapping);
		}

		/// <summary>
		/// Gets the <see cref="KeyActionMapping"/> at the specified index in the collection.
		/// </summary>
		/// <param name="index">The index of <see cref="KeyActionMapping"/> to retrieve.</param>
		/// <returns><see cref="KeyActionMapping"/> in the collection at the specified index.</returns>
		public new KeyActionMapping this[int index] 
		{
			// Loading is deferred, so every accessor first makes sure the defaults are in place.
			// Without this, indexing a fresh collection could see an empty list.
			get 
			{
				this.VerifyMappingsAreLoaded();

				return (KeyActionMapping)this.GetItem(index);
			}
			set
			{
				// The setter replaces the entry in place without going through Add, so duplicates
				// and conflicting mappings for the same key are not checked here.
				this.VerifyMappingsAreLoaded();

				this.List[index] = value;
			}
		}
        
		/// <summary>
		/// Returns an enumerator which can be used to enumerate the contents of the collection.
		/// </summary>
		/// <remarks>
		/// ((<see cref="KeyActionMappingEnumerator"/>)enumerator).<see cref="KeyActionMappingEnumerator.Current"/> is used to access the current element.
		/// <seealso cref="KeyActionMappingEnumerator"/> 
		/// </remarks>
		public new KeyActionMappingEnumerator GetEnumerator() 
		{
			this.VerifyMappingsAreLoaded();

			return new KeyActionMappingEnumerator( this );
		}

		/// <summary>
		/// Copies the elements of the collection to an Array, starting at a particular Array index.
		/// </summary>
		/// <param name="array">The Array to hold the collection elements</param>
		/// <param name="index">The starting index of the array</param>
		public void CopyTo( KeyActionMapping[] array, int index )
		{
			((Infragistics.Shared.DisposableObjectCollectionBase)this).CopyTo( (Array)array, index );
		}

		/// <summary>
		/// Returns the action/state mappings that govern the key action by verifying the 
		/// current state given a specific key combination.
		/// </summary>
		/// <returns>An ActionStateMappingsCollection instance that can be used by the KeyActionMappingsBase class to determine if the current state of the key handling specified by a particular key combination and the current keyboard state match.</returns>
		protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			// This table must agree with the disallowed and required states used in
			// LoadDefaultMappings. A custom mapping for an action is still filtered by the states
			// listed here. The two large-change scroll actions appear here even though no default
			// key maps to them.
			return new KeyActionMappingsBase.ActionStateMappingsCollection( 
				new KeyActionMappingsBase.ActionStateMapping[] 
			{
				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.NextDay,
					(long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day) ),
				
				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.PreviousDay,
					(long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day) ),

				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.DayToTheRight,
					(long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day) ),

				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.DayToTheLeft,
					(long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day) ),              

				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.FirstDayInWeek,
					(long)(UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.DayFirst),
					(long)(UltraWeekViewState.Day) ),

				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.LastDayInWeek,
					(long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day) ),

				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.ScrollUpByLargeChange,
					(long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day) ),
              
				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.ScrollDownByLargeChange,
					(long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day) ),
              
				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.NextActivityByTab,
					(long)(UltraWeekViewState.None),
					(long)(UltraWeekViewState.Day) ),

				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.PreviousActivityByTab,
					(long)(UltraWeekViewState.None),
					(long)(UltraWeekViewState.Day) ),

				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.ToggleDaySelection,
					(long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day) ),
              
				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.EnterEditMode,
					(long)(UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.ActivityIsLocked),
					(long)(UltraWeekViewState.Day) ),

				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.ExitEditModeAndCancelChanges,
					(long)(UltraWeekViewState.None),
					(long)(UltraWeekViewState.ActivityInEditMode) ),
              
				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.DisplayAppointmentDialog,
					(long)(UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.PivotItemIsDay),
					(long)(UltraWeekViewState.PivotItemIsActivity | UltraWeekViewState.SelectedAppointments | UltraWeekViewState.AutoAppointmentDialogEnabled) ),
              
				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.ExitEditModeAndSaveChanges,
					(long)(UltraWeekViewState.None),
					(long)(UltraWeekViewState.ActivityInEditMode) ),

				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.AddNewAppointment,
					(long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day | UltraWeekViewState.NoSelectedActivities) ),
              
				new KeyActionMappingsBase.ActionStateMapping( UltraWeekViewAction.RemoveSelectedActivities,
					(long)(UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.PivotItemIsDay),
					(long)(UltraWeekViewState.PivotItemIsActivity) )              
			}
			);
		}



		/// <summary>
		/// Simple Enumerator object for <see cref="KeyActionMappings"/>.
		/// </summary>
		public class KeyActionMappingEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{

			/// <summary>
			/// Retrieves a typed enumerator for traversing the KeyActionMappings returned by the KeyActionMapping class.
			/// </summary>
			/// <param name="mappings">A <see cref="KeyActionMappings"/> instance containing the set of <see cref="KeyActionMapping"/> objects to traverse.</param>
			public KeyActionMappingEnumerator(KeyActionMappings mappings) : base( mappings )
			{
			}

			/// <summary>
			/// Returns the current element of the enumeration.
			/// </summary>
			/// <returns>The current element of the enumeration.</returns>
			/// <remarks>
			/// <p class="body">Note that member could not be used from Visual Basic because it has return type which is not compatible with Visual Basic standards. Instead you could use <see cref="Infragistics.Shared.DisposableObjectEnumeratorBase.Current"/> property.</p>
			/// </remarks>
			public new KeyActionMapping Current 
			{
				get 
				{
					// This casts the untyped base Current, so a non-KeyActionMapping item in the
					// list throws InvalidCastException here.
					return (KeyActionMapping)((System.Collections.IEnumerator)this).Current;
				}
			}
		}
	}
}
