using System.Windows;
using System.Windows.Controls;

namespace Valbeza.UI
{
    /// <summary>
    /// Interaction logic for ScrollableMessageBox.xaml
    /// </summary>
    public partial class ScrollableMessageBox : Window
    {
        /// <summary>
        /// Leaves the message and caption empty.
        /// </summary>
        public ScrollableMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollableMessageBox"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        public ScrollableMessageBox(string message, string caption)
        {
            // Must run first, because it creates MessageContainer, which is null before this call.
            InitializeComponent();
            MessageContainer.Text = message;
            this.Title = caption;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
