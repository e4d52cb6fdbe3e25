// Stand-in for the UI framework the controls sit on, written from its callers.

using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Shared
{
	#region ISelectableItem

	/// <summary>
	/// An item that a selection strategy can select.
	/// </summary>
	public interface ISelectableItem
	{
		/// <summary>
		/// Returns true when the item can be selected.
		/// </summary>
		bool IsSelectable { get; }

		/// <summary>
		/// Returns true when the item takes part in tabbing.
		/// </summary>
		bool IsTabStop { get; }

		/// <summary>
		/// Returns true when the item can be dragged.
		/// </summary>
		bool IsDraggable { get; }

		/// <summary>
		/// Returns true when the item is selected.
		/// </summary>
		bool IsSelected { get; }
	}

	#endregion // ISelectableItem

	#region SR

	/// <summary>
	/// Resource strings. The texts behind the keys are not part of the library: a key comes back as
	/// itself, followed by its arguments.
	/// </summary>
	public static class SR
	{
		/// <summary>
		/// Returns the key, and when there are arguments the key followed by them
		/// (for example "LER_Exception_374: 14").
		/// </summary>
		/// <param name="name">The resource key.</param>
		/// <param name="args">The arguments of the string.</param>
		public static string GetString(string name, params object[] args)
		{
			if ( args == null || args.Length == 0 )
				return name;

			string[] values = new string[args.Length];
			for ( int i = 0; i < args.Length; i++ )
				values[i] = args[i] == null ? string.Empty : args[i].ToString();

			return name + ": " + string.Join(", ", values);
		}
	}

	#endregion // SR

	#region LocalizedDescriptionAttribute

	/// <summary>
	/// A description given by a resource key.
	/// </summary>
	public class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private string resourceName;

		/// <summary>
		/// Creates the attribute for the resource key.
		/// </summary>
		/// <param name="resourceName">The key of the description.</param>
		public LocalizedDescriptionAttribute(string resourceName)
		{
			this.resourceName = resourceName;
		}

		/// <summary>
		/// Returns the string behind the key (see <see cref="SR.GetString"/>).
		/// </summary>
		public override string Description
		{
			get { return SR.GetString(this.resourceName); }
		}
	}

	#endregion // LocalizedDescriptionAttribute

	#region LocalizedCategoryAttribute

	/// <summary>
	/// A property grid category given by a resource key.
	/// </summary>
	public class LocalizedCategoryAttribute : CategoryAttribute
	{
		/// <summary>
		/// Creates the attribute for the resource key.
		/// </summary>
		/// <param name="resourceName">The key of the category.</param>
		public LocalizedCategoryAttribute(string resourceName) : base(resourceName)
		{
		}

		/// <summary>
		/// Returns the string behind the key (see <see cref="SR.GetString"/>).
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}

	#endregion // LocalizedCategoryAttribute

	#region DisposableObjectCollectionBase

	/// <summary>
	/// Base of the collections: holds the items in a list, counts, enumerates and copies them.
	/// </summary>
	public class DisposableObjectCollectionBase : ICollection
	{
		#region Member Variables

		private ArrayList list;
		private int initialCapacity;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		protected DisposableObjectCollectionBase() : this(0)
		{
		}

		/// <summary>
		/// Creates an empty collection whose list starts with room for <paramref name="initialCapacity"/> items.
		/// </summary>
		protected DisposableObjectCollectionBase(int initialCapacity)
		{
			this.initialCapacity = initialCapacity;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The number of items the list has room for when it is created.
		/// </summary>
		protected virtual int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		/// <summary>
		/// The list that holds the items (created on first use).
		/// </summary>
		protected IList List
		{
			get
			{
				if ( this.list == null )
					this.list = new ArrayList(Math.Max(0, this.InitialCapacity));

				return this.list;
			}
		}

		/// <summary>
		/// The number of items in the collection.
		/// </summary>
		public virtual int Count
		{
			get { return this.list == null ? 0 : this.list.Count; }
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns the item at the index.
		/// </summary>
		protected virtual object GetItem(int index)
		{
			return this.List[index];
		}

		/// <summary>
		/// The item at the index, for the enumerator.
		/// </summary>
		internal object GetItemForEnumerator(int index)
		{
			return this.GetItem(index);
		}

		/// <summary>
		/// Copies the items to the array, starting at <paramref name="index"/> in the array.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			if ( array == null )
				throw new ArgumentNullException("array");

			int count = this.Count;
			if ( index < 0 || index + count > array.Length )
				throw new ArgumentOutOfRangeException("index");

			for ( int i = 0; i < count; i++ )
				array.SetValue(this.GetItem(i), index + i);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new DisposableObjectEnumeratorBase(this);
		}

		#endregion // Methods
	}

	#endregion // DisposableObjectCollectionBase

	#region DisposableObjectEnumeratorBase

	/// <summary>
	/// Enumerates the items of a <see cref="DisposableObjectCollectionBase"/>.
	/// </summary>
	public class DisposableObjectEnumeratorBase : IEnumerator
	{
		private DisposableObjectCollectionBase collection;
		private int index = -1;
		private object current;

		/// <summary>
		/// Creates an enumerator positioned before the first item of the collection.
		/// </summary>
		public DisposableObjectEnumeratorBase(DisposableObjectCollectionBase collection)
		{
			if ( collection == null )
				throw new ArgumentNullException("collection");

			this.collection = collection;
		}

		/// <summary>
		/// The item at the current position.
		/// </summary>
		public object Current
		{
			get
			{
				if ( this.index < 0 || this.index >= this.collection.Count )
					throw new InvalidOperationException();

				return this.current;
			}
		}

		/// <summary>
		/// Moves to the next item; returns false after the last one.
		/// </summary>
		public bool MoveNext()
		{
			if ( this.index < this.collection.Count )
				this.index++;

			if ( this.index >= this.collection.Count )
			{
				this.current = null;
				return false;
			}

			this.current = this.collection.GetItemForEnumerator(this.index);
			return true;
		}

		/// <summary>
		/// Moves back before the first item.
		/// </summary>
		public void Reset()
		{
			this.index = -1;
			this.current = null;
		}
	}

	#endregion // DisposableObjectEnumeratorBase

	#region SubObjectPropChangedEventArgs

	/// <summary>
	/// Carries the property id (and the sub-object that triggered it) with a SubObjectPropChanged event.
	/// </summary>
	internal class SubObjectPropChangedEventArgs : EventArgs
	{
		internal readonly Enum PropId;
		internal readonly object Trigger;

		internal SubObjectPropChangedEventArgs(Enum propId, object trigger)
		{
			this.PropId = propId;
			this.Trigger = trigger;
		}
	}

	#endregion // SubObjectPropChangedEventArgs

	#region SubObjectBase

	/// <summary>
	/// Base of the objects that report their property changes to their owner.
	/// </summary>
	public class SubObjectBase : IDisposable
	{
		/// <summary>
		/// Raised when a property of the object changes.
		/// </summary>
		public event EventHandler SubObjectPropChanged;

		/// <summary>
		/// Creates the object.
		/// </summary>
		protected SubObjectBase()
		{
		}

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> for the property.
		/// </summary>
		/// <param name="propId">Identifies the property that changed.</param>
		protected void NotifyPropChange(Enum propId)
		{
			EventHandler handler = this.SubObjectPropChanged;
			if ( handler != null )
				handler(this, new SubObjectPropChangedEventArgs(propId, null));
		}

		/// <summary>
		/// Lets go of the listeners of the object.
		/// </summary>
		public void Dispose()
		{
			this.SubObjectPropChanged = null;
		}
	}

	#endregion // SubObjectBase

	#region SubObjectsCollectionBase

	/// <summary>
	/// Base of the collections of sub-objects: passes on the changes of its items as its own.
	/// </summary>
	public class SubObjectsCollectionBase : DisposableObjectCollectionBase
	{
		private EventHandler subObjectPropChangeHandler;

		/// <summary>
		/// Raised when the collection or one of its items changes.
		/// </summary>
		public event EventHandler SubObjectPropChanged;

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		protected SubObjectsCollectionBase()
		{
		}

		/// <summary>
		/// Returns true when the collection cannot be changed from outside.
		/// </summary>
		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The handler to attach to each item's SubObjectPropChanged event: it raises the change on
		/// the collection, with the item as the trigger.
		/// </summary>
		protected EventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new EventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		private void OnSubObjectPropChanged(object sender, EventArgs e)
		{
			SubObjectPropChangedEventArgs args = e as SubObjectPropChangedEventArgs;
			this.NotifyPropChange(args != null ? args.PropId : null, sender);
		}

		/// <summary>
		/// Adds the item to the list.
		/// </summary>
		protected void InternalAdd(SubObjectBase item)
		{
			this.List.Add(item);
		}

		/// <summary>
		/// Removes the item from the list.
		/// </summary>
		protected void InternalRemove(SubObjectBase item)
		{
			this.List.Remove(item);
		}

		/// <summary>
		/// Removes every item from the list.
		/// </summary>
		protected void InternalClear()
		{
			this.List.Clear();
		}

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> for the property.
		/// </summary>
		protected void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> for the property, changed by <paramref name="trigger"/>
		/// (an item, or null for the collection itself).
		/// </summary>
		protected void NotifyPropChange(Enum propId, object trigger)
		{
			EventHandler handler = this.SubObjectPropChanged;
			if ( handler != null )
				handler(this, new SubObjectPropChangedEventArgs(propId, trigger));
		}
	}

	#endregion // SubObjectsCollectionBase

	#region EventManagerBase

	/// <summary>
	/// Keeps for each event of a control whether it is enabled and whether it is in progress.
	/// </summary>
	public class EventManagerBase
	{
		#region Member Variables

		private bool[] disabled;
		private int[] inProgress;
		private bool allEventsEnabled = true;

		#endregion // Member Variables

		/// <summary>
		/// Creates the manager for <paramref name="eventCount"/> events (ids 0 to eventCount - 1), all enabled.
		/// </summary>
		public EventManagerBase(int eventCount)
		{
			this.disabled = new bool[eventCount];
			this.inProgress = new int[eventCount];
		}

		/// <summary>
		/// Gets/sets whether events fire at all. When false no event is enabled; the flags of the
		/// single events are kept.
		/// </summary>
		public bool AllEventsEnabled
		{
			get { return this.allEventsEnabled; }
			set { this.allEventsEnabled = value; }
		}

		/// <summary>
		/// Returns true while the event is being raised.
		/// </summary>
		public bool InProgress(int eventId)
		{
			return this.inProgress[eventId] > 0;
		}

		/// <summary>
		/// Returns true when the event may fire.
		/// </summary>
		public bool IsEnabled(int eventId)
		{
			return this.allEventsEnabled && !this.disabled[eventId];
		}

		/// <summary>
		/// Returns true when every one of the events may fire.
		/// </summary>
		public bool IsEnabled(int[] eventIds)
		{
			foreach ( int eventId in eventIds )
			{
				if ( !this.IsEnabled(eventId) )
					return false;
			}

			return true;
		}

		/// <summary>
		/// Enables or disables the event.
		/// </summary>
		public void SetEnabled(int eventId, bool enabled)
		{
			this.disabled[eventId] = !enabled;
		}

		/// <summary>
		/// Enables or disables each of the events.
		/// </summary>
		public void SetEnabled(int[] eventIds, bool enabled)
		{
			foreach ( int eventId in eventIds )
				this.SetEnabled(eventId, enabled);
		}

		/// <summary>
		/// Marks the start of raising the event.
		/// </summary>
		protected void IncrementInProgress(int eventId)
		{
			this.inProgress[eventId]++;
		}

		/// <summary>
		/// Marks the end of raising the event.
		/// </summary>
		protected void DecrementInProgress(int eventId)
		{
			if ( this.inProgress[eventId] > 0 )
				this.inProgress[eventId]--;
		}
	}

	#endregion // EventManagerBase
}

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// Placeholder: the callers import this namespace but use no type from it, and a namespace
	/// without a type does not exist for the compiler.
	/// </summary>
	internal class SerializationNamespacePlaceholder
	{
	}
}

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Placeholder: the callers import this namespace but use no type from it, and a namespace
	/// without a type does not exist for the compiler.
	/// </summary>
	internal class AppStylingNamespacePlaceholder
	{
	}
}

namespace Infragistics.Win.DrawFilters
{
	/// <summary>
	/// Placeholder: the callers import this namespace but use no type from it, and a namespace
	/// without a type does not exist for the compiler.
	/// </summary>
	internal class DrawFiltersNamespacePlaceholder
	{
	}
}
