using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
namespace myBoard.App.Portfolio
{
    /// <summary>
    /// Name, description, snapshots, status and date are fixed at construction. Only Client,
    /// UsedTechnologies and Urls can be replaced later.
    /// </summary>
    public class Project
    {
        string _name;
        public string Name
        {
            get { return _name; }
        }

        string _description;
        public string Description
        {
            get { return _description; }
        }

        string _client;
        public string Client
        {
            set { _client = value; }
            get { return _client; }
        }

        List<string> _usedTechnologies;
        public List<string> UsedTechnologies
        {
            set { _usedTechnologies = value; }
            get { return _usedTechnologies; }
        }

        List<string> _urls;
        public List<string> Urls
        {
            set { _urls = value; }
            get { return _urls; }
        }

        BitmapSource _thumbSnapshot;
        public BitmapSource ThumbSnapshot
        {
            get { return _thumbSnapshot; }
        }

        BitmapSource _fullSnapshot;
        public BitmapSource FullSnapshot
        {
            get { return _fullSnapshot; }
        }

        ProjectStatus _status;
        public ProjectStatus Status
        {
            get { return _status; }
        }

        DateTime _date;
        public DateTime Date
        {
            get { return _date; }
        }

        /// <summary>
        /// No argument is checked, so a null passed in comes back as a null property.
        /// </summary>
        public Project(string name, string desc, string client, List<string> technologies, List<string> urls, BitmapSource thumbSnapshot, BitmapSource fullSnapshot, ProjectStatus status, DateTime date)
        {
            _name = name;
            _description = desc;
            _client = client;
            // The lists are stored as passed, not copied, so the caller and this project share
            // them and edits show through both.
            _usedTechnologies = technologies;
            _urls = urls;
            _thumbSnapshot = thumbSnapshot;
            _fullSnapshot = fullSnapshot;
            _status = status;
            _date = date;
        }
    }
}
