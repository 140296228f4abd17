using System;
using System.IO;
using System.Linq;
using System.Threading;
using Guide;
using Guide.XMLTV;
using Xunit;

namespace myBoard.Tests
{
    public class GuideTests
    {
        private static readonly string StandIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xmltv.exe");

        /// <summary>
        /// The shared guide works in a new folder and runs the XMLTV stand-in.
        /// </summary>
        private static void UseFolder(TempAppData folder)
        {
            Instances.Guide.WorkingPath = folder.Path;
            Instances.Guide.GrabberProgram = StandIn;
        }

        [Theory]
        [InlineData(GrabbersEnum.tv_grab_fr, "channel C4.fr France4;http://localhost/f4.png", "C4.fr", "France4", "http://localhost/f4.png")]
        [InlineData(GrabbersEnum.tv_grab_uk_rt, "channel BBC1", null, "BBC1", null)]
        [InlineData(GrabbersEnum.tv_grab_be, "channel EEN", null, "EEN", null)]
        [InlineData(GrabbersEnum.tv_grab_ar, "channel 7 Telefe", "7", "Telefe", null)]
        [InlineData(GrabbersEnum.tv_grab_es, "channel 2 TVE2", "2", "TVE2", null)]
        [InlineData(GrabbersEnum.tv_grab_it, "channel rai1#Rai Uno", null, "Rai Uno", null)]
        [InlineData(GrabbersEnum.tv_grab_ch_search, "channel 12 #SF1", "12", "SF1", null)]
        [InlineData(GrabbersEnum.tv_grab_br, "channel 5 Globo", null, null, null)]
        public void ConfigChannelReadsEachGrabbersForm(GrabbersEnum grabber, string line, string number, string name, string icon)
        {
            ConfigChannel channel = new ConfigChannel(line, grabber);
            Assert.Equal(number, channel.ChannelNumber);
            Assert.Equal(name, channel.ChannelName);
            Assert.Equal(icon, channel.ChannelIconUrl);
            Assert.Equal(line, channel.ToString());
        }

        [Fact]
        public void GrabberConfiguresAMissingFileAndKeepsTheSelection()
        {
            using (TempAppData folder = new TempAppData())
            {
                UseFolder(folder);
                Grabber grabber = new Grabber(GrabbersEnum.tv_grab_it);
                grabber.UpdateChannelsSelection();

                string conf = Path.Combine(folder.Path, ".xmltv", "tv_grab_it.conf");
                Assert.True(File.Exists(conf));
                Assert.Equal(new[] { "News", "Movies", "Sport" }, grabber.Channels.Select(c => c.ChannelName));
                Assert.All(grabber.Channels, c => Assert.True(c.Selected));
                Assert.Equal("tv_grab_it", grabber.ToString());

                grabber.Channels[1].Selected = false;
                File.WriteAllText(conf, grabber.GetUserChannelsConfiguration());
                grabber.UpdateChannelsSelection();

                Assert.Equal(new[] { true, false, true }, grabber.Channels.Select(c => c.Selected));
                Assert.Equal("channel 2#Movies", grabber.Channels[1].ToString());
                Assert.Contains("#channel 2#Movies", File.ReadAllText(conf));
            }
        }

        [Fact]
        public void ActiveGrabberSwitchesOnlyToAGrabberItHolds()
        {
            using (TempAppData folder = new TempAppData())
            {
                UseFolder(folder);
                Grabbers grabbers = new Grabbers();
                Assert.Equal("tv_grab_uk_rt", grabbers.ActiveGrabber.ToString());
                int changes = 0;
                grabbers.PropertyChanged += (s, e) => changes++;

                grabbers.ActiveGrabber = grabbers[GrabbersEnum.tv_grab_fr];
                Assert.Same(grabbers[GrabbersEnum.tv_grab_fr], grabbers.ActiveGrabber);
                Assert.Equal(3, grabbers.ActiveGrabber.Channels.Count);
                Assert.Equal(1, changes);

                grabbers.ActiveGrabber = new Grabber(GrabbersEnum.tv_grab_es);
                Assert.Same(grabbers[GrabbersEnum.tv_grab_fr], grabbers.ActiveGrabber);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void RefreshWritesTheListingsOfTheChosenChannels()
        {
            using (TempAppData folder = new TempAppData())
            {
                UseFolder(folder);
                Grabber grabber = new Grabber(GrabbersEnum.tv_grab_fr);
                grabber.UpdateChannelsSelection();
                grabber.Channels[2].Selected = false;
                File.WriteAllText(Path.Combine(folder.Path, ".xmltv", "tv_grab_fr.conf"), grabber.GetUserChannelsConfiguration());

                GrabbersEnum? refreshed = null;
                int thread = -1;
                global::Guide.XMLTV.Guide.OnRefreshCompleted completed = g => { refreshed = g; thread = Thread.CurrentThread.ManagedThreadId; };
                Instances.Guide.RefreshCompleted += completed;
                try
                {
                    Instances.Guide.Refresh(GrabbersEnum.tv_grab_fr);
                    Assert.True(Pump.Until(() => refreshed != null, 30));
                }
                finally
                {
                    Instances.Guide.RefreshCompleted -= completed;
                }
                Assert.Equal(GrabbersEnum.tv_grab_fr, refreshed);
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);

                string listing = Path.Combine(folder.Path, "tv_grab_fr.xml");
                Instances.Guide.ProgramXmlFile = listing;
                Assert.Equal(new[] { "News", "Movies" }, Instances.Guide.Select(p => p.Channel));

                Programme film = Instances.Guide[1];
                Assert.Equal("The Long Voyage", film.Title);
                Assert.Equal(new DateTime(2026, 12, 14, 21, 0, 0), film.Start);
                Assert.Equal(new DateTime(2026, 12, 14, 23, 0, 0), film.Stop);
                Assert.Equal("A ship crosses the ocean.", film.Description);
                Assert.Equal(new[] { "Film", "Drama" }, film.Categories);
                Assert.Equal(new[] { "Dana Star", "Eli Lead" }, film.Actors);
                Assert.Equal(new[] { "Fay Pen" }, film.Writers);
                Assert.Equal("Carl Maker", film.Director);
                Assert.Equal("120 minutes", film.Length);
                Assert.Equal("1998", film.Date);
                Assert.Equal("4:3", film.Aspect);
                Assert.Equal("no", film.Colour);
                Assert.StartsWith("Movies", film.ToString());
                Assert.EndsWith("The Long Voyage", film.ToString());

                Programme news = Instances.Guide[0];
                Assert.Equal("Headlines", news.SubTitle);
                Assert.Equal(new[] { "Ann Reader", "Bob Anchor" }, news.Presenters);

                Instances.Guide.ProgramXmlFile = Path.Combine(folder.Path, "missing.xml");
                Assert.Empty(Instances.Guide);
            }
        }

        [Fact]
        public void ConfigSerializationGivesNullWithoutAFileAndRoundTrips()
        {
            using (TempAppData folder = new TempAppData())
            {
                string path = Path.Combine(folder.Path, "settings.xml");
                Assert.Null(global::Guide.Config.Serialization.DeSerialize(path));
                Assert.Equal("tv_grab_uk_rt", new global::Guide.Config.Configuration().SelectedGrabber);

                global::Guide.Config.Serialization.Serialize(new global::Guide.Config.Configuration { SelectedGrabber = "tv_grab_be" }, path);
                Assert.Equal("tv_grab_be", global::Guide.Config.Serialization.DeSerialize(path).SelectedGrabber);
            }
        }
    }
}
