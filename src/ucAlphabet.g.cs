// Written by hand as the Silverlight build generates it from ucAlphabet.xaml.
using System;
using System.Windows;
using System.Windows.Controls;

namespace PolygonDemo
{
    public partial class ucAlphabet
    {
        internal Canvas LayoutRoot;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PolygonDemo;component/ucAlphabet.xaml", UriKind.Relative));
            this.LayoutRoot = (Canvas)this.FindName("LayoutRoot");
        }
    }
}
