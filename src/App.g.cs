// Written by hand as the Silverlight build generates it from App.xaml.
using System;
using System.Windows;

namespace PolygonDemo
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PolygonDemo;component/App.xaml", UriKind.Relative));
        }
    }
}
