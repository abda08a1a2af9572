using System.Windows;

namespace Daltetec.ElRecept.Signer
{
    /// <summary>
    /// The main window of the application.
    /// </summary>
    public partial class MainWindow : Window
    {
		#region Constructors

        /// <summary>
        /// Creates new window.
        /// </summary>
        public MainWindow( )
        {
            // Loads the window layout defined in the XAML; it has to run before any element it
            // declares is used.
            InitializeComponent();
        }

		#endregion Constructors       
    }
}
