using System.IO;
using Xunit;
using FramePicture = MyBoardFramePicture;
using PostIt = myBoard.PostIt;
using Radio = myBoard.Radio;

namespace myBoard.Tests
{
    public class MagnetsSettingsTests
    {
        [Fact]
        public void RadioWithoutSettingsFileStartsWithAnEmptyList()
        {
            using (TempAppData folder = new TempAppData())
            {
                Radio.BO.Settings settings = Radio.Serialization.DeSerialize(Path.Combine(folder.Path, "Settings.xml"));
                Assert.NotNull(settings);
                Assert.Empty(settings.UserRationStations);
            }
        }

        [Fact]
        public void RadioStationsAreReadBackInOrder()
        {
            using (TempAppData folder = new TempAppData())
            {
                string path = Path.Combine(folder.Path, "Settings.xml");
                Radio.BO.Settings settings = new Radio.BO.Settings();
                settings.UserRationStations.Add(new Radio.BO.RadioStation { Name = "One", StreamUrl = "http://localhost/one", WebSite = "http://localhost/" });
                settings.UserRationStations.Add(new Radio.BO.RadioStation { Name = "Two", StreamUrl = "http://localhost/two" });
                Radio.Serialization.Serialize(settings, path);

                Radio.BO.RadioStations read = Radio.Serialization.DeSerialize(path).UserRationStations;
                Assert.Equal(2, read.Count);
                Assert.Equal("One", read[0].Name);
                Assert.Equal("http://localhost/one", read[0].StreamUrl);
                Assert.Equal("http://localhost/", read[0].WebSite);
                Assert.Equal("Two", read[1].Name);
                Assert.Null(read[1].WebSite);
            }
        }

        [Fact]
        public void PictureFrameSettingsRoundTrip()
        {
            using (TempAppData folder = new TempAppData())
            {
                string path = Path.Combine(folder.Path, "settings.xml");
                FramePicture.MySettings settings = new FramePicture.MySettings { Path = "/pictures", PathBorder = "/frame.png", Width = 320, Height = 240 };
                FramePicture.MySerialization.Serialize(settings, path);

                FramePicture.MySettings read = FramePicture.MySerialization.DeSerialize(path);
                Assert.Equal("/pictures", read.Path);
                Assert.Equal("/frame.png", read.PathBorder);
                Assert.Equal(320, read.Width);
                Assert.Equal(240, read.Height);
            }
        }

        [Fact]
        public void PictureFrameElementMissingFromFileKeepsItsDefault()
        {
            using (TempAppData folder = new TempAppData())
            {
                string path = Path.Combine(folder.Path, "settings.xml");
                File.WriteAllText(path, "<?xml version=\"1.0\"?><MySettings><Path>/pictures</Path><Width>300</Width></MySettings>");

                FramePicture.MySettings read = FramePicture.MySerialization.DeSerialize(path);
                Assert.Equal("/pictures", read.Path);
                Assert.Equal(300, read.Width);
                Assert.Equal(200, read.Height);
                Assert.Equal("", read.PathBorder);
            }
        }

        [Fact]
        public void PostItSettingsRoundTrip()
        {
            using (TempAppData folder = new TempAppData())
            {
                string path = Path.Combine(folder.Path, "settings.xml");
                PostIt.Settings settings = new PostIt.Settings { StartColor = "#FFFFF9A8", EndColor = "#FFFFE14D", FontFamily = "Segoe Print", FontSize = 16, SelectedSampleIndex = 7 };
                PostIt.Serialization.Serialize(settings, path);

                PostIt.Settings read = PostIt.Serialization.DeSerialize(path);
                Assert.Equal("#FFFFF9A8", read.StartColor);
                Assert.Equal("#FFFFE14D", read.EndColor);
                Assert.Equal("Segoe Print", read.FontFamily);
                Assert.Equal(16, read.FontSize);
                Assert.Equal(7, read.SelectedSampleIndex);
            }
        }
    }
}
