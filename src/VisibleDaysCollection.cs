using System;
using System.Collections;

using Infragistics.Shared;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// A collection of <see cref="VisibleDay"/> objects.
	/// </summary>
	public class VisibleDaysCollection : SubObjectsCollectionBase
	{
		/// <summary>
		/// This is the hard upper bound on visible days. Add throws once the collection holds this
		/// many.
		/// </summary>
		internal static readonly int MAX_VISIBLE_DAYS = 14;

		private UltraDayView dayView;
		private int initialCapacity = 5;

		internal VisibleDaysCollection(UltraDayView dayView)
		{
			this.dayView = dayView;
		}

		/// <summary>
		/// The visible day item at the specified index. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		public VisibleDay this[int index]
		{
			get
			{
				return (VisibleDay)this.GetItem( index );
			}
		}

		/// <summary>
		/// Gets number which is used when initializing internal buffers.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		/// <summary>
		/// Specifies whether this object is read only.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// Returns the associated <see cref="Infragistics.Win.UltraWinSchedule.UltraDayView"/> object.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraDayView DayView
		{ get { return this.dayView; } }

		/// <summary>
		/// Adds a <see cref="VisibleDay"/> to the collection.
		/// </summary>
		/// <param name="day">The <see cref="Infragistics.Win.UltraWinSchedule.Day"/> to add.</param>
		internal VisibleDay Add(Day day)
		{
			return this.Add(day.Date);
		}

		/// <summary>
		/// Adds a date range to the collection.
		/// </summary>
		internal void Add(DateTime startDate, DateTime endDate)
		{
			DateTime date = startDate;
			// The end date is exclusive. For example, a start of the 1st and an end of the 4th
			// adds the 1st, 2nd and 3rd. An end at or before the start adds nothing. A range
			// longer than the cap throws part way through, after the earlier days have already
			// been added.
			while (date < endDate)
			{
				this.Add(date);
				date = date.AddDays(1D);
			}
		}

		/// <summary>
		/// Adds a <see cref="System.DateTime"/> to the collection.
		/// </summary>
		/// <param name="date">The <see cref="System.DateTime"/> of the date to be added to the collection.</param>
		internal VisibleDay Add(DateTime date)
		{
			VisibleDay visibleDay = new VisibleDay(this.dayView, date);
			this.Add(visibleDay);
			return visibleDay;
		}

		/// <summary>
		/// Adds a <see cref="VisibleDay"/> to the collection.
		/// </summary>
		/// <param name="visibleDay">The <see cref="VisibleDay"/> to add.</param>
		internal void Add(VisibleDay visibleDay)
		{
			// The capacity check and the duplicate-date check both run before the handler is
			// attached, so a rejected day is never hooked up or added.
			if (this.Count >= MAX_VISIBLE_DAYS)
				throw new InvalidOperationException( SR.GetString("LER_Exception_374", 
					MAX_VISIBLE_DAYS.ToString() ) );
			
			// Dates are compared with exact DateTime equality, so the same day at a different time
			// of day counts as distinct.
			if (this.Exists(visibleDay.Date))
				throw new InvalidOperationException(SR.GetString("LER_Exception_375", 
					visibleDay.Date.ToShortDateString()));

			visibleDay.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalAdd(visibleDay);

			// raise a property change notification
			this.NotifyPropChange( PropertyIds.VisibleDays );
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		internal void Clear()
		{
			// Handlers are detached before the clear, so removed days no longer forward change
			// notifications. The items are not disposed here, unlike in Remove.
			foreach (VisibleDay visibleDay in this)
			{
				visibleDay.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

			this.InternalClear();

			// raise a property change notification
			this.NotifyPropChange( PropertyIds.VisibleDays );
		}

		/// <summary>
		/// Removes the <see cref="VisibleDay"/> at the specified index.
		/// </summary>
		internal void RemoveAt(int index)
		{
			this.Remove(this[index]);
		}

		/// <summary>
		/// Removes the specified <see cref="VisibleDay"/>
		/// </summary>
		/// <param name="value">The <see cref="VisibleDay"/> to remove.</param>
		internal void Remove(VisibleDay value) 
		{
			if (value == null)
				return;

			value.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalRemove(value);

			// A removed day is disposed and must not be reused by the caller afterwards.
			value.Dispose();

			// raise a property change notification
			this.NotifyPropChange( PropertyIds.VisibleDays, null );
		}

		/// <summary>
		/// Returns the index of the specified <see cref="VisibleDay"/>.
		/// </summary>
		/// <returns>The index of the specified <see cref="VisibleDay"/>.</returns>
		internal int GetIndexOf(VisibleDay visibleDay)
		{
			for (int i = 0; i < this.Count; i++)
			{
				// Equals is used here, so with no override this finds the same instance only, not
				// a match by date.
				if (this[i].Equals(visibleDay))
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Gets the first visible day in the collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		internal VisibleDay FirstVisibleDay
		{ 
			// Throws on an empty collection, since there is no item at index 0. The same applies
			// to LastVisibleDay.
			get { return this[0]; }
		}

		/// <summary>
		/// Gets the last visible day in the collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		internal VisibleDay LastVisibleDay
		{ 
			get { return this[this.Count - 1]; }
		}

		/// <summary>
		/// Gets the VisibleDay from the collection with the specified date.
		/// </summary>
		public VisibleDay this[DateTime date]
		{ 
			get 
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i].Date == date)
						return this[i];
				}

				return null;
			}
		}

		/// <summary>
		/// Checks if the collection contains a day with the specified date.
		/// </summary>
		/// <param name="date">The date to search for.</param>
		/// <returns>True if the day was found; false if not.</returns>
		public bool Exists(DateTime date)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Date == date)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns a typed enumerator for traversing DayView's VisibleDays collection.
		/// </summary>
		/// <returns>A <see cref="Infragistics.Win.UltraWinSchedule.VisibleDayEnumerator"/> that supports a simple iteration over the set of <see cref="VisibleDay"/> objects.</returns>
		public VisibleDayEnumerator GetEnumerator()
		{ 
			return new VisibleDayEnumerator(this); 
		}

		/// <summary>
		/// Copies the elements of the collection to an Array, starting at a particular Array index.
		/// </summary>
		/// <param name="array">The Array to hold the collection elements</param>
		/// <param name="index">The starting index of the array</param>
		public void CopyTo(VisibleDay[] array, int index)
		{
			((DisposableObjectCollectionBase)this).CopyTo((Array)array, index);
		}
	}

	/// <summary>
	/// Typed enumerator for traversing a collection of <see cref="Infragistics.Win.UltraWinSchedule.VisibleDay"/> items.
	/// </summary>
	public class VisibleDayEnumerator : DisposableObjectEnumeratorBase
	{
		internal VisibleDayEnumerator(VisibleDaysCollection VisibleDays) : base( VisibleDays ) 
		{ }

		/// <summary>
		/// Returns the current element of the enumeration.
		/// </summary>
		/// <remarks>
		/// <p class="body">Note that member could not be used from Visual Basic because it has return type which is not compatible with Visual Basic standards. Instead you could use <b>Current</b> property.</p>
		/// </remarks>
		/// <returns>The current element of the enumeration that is typed as a <see cref="Infragistics.Win.UltraWinSchedule.VisibleDay"/>.</returns>
		public new VisibleDay Current 
		{
			get { return (VisibleDay)((IEnumerator)this).Current; }
		}
	}
}
