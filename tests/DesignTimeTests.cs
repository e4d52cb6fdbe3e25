using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

// The tests share Mono's one GDI+ and WinForms thread: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UltraWinSchedule.Tests
{
	public class DesignTimeTests
	{
		[Fact]
		public void SubObjectArrayEditorNoneHasNoEditUI()
		{
			Assert.Equal(UITypeEditorEditStyle.None, new SubObjectArrayEditorNone().GetEditStyle(null));
		}

		[Fact]
		public void TheCalendarLooksConverterReportsNoProperties()
		{
			TypeConverter converter = TypeDescriptor.GetConverter(new UltraMonthViewSingle().CalendarLook);

			Assert.IsType<CalendarLookConverter>(converter);
			Assert.False(converter.GetPropertiesSupported(null));
		}
	}
}
