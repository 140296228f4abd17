// Stand-in for XMLTV's xmltv.exe and its grabbers, whose listing sites cannot be reached here.
// It answers the two command lines the TV guide uses, from its own data file listings.xml:
//   xmltv.exe <grabber> --configure --config-file F       writes F, a channel a line in that grabber's form
//   xmltv.exe <grabber> --config-file F --output O        writes to O the channels of F not behind '#'
//                                                          and their programmes
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace xmltv
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            XDocument listings = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "listings.xml"));
            if (args.Length == 4 && args[1] == "--configure" && args[2] == "--config-file")
            {
                File.WriteAllLines(args[3], listings.Root.Elements("channel").Select(c => ChannelLine(args[0], c)).ToArray());
                return 0;
            }
            if (args.Length == 5 && args[1] == "--config-file" && args[3] == "--output")
            {
                HashSet<string> selectedLines = new HashSet<string>(File.ReadAllLines(args[2]).Where(l => !l.StartsWith("#")));
                HashSet<string> selected = new HashSet<string>(listings.Root.Elements("channel")
                    .Where(c => selectedLines.Contains(ChannelLine(args[0], c)))
                    .Select(c => (string)c.Attribute("id")));
                XElement tv = new XElement("tv",
                    listings.Root.Elements("channel").Where(c => selected.Contains((string)c.Attribute("id"))),
                    listings.Root.Elements("programme").Where(p => selected.Contains((string)p.Attribute("channel"))));
                new XDocument(tv).Save(args[4]);
                return 0;
            }
            Console.Error.WriteLine("usage: xmltv.exe <grabber> --configure --config-file FILE");
            Console.Error.WriteLine("       xmltv.exe <grabber> --config-file FILE --output FILE");
            return 1;
        }

        /// <summary>
        /// The channel's configuration line as each grabber writes it.
        /// </summary>
        private static string ChannelLine(string grabber, XElement channel)
        {
            string id = (string)channel.Attribute("id");
            string name = (string)channel.Element("display-name");
            switch (grabber)
            {
                case "tv_grab_fr": return "channel " + id + " " + name + ";" + (string)channel.Element("icon").Attribute("src");
                case "tv_grab_uk_rt":
                case "tv_grab_be": return "channel " + name;
                case "tv_grab_it": return "channel " + id + "#" + name;
                case "tv_grab_ch_search": return "channel " + id + " #" + name;
                default: return "channel " + id + " " + name;
            }
        }
    }
}
