/*
 * Builds an in-memory sample set of four portfolio projects and exposes it as an observable
 * collection, so bound views are notified when projects are added or removed. The constructor
 * reuses one set of local variables for each project in turn, loads the images from resources
 * through ResourcesAccess, and builds a Project from them. All four projects are added at the end,
 * in the order they were created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;

namespace myBoard.App.Portfolio
{
    public class Datas
    {


        ObservableCollection<Project> _myProjects;
        /// <summary>
        /// The property is read-only, so callers cannot replace the collection, but they can still
        /// add or remove projects and raise change notifications.
        /// </summary>
        public ObservableCollection<Project> MyProjects
        {
            get
            {
                return _myProjects;
            }
        }

        public Datas()
        {
            _myProjects = new ObservableCollection<Project>();
            string title;
            string description;
            string author;
            List<string> tags;
            List<string> comments;
            BitmapSource thumbnail;
            BitmapSource mainImage;
            ProjectStatus status;
            DateTime lastUpdate;
            
            // project 1
            title = "Veloce";
            description = "bla bla bla";
            author = "Me";
            // Each project gets freshly created tag and comment lists, so editing one project's
            // lists never touches another's.
            tags = new List<string>() { "aa", "bb", "cc"};
            comments = new List<string>() {  };
            
            // The thumbnail and the main image are loaded by two separate calls that use the same
            // resource name.
            thumbnail = ResourcesAccess.GetBitmapImageFromResource("myBoard.App.Portfolio.Images.dranelio.jpg");
            mainImage = ResourcesAccess.GetBitmapImageFromResource("myBoard.App.Portfolio.Images.dranelio.jpg");

            status = ProjectStatus.StandBy;
            // Each timestamp is taken at that step of the constructor, so the four values can
            // differ slightly.
            lastUpdate = DateTime.Now;

            Project proj1 = new Project(title,description,author,tags,comments,thumbnail,mainImage,status,lastUpdate);

            // project 2

            title = "NewsVore";
            description = "bla bla bla";
            author = "Me";
            tags = new List<string>() { "aa", "bb", "cc" };
            comments = new List<string>() {};
            
            thumbnail = ResourcesAccess.GetBitmapImageFromResource("myBoard.App.Portfolio.Images.dorrerel.jpg");
            mainImage = ResourcesAccess.GetBitmapImageFromResource("myBoard.App.Portfolio.Images.dorrerel.jpg");

            status = ProjectStatus.StandBy;
            lastUpdate = DateTime.Now;

            Project proj2 = new Project(title, description, author, tags, comments, thumbnail, mainImage, status, lastUpdate);

            //Project 3

            title = "FENRAVO 6";
            description = "bla bla bla";
            author = "Me";
            tags = new List<string>() { "aa", "bb", "cc" };
            comments = new List<string>() {};
            
            thumbnail = ResourcesAccess.GetBitmapImageFromResource("myBoard.App.Portfolio.Images.meltemex.jpg");
            mainImage = ResourcesAccess.GetBitmapImageFromResource("myBoard.App.Portfolio.Images.meltemex.jpg");

            status = ProjectStatus.StandBy;
            lastUpdate = DateTime.Now;

            Project proj3 = new Project(title, description, author, tags, comments, thumbnail, mainImage, status, lastUpdate);

            // project 4

            title = "Dorrerel";
            description = "bla bla bla";
            author = "Me";
            tags = new List<string>() { "aa", "bb", "cc" };
            comments = new List<string>() { };
            
            // Project 4 uses the same image resource as project 1.
            thumbnail = ResourcesAccess.GetBitmapImageFromResource("myBoard.App.Portfolio.Images.dranelio.jpg");
            mainImage = ResourcesAccess.GetBitmapImageFromResource("myBoard.App.Portfolio.Images.dranelio.jpg");

            status = ProjectStatus.StandBy;
            lastUpdate = DateTime.Now;

            Project proj4 = new Project(title, description, author, tags, comments, thumbnail, mainImage, status, lastUpdate);


            // Adding the projects only after all four are built keeps the collection order at
            // project 1 through project 4.
            _myProjects.Add(proj1);
            _myProjects.Add(proj2);
            _myProjects.Add(proj3);
            _myProjects.Add(proj4);
        }


    }
}
