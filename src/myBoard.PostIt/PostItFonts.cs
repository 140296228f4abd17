/*
 * Fills an observable list with the name of every font family installed on the machine, in the
 * order GDI+ reports them.
 */
using System.Collections.ObjectModel;
using System.Drawing.Text;

namespace myBoard.PostIt
{
    class PostItFonts : ObservableCollection<string>
    {
        public PostItFonts() : base() 
        {
            InstalledFontCollection installedFontCollection = new InstalledFontCollection();
            for (int i = 0; i < installedFontCollection.Families.Length; i++)
                this.Add(installedFontCollection.Families[i].Name);
        }
    }
}
