using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace FenteBex.Tests
{
    public class AppTests
    {
        [Fact]
        public void StartShowsTheTitle()
        {
            using var phone = new Phone();
            Assert.Equal("title", phone.Main.GameMgr.ActiveBaseStatusImageInfo.Name);
        }
    }
}
