/*
 * Code-behind for a window whose constructor loads its XAML content and whose button click handler
 * closes it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using SolreRel.ViewModel;
using GalaSoft.MvvmLight.Messaging;


namespace SolreRel.Client
{
    public partial class SuggestAssignmentWindow 
    {
        
        public SuggestAssignmentWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
                Close();
        }

      
    
    }
}
