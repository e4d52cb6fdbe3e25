// Stand-in for the UI framework the controls sit on, written from its callers.

using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region SpecialKeys

	/// <summary>
	/// The modifier keys a key mapping requires or disallows.
	/// </summary>
	[Flags]
	public enum SpecialKeys
	{
		/// <summary>No modifier key.</summary>
		None = 0,

		/// <summary>The Alt key.</summary>
		Alt = 1,

		/// <summary>The Ctrl key.</summary>
		Ctrl = 2,

		/// <summary>The Shift key.</summary>
		Shift = 4,

		/// <summary>Alt, Ctrl and Shift.</summary>
		All = Alt | Ctrl | Shift,
	}

	#endregion // SpecialKeys

	#region KeyActionMappingBase

	/// <summary>
	/// A key, the action it performs, and the control states and modifier keys it requires or disallows.
	/// </summary>
	public class KeyActionMappingBase
	{
		#region Member Variables

		private Keys keyCode;
		private Enum actionCode;
		private long stateDisallowed;
		private long stateRequired;
		private SpecialKeys specialKeysDisallowed;
		private SpecialKeys specialKeysRequired;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the mapping.
		/// </summary>
		/// <param name="keyCode">The key.</param>
		/// <param name="actionCode">The action the key performs.</param>
		/// <param name="stateDisallowed">State bits that must all be clear.</param>
		/// <param name="stateRequired">State bits that must all be set.</param>
		/// <param name="specialKeysDisallowed">Modifier keys that must not be held.</param>
		/// <param name="specialKeysRequired">Modifier keys that must be held.</param>
		public KeyActionMappingBase(Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired,
			SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
		{
			this.keyCode = keyCode;
			this.actionCode = actionCode;
			this.stateDisallowed = stateDisallowed;
			this.stateRequired = stateRequired;
			this.specialKeysDisallowed = specialKeysDisallowed;
			this.specialKeysRequired = specialKeysRequired;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets/sets the key.
		/// </summary>
		public Keys KeyCode
		{
			get { return this.keyCode; }
			set { this.keyCode = value; }
		}

		/// <summary>
		/// Gets/sets the action the key performs.
		/// </summary>
		public Enum ActionCode
		{
			get { return this.actionCode; }
			set { this.actionCode = value; }
		}

		/// <summary>
		/// Gets/sets the state bits that must all be clear for the mapping to apply.
		/// </summary>
		public long StateDisallowed
		{
			get { return this.stateDisallowed; }
			set { this.stateDisallowed = value; }
		}

		/// <summary>
		/// Gets/sets the state bits that must all be set for the mapping to apply.
		/// </summary>
		public long StateRequired
		{
			get { return this.stateRequired; }
			set { this.stateRequired = value; }
		}

		/// <summary>
		/// Gets/sets the modifier keys that must not be held.
		/// </summary>
		public SpecialKeys SpecialKeysDisallowed
		{
			get { return this.specialKeysDisallowed; }
			set { this.specialKeysDisallowed = value; }
		}

		/// <summary>
		/// Gets/sets the modifier keys that must be held.
		/// </summary>
		public SpecialKeys SpecialKeysRequired
		{
			get { return this.specialKeysRequired; }
			set { this.specialKeysRequired = value; }
		}

		#endregion // Properties
	}

	#endregion // KeyActionMappingBase

	#region KeyActionMappingsBase

	/// <summary>
	/// The key mappings of a control. The defaults are loaded on first use; the action-state
	/// mappings say in which states each action is allowed at all.
	/// </summary>
	public abstract class KeyActionMappingsBase : DisposableObjectCollectionBase
	{
		#region Member Variables

		private bool mappingsLoaded;
		private ActionStateMappingsCollection actionStateMappings;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the collection with room for <paramref name="initialCapacity"/> mappings.
		/// </summary>
		protected KeyActionMappingsBase(int initialCapacity) : base(initialCapacity)
		{
		}

		#endregion // Constructor

		#region Abstract Members

		/// <summary>
		/// Adds the control's default mappings.
		/// </summary>
		public abstract void LoadDefaultMappings();

		/// <summary>
		/// Creates the table of the states each action requires or disallows.
		/// </summary>
		protected abstract ActionStateMappingsCollection CreateActionStateMappingsCollection();

		#endregion // Abstract Members

		#region Properties

		/// <summary>
		/// The number of mappings (the defaults are loaded first).
		/// </summary>
		public override int Count
		{
			get
			{
				this.VerifyMappingsAreLoaded();
				return base.Count;
			}
		}

		/// <summary>
		/// Gets/sets the mapping at the index (the defaults are loaded first).
		/// </summary>
		public KeyActionMappingBase this[int index]
		{
			get
			{
				this.VerifyMappingsAreLoaded();
				return (KeyActionMappingBase)this.GetItem(index);
			}
			set
			{
				this.VerifyMappingsAreLoaded();
				this.List[index] = value;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Loads the default mappings, once, when they have not been loaded yet.
		/// </summary>
		protected void VerifyMappingsAreLoaded()
		{
			if ( this.mappingsLoaded )
				return;

			// Set first: LoadDefaultMappings adds through Add, which comes back here.
			this.mappingsLoaded = true;
			this.LoadDefaultMappings();
		}

		/// <summary>
		/// Adds the mapping after the existing ones (the defaults are loaded first); returns its index.
		/// </summary>
		public int Add(KeyActionMappingBase mapping)
		{
			if ( mapping == null )
				throw new ArgumentNullException("mapping");

			this.VerifyMappingsAreLoaded();
			return this.List.Add(mapping);
		}

		/// <summary>
		/// Returns an enumerator over the mappings (the defaults are loaded first).
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			this.VerifyMappingsAreLoaded();
			return new DisposableObjectEnumeratorBase(this);
		}

		/// <summary>
		/// Returns false when the action-state mappings have an entry for the action whose required
		/// state bits are not all in <paramref name="currentState"/> or whose disallowed bits meet it;
		/// otherwise true.
		/// </summary>
		public bool IsActionAllowed(Enum actionCode, long currentState)
		{
			if ( this.actionStateMappings == null )
				this.actionStateMappings = this.CreateActionStateMappingsCollection();

			return this.actionStateMappings == null || this.actionStateMappings.IsActionAllowed(actionCode, currentState);
		}

		#endregion // Methods

		#region ActionStateMapping

		/// <summary>
		/// The states an action requires and disallows, whatever key invokes it.
		/// </summary>
		public class ActionStateMapping
		{
			private Enum actionCode;
			private long stateDisallowed;
			private long stateRequired;

			/// <summary>
			/// Creates the entry.
			/// </summary>
			/// <param name="actionCode">The action.</param>
			/// <param name="stateDisallowed">State bits that must all be clear for the action.</param>
			/// <param name="stateRequired">State bits that must all be set for the action.</param>
			public ActionStateMapping(Enum actionCode, long stateDisallowed, long stateRequired)
			{
				this.actionCode = actionCode;
				this.stateDisallowed = stateDisallowed;
				this.stateRequired = stateRequired;
			}

			internal Enum ActionCode
			{
				get { return this.actionCode; }
			}

			/// <summary>
			/// Returns true when the state has every required bit and no disallowed bit.
			/// </summary>
			internal bool IsStateAllowed(long currentState)
			{
				return ( currentState & this.stateRequired ) == this.stateRequired &&
					( currentState & this.stateDisallowed ) == 0;
			}
		}

		#endregion // ActionStateMapping

		#region ActionStateMappingsCollection

		/// <summary>
		/// The action-state entries of a control.
		/// </summary>
		public class ActionStateMappingsCollection
		{
			private ActionStateMapping[] mappings;

			/// <summary>
			/// Creates the collection of the entries.
			/// </summary>
			public ActionStateMappingsCollection(ActionStateMapping[] mappings)
			{
				this.mappings = mappings == null ? new ActionStateMapping[0] : (ActionStateMapping[])mappings.Clone();
			}

			/// <summary>
			/// Returns false when an entry for the action does not allow the state.
			/// </summary>
			internal bool IsActionAllowed(Enum actionCode, long currentState)
			{
				foreach ( ActionStateMapping mapping in this.mappings )
				{
					if ( mapping != null && object.Equals(mapping.ActionCode, actionCode) &&
						!mapping.IsStateAllowed(currentState) )
						return false;
				}

				return true;
			}
		}

		#endregion // ActionStateMappingsCollection
	}

	#endregion // KeyActionMappingsBase
}
