/*
 * Holds a start date and a latest date, each read and replaced through a plain property with no
 * checks.
 */
namespace Infragistics.Win.UltraWinSchedule
{

	using System;

	internal class ActivityDragInfo
	{
		private DateTime startDragDate;
		private DateTime lastDragDate;

		/// <summary>
		/// Nothing is assigned here, so both dates stay at DateTime.MinValue until their setters
		/// run.
		/// </summary>
		public ActivityDragInfo() {}

		public DateTime StartDragDate
		{
			get
			{
				return this.startDragDate;
			}
			set
			{
				this.startDragDate = value;
			}
		}

		public DateTime LastDragDate
		{
			get
			{
				return this.lastDragDate;
			}
			set
			{
				this.lastDragDate = value;
			}
		}
	}
}
