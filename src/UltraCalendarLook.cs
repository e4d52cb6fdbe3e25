using System;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The look shared by the schedule views: resolves the appearances the views ask for.
	/// </summary>
	[TypeConverter(typeof(CalendarLookConverter))]
	public class UltraCalendarLook : Component
	{
		/// <summary>
		/// Resolves the appearance of a week: every requested colour still unresolved gets the
		/// default week colour (window background, window text, dark control border), and its bit is
		/// cleared from <paramref name="requestedProps"/>.
		/// </summary>
		/// <param name="weekNumber">The number of the week.</param>
		/// <param name="year">The year of the week.</param>
		/// <param name="appearance">The appearance being resolved.</param>
		/// <param name="requestedProps">The properties still to resolve.</param>
		public void ResolveWeekAppearance(int weekNumber, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
			{
				appearance.BorderColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}
	}
}
