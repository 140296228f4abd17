using System;
using myBoard.App;
using System.Xml.Serialization;
using System.IO;
using myBoard.Framework;

namespace myBoard.Business
{
    /// <summary>
    /// Manages configuration persistance.
    /// </summary>
    internal class ConfigurationSerializer
    {
        private string _fullConfigFilePath;
        /// <summary>
        /// This folder is under the per-user roaming AppData. Serialize does not create it, so it
        /// must already exist before the first save.
        /// </summary>
        private string _configurationPath = Path.Combine(Environment.GetEnvironmentVariable("AppData"), @"myBoard");
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationSerializer"/> class.
        /// </summary>
        public ConfigurationSerializer()
        {
            _fullConfigFilePath = Path.Combine(_configurationPath, "config.xml");
        }

        /// <summary>
        /// DeSerializes the configuration.
        /// </summary>
        /// <returns>A Configuration object.</returns>
        public Configuration DeSerialize()
        {
            // On first run there is no file, which yields the constructor defaults rather than an
            // error. A file that cannot be read, such as malformed XML, is logged and yields them
            // too.
            if (!File.Exists(_fullConfigFilePath))
                return new Configuration();

            XmlSerializer ser = new XmlSerializer(typeof(Configuration));
            try
            {
                using (StreamReader read = new StreamReader(_fullConfigFilePath))
                    return ser.Deserialize(read) as Configuration;
            }
            catch (Exception ex)
            {
                ExceptionsManager.LogException("myBoard", ex, true);
                return new Configuration();
            }
        }

        /// <summary>
        /// Serializes the specified configuration.
        /// </summary>
        /// <param name="conf">The configuration.</param>
        public void Serialize(Configuration conf)
        {
            XmlSerializer ser = new XmlSerializer(typeof(Configuration));

            // StreamWriter replaces any existing file content.
            using (TextWriter txtWrite = new StreamWriter(_fullConfigFilePath))
                ser.Serialize(txtWrite, conf);
        }

    }
}
