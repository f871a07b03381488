// Written by hand as the Silverlight build generates it from ucPolygon.xaml.
using System;
using System.Windows;

namespace PolygonDemo
{
    public partial class ucPolygon
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PolygonDemo;component/ucPolygon.xaml", UriKind.Relative));
        }
    }
}
