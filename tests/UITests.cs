using System.Windows.Forms;
using Evritra.PowerManager.PWMUICtl;
using Xunit;

namespace PWMUICtl.Tests
{
	public class UITests
	{
		[Fact]
		public void AboutDialogShowsNameAndVersion()
		{
			string text = null;
			Host.Drive(() => new PWMUICtlDll().ShowAboutDialog(), form =>
			{
				text = Host.Find<Label>(form, "about").Text;
				Host.Ok(form);
			});
			Assert.StartsWith("PWMUICtl ", text);
		}
	}
}
