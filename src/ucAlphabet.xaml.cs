/*
 * Returns a Path shape from this control's layout, found by name and taken out of LayoutRoot's
 * children.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace PolygonDemo
{
    public partial class ucAlphabet : UserControl
    {
        public ucAlphabet()
        {
            InitializeComponent();
        }

        public Path GetPathByName(string pathName)
        {
            Path path = LayoutRoot.FindName(pathName) as Path; 
            // Removing it lets the Path be added to another parent; a missing or non-Path name
            // returns null.
            if (path != null) LayoutRoot.Children.Remove(path);
            return path;
        }
    }
}
