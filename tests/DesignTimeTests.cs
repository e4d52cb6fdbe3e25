using System.Drawing.Design;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

namespace UltraWinSchedule.Tests
{
	public class DesignTimeTests
	{
		[Fact]
		public void SubObjectArrayEditorNoneHasNoEditUI()
		{
			Assert.Equal(UITypeEditorEditStyle.None, new SubObjectArrayEditorNone().GetEditStyle(null));
		}
	}
}
