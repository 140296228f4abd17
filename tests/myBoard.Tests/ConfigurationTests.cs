using System.IO;
using myBoard.App;
using myBoard.Business;
using Xunit;

namespace myBoard.Tests
{
    public class ConfigurationTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData("<Configuration><MyBoardActivationType>Keyboard")]
        public void WithoutAReadableConfigFileTheDefaultsApply(string fileContent)
        {
            using (TempAppData appData = new TempAppData())
            {
                if (fileContent != null)
                {
                    Directory.CreateDirectory(Path.Combine(appData.Path, "myBoard"));
                    File.WriteAllText(Path.Combine(appData.Path, "myBoard", "config.xml"), fileContent);
                }
                Configuration configuration = new ConfigurationSerializer().DeSerialize();
                Assert.Equal("Mouse", configuration.MyBoardActivationType);
                Assert.Equal("Middle", configuration.MouseActivationButton);
                Assert.Equal("F12", configuration.KeyboardActivationKey);
                Assert.Equal(DesktopCorners.TopLeft, configuration.ActivationCorner);
            }
        }

        [Fact]
        public void SavedConfigurationReadsBackTheSame()
        {
            using (TempAppData appData = new TempAppData())
            {
                Directory.CreateDirectory(Path.Combine(appData.Path, "myBoard"));
                Configuration saved = new Configuration
                {
                    MyBoardActivationType = "Keyboard",
                    MouseActivationButton = "Right",
                    KeyboardActivationKey = myBoardKeys.GetKeyboardKey(System.Windows.Forms.Keys.F9),
                    ActivationCorner = DesktopCorners.BottomRight
                };
                new ConfigurationSerializer().Serialize(saved);

                Configuration read = new ConfigurationSerializer().DeSerialize();
                Assert.Equal("Keyboard", read.MyBoardActivationType);
                Assert.Equal("Right", read.MouseActivationButton);
                Assert.Equal("F9", read.KeyboardActivationKey);
                Assert.Equal(DesktopCorners.BottomRight, read.ActivationCorner);
            }
        }
    }
}
