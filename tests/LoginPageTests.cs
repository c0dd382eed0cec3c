/*
 * Checks that Inicio4 answers 200 with a text user box, a password box, an image login button and
 * a __VIEWSTATE field.
 */
using Xunit;

namespace Tests
{
    public class LoginPageTests
    {
        [Fact]
        public void Inicio4ShowsTheLoginForm()
        {
            var browser = new Browser();
            browser.Get("Inicio4.aspx");
            Assert.Equal(200, browser.Status);
            Assert.Equal("text", browser.Inputs["edUser"]);
            Assert.True(browser.Inputs.ContainsKey("edPassword"));
            Assert.Equal("image", browser.Inputs["btLogin"]);
            Assert.True(browser.Fields.ContainsKey("__VIEWSTATE"));
        }
    }
}
