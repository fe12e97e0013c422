using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorveRio
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Placeholder page; App's start and resume logic never creates it.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
