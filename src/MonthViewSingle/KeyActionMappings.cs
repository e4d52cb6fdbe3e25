/*
 * Supplies the default keyboard table for the single-month view and a collection typed to
 * KeyActionMapping. LoadDefaultMappings builds an array of entries, each pairing a key and an
 * action with a disallowed state, a required state, disallowed modifiers and required modifiers,
 * and adds them in order. The indexer and GetEnumerator call VerifyMappingsAreLoaded before they
 * touch the list. CreateActionStateMappingsCollection returns a second table that ties each action
 * to its disallowed and required states with no key at all. The nested enumerator narrows the base
 * Current to KeyActionMapping.
 */
using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Collection of <see cref="KeyActionMapping"/> instances.
	/// </summary>
	public class KeyActionMappings : KeyActionMappingsBase
	{
		#region Constructors

		/// <summary>
		/// Constructor for the key mapping class.
		/// </summary>
		public KeyActionMappings() : base(75)
		{
		}

		#endregion Constructors

		#region Instance Members

		/// <summary>
		/// Populates the collection with default key mappings.
		/// </summary>
		public override void LoadDefaultMappings()
		{

			// Each entry takes, in order: key, action, states that must not be set, states that
			// must be set, modifiers that must not be held, and modifiers that must be held. One
			// key can appear more than once, and the filters tell the entries apart. Tab maps to
			// NextActivityByTab when Shift is disallowed and to PreviousActivityByTab when Shift
			// is required. Of the three Return entries, only ExitEditModeAndSaveChanges requires
			// ActivityInEditMode, while the other two disallow it. Home also disallows
			// DayFirstInWeek, and Space requires Ctrl. A zero state or modifier value adds no
			// condition.
			KeyActionMapping[] keyActions = {
				new KeyActionMapping(Keys.Right, UltraMonthViewSingleAction.NextDay,
				UltraMonthViewSingleState.ActivityInEditMode, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt, 0),
				new KeyActionMapping(Keys.Left, UltraMonthViewSingleAction.PreviousDay,
				UltraMonthViewSingleState.ActivityInEditMode, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt, 0),
				new KeyActionMapping(Keys.Up, UltraMonthViewSingleAction.SameDayOfWeekInPreviousWeek,
				UltraMonthViewSingleState.ActivityInEditMode, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt, 0),
				new KeyActionMapping(Keys.Down, UltraMonthViewSingleAction.SameDayOfWeekInNextWeek,
				UltraMonthViewSingleState.ActivityInEditMode, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt, 0),
				new KeyActionMapping(Keys.Home, UltraMonthViewSingleAction.FirstDayInWeek,
				UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.DayFirstInWeek, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt, 0),
				new KeyActionMapping(Keys.End, UltraMonthViewSingleAction.LastDayInWeek,
				UltraMonthViewSingleState.ActivityInEditMode, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt, 0),
				new KeyActionMapping(Keys.Tab, UltraMonthViewSingleAction.NextActivityByTab,
				(UltraMonthViewSingleState)0, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt | SpecialKeys.Shift, 0),
				new KeyActionMapping(Keys.Tab, UltraMonthViewSingleAction.PreviousActivityByTab,
				(UltraMonthViewSingleState)0, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt, SpecialKeys.Shift),
				new KeyActionMapping(Keys.Space, UltraMonthViewSingleAction.ToggleDaySelection,
				UltraMonthViewSingleState.ActivityInEditMode, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt | SpecialKeys.Shift, SpecialKeys.Ctrl),
				new KeyActionMapping(Keys.F2, UltraMonthViewSingleAction.EnterEditMode,
				UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.ActivityIsLocked, UltraMonthViewSingleState.Day,
				SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
				new KeyActionMapping(Keys.Escape, UltraMonthViewSingleAction.ExitEditModeAndCancelChanges,
				0, UltraMonthViewSingleState.ActivityInEditMode,
				SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
				new KeyActionMapping(Keys.Return, UltraMonthViewSingleAction.DisplayAppointmentDialog,
				UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.PivotItemIsDay,
				UltraMonthViewSingleState.PivotItemIsActivity | UltraMonthViewSingleState.SelectedAppointments | UltraMonthViewSingleState.AutoAppointmentDialogEnabled,
				SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
				new KeyActionMapping(Keys.Return, UltraMonthViewSingleAction.ExitEditModeAndSaveChanges,
				0, UltraMonthViewSingleState.ActivityInEditMode,
				SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
				new KeyActionMapping(Keys.Return, UltraMonthViewSingleAction.AddNewAppointment,
				UltraMonthViewSingleState.ActivityInEditMode, UltraMonthViewSingleState.Day | UltraMonthViewSingleState.NoSelectedActivities,
				SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
				new KeyActionMapping(Keys.Delete, UltraMonthViewSingleAction.RemoveSelectedActivities,
				UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.PivotItemIsDay,
				UltraMonthViewSingleState.PivotItemIsActivity,
				SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
			};

			// Entries are added in array order, so several entries for one key, such as the Return
			// entries, keep this relative order in the collection.
			foreach (KeyActionMapping map in keyActions)
				this.Add(map);
		}

		/// <summary>
		/// Gets/sets a <see cref="KeyActionMapping"/> specified by its index.
		/// </summary>
		public new KeyActionMapping this[int index]
		{
			// Both accessors call VerifyMappingsAreLoaded first, the same step GetEnumerator
			// takes, so indexed access and enumeration go through the same check.
			get
			{ 
				this.VerifyMappingsAreLoaded();
				// The explicit cast throws InvalidCastException if the stored item is not a
				// KeyActionMapping. The value type of the setter limits what can be stored through
				// this indexer.
				return (KeyActionMapping)this.GetItem( index );
			}

			set
			{ 
				this.VerifyMappingsAreLoaded();
				// Writes straight into the underlying List at the given index and replaces the
				// existing entry. An index out of range fails in the list itself.
				this.List[index] = value;
			}
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the collection.
		/// </summary>
		new public KeyActionMappingEnumerator GetEnumerator()
		{
			// This typed enumerator hides the base GetEnumerator, so a foreach over this
			// collection yields KeyActionMapping without a cast at the call site.
			this.VerifyMappingsAreLoaded();
			return new KeyActionMappingEnumerator(this);
		}

		/// <summary>
		/// Copies all the <see cref="KeyActionMapping"/> items in the collection to
		/// a one-dimensional array starting at the specified index in the target array.
		/// </summary>
		public void CopyTo( KeyActionMapping[] array, int index )
		{
			((DisposableObjectCollectionBase)this).CopyTo( (Array)array, index );
		}



		/// <summary>
		/// This is called to create the <see cref="ActionStateMappingsCollection"/> instance. Instance is creater upon the
		/// first activation of a mapping.
		/// </summary>
		/// <returns>An instance of the ActionStateMappingsCollection class.</returns>
		protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			// Each action is boxed as Enum and each state is widened to long, because the base
			// ActionStateMapping stores them in those forms. These state pairs repeat the filters
			// of the matching key entries. ScrollUpByLargeChange and ScrollDownByLargeChange
			// appear here but have no key in the default table. A change to a state filter in
			// LoadDefaultMappings therefore needs the same change here, or the two tables will
			// disagree.
			ActionStateMapping[] mappingCollection =  {
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.NextDay,
												(long)UltraMonthViewSingleState.ActivityInEditMode, (long)UltraMonthViewSingleState.Day),
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.PreviousDay,
												(long)UltraMonthViewSingleState.ActivityInEditMode, (long)UltraMonthViewSingleState.Day),
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.SameDayOfWeekInPreviousWeek,
                                                (long)UltraMonthViewSingleState.ActivityInEditMode, (long)UltraMonthViewSingleState.Day),
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.SameDayOfWeekInNextWeek,
                                                (long)UltraMonthViewSingleState.ActivityInEditMode, (long)UltraMonthViewSingleState.Day), 
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.FirstDayInWeek,
                                                (long)(UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.DayFirstInWeek), (long)UltraMonthViewSingleState.Day),
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.LastDayInWeek,
                                                (long)UltraMonthViewSingleState.ActivityInEditMode, (long)UltraMonthViewSingleState.Day), 
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.ScrollUpByLargeChange,
                                                (long)UltraMonthViewSingleState.ActivityInEditMode, (long)UltraMonthViewSingleState.Day),
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.ScrollDownByLargeChange,
                                                (long)UltraMonthViewSingleState.ActivityInEditMode, (long)UltraMonthViewSingleState.Day), 
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.NextActivityByTab,
                                                0L, (long)UltraMonthViewSingleState.Day),
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.PreviousActivityByTab,
                                                0L, (long)UltraMonthViewSingleState.Day),
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.ToggleDaySelection,
                                                (long)UltraMonthViewSingleState.ActivityInEditMode, (long)UltraMonthViewSingleState.Day), 
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.EnterEditMode,
                                                (long)(UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.ActivityIsLocked), (long)UltraMonthViewSingleState.Day),
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.ExitEditModeAndCancelChanges,
                                                0L, (long)UltraMonthViewSingleState.ActivityInEditMode), 
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.DisplayAppointmentDialog,
                                                (long)(UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.PivotItemIsDay),
                                                (long)(UltraMonthViewSingleState.PivotItemIsActivity | UltraMonthViewSingleState.SelectedAppointments | UltraMonthViewSingleState.AutoAppointmentDialogEnabled)), 
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.ExitEditModeAndSaveChanges,
                                                0L, (long)UltraMonthViewSingleState.ActivityInEditMode), 
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.AddNewAppointment,
                                                (long)UltraMonthViewSingleState.ActivityInEditMode, (long)(UltraMonthViewSingleState.Day | UltraMonthViewSingleState.NoSelectedActivities)),
                new KeyActionMappingsBase.ActionStateMapping((Enum)UltraMonthViewSingleAction.RemoveSelectedActivities,
                                                (long)(UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.PivotItemIsDay),
                                                (long)UltraMonthViewSingleState.PivotItemIsActivity)};

			// The array is handed to the ActionStateMappingsCollection constructor; it holds one
			// entry per action.
			return new ActionStateMappingsCollection(mappingCollection);
		}

		#endregion Instance Members 

		#region KeyActionMappingEnumerator
		/// <summary>
		/// The enumerator class used to iterate through <see cref="KeyActionMapping"/> instances within a <see cref="KeyActionMappings"/> collection.
		/// </summary>
		public class KeyActionMappingEnumerator : DisposableObjectEnumeratorBase
		{
			
			/// <summary>
			/// Constructs an instance.
			/// </summary>
			/// <param name="mappings"> The collection to associate with this instance.</param>
			public KeyActionMappingEnumerator(KeyActionMappings mappings) : base(mappings)
			{
			}
			/// <summary>
			/// Gets the current item in the collection.
			/// </summary>
			public new KeyActionMapping Current
			{
				get
				{ 
					// The base Current is reached through the non-generic IEnumerator interface,
					// because this property hides it with new. The result is then cast to
					// KeyActionMapping, which throws if the item is of another type.
					return (KeyActionMapping)((System.Collections.IEnumerator)this).Current;
				}
			}
		}

		#endregion KeyActionMappingEnumerator

		
    }
}
