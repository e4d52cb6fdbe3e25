using System;
using System.Collections.Generic;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region DateRange

	/// <summary>
	/// A range of whole dates, both ends included.
	/// </summary>
	public class DateRange : SubObjectBase
	{
		private DateTime startDate;
		private DateTime endDate;

		internal DateRange(DateTime startDate, DateTime endDate)
		{
			this.startDate = startDate.Date;
			this.endDate = endDate.Date;
		}

		/// <summary>
		/// Gets the first date of the range.
		/// </summary>
		public DateTime StartDate
		{
			get { return this.startDate; }
		}

		/// <summary>
		/// Gets the last date of the range (included).
		/// </summary>
		public DateTime EndDate
		{
			get { return this.endDate; }
		}

		/// <summary>
		/// Swaps start and end when end comes first.
		/// </summary>
		internal static void Order(ref DateTime start, ref DateTime end)
		{
			if (end < start)
			{
				DateTime temp = start;
				start = end;
				end = temp;
			}
		}
	}

	#endregion DateRange

	#region DateRangesCollection

	/// <summary>
	/// The selected dates of an <see cref="UltraCalendarInfo"/>, kept as ranges in date order;
	/// ranges that overlap or meet are joined into one.
	/// </summary>
	public class DateRangesCollection : SubObjectsCollectionBase
	{
		internal DateRangesCollection()
		{
		}

		/// <summary>
		/// Gets the number used when initializing internal buffers.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 2; }
		}

		/// <summary>
		/// Returns false: ranges can be added and cleared.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The range at the specified index.
		/// </summary>
		public DateRange this[int index]
		{
			get { return (DateRange)this.GetItem(index); }
		}

		/// <summary>
		/// Selects the dates from startDate to endDate (both included; only the dates are used).
		/// </summary>
		/// <param name="startDate">The first date.</param>
		/// <param name="endDate">The last date.</param>
		/// <returns>The range that now holds these dates.</returns>
		public DateRange Add(DateTime startDate, DateTime endDate)
		{
			DateTime start = startDate.Date;
			DateTime end = endDate.Date;
			DateRange.Order(ref start, ref end);

			// Join every range that overlaps or meets the new one, keep the others.
			List<DateRange> ranges = new List<DateRange>();
			for (int i = 0; i < this.Count; i++)
			{
				DateRange range = this[i];
				if (range.EndDate.AddDays(1) >= start && range.StartDate <= end.AddDays(1))
				{
					if (range.StartDate < start)
						start = range.StartDate;
					if (range.EndDate > end)
						end = range.EndDate;
				}
				else
					ranges.Add(range);
			}

			DateRange added = new DateRange(start, end);
			ranges.Add(added);
			ranges.Sort(delegate(DateRange x, DateRange y) { return x.StartDate.CompareTo(y.StartDate); });

			this.InternalClear();
			foreach (DateRange range in ranges)
				this.InternalAdd(range);

			this.NotifyPropChange(PropertyIds.SelectedDateRanges);
			return added;
		}

		/// <summary>
		/// Removes all ranges: no date is selected.
		/// </summary>
		public void Clear()
		{
			if (this.Count == 0)
				return;

			this.InternalClear();
			this.NotifyPropChange(PropertyIds.SelectedDateRanges);
		}

		/// <summary>
		/// Returns true when the date (the time is ignored) is in one of the ranges.
		/// </summary>
		/// <param name="date">The date to look for.</param>
		public bool Exists(DateTime date)
		{
			date = date.Date;
			for (int i = 0; i < this.Count; i++)
			{
				DateRange range = this[i];
				if (range.StartDate <= date && date <= range.EndDate)
					return true;
			}

			return false;
		}
	}

	#endregion DateRangesCollection
}
