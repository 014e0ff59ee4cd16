/*
 * Checks that values set through one mainSettings instance are read back by a new instance, so
 * each setter stores its value beyond the object.
 */
using Xunit;

namespace CommonLayer.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsAreSavedForTheNextUse()
        {
            mainSettings settings = new mainSettings();
            settings.CompanyName = "Guard Co";
            settings.ComPort = "COM7";
            // Flipping the stored value makes the check hold whatever the value was before.
            settings.EosCoding = !settings.EosCoding;
            bool eos = settings.EosCoding;

            mainSettings later = new mainSettings();
            Assert.Equal("Guard Co", later.CompanyName);
            Assert.Equal("COM7", later.ComPort);
            Assert.Equal(eos, later.EosCoding);
        }
    }
}
