/*
 * Displays a profile position as text beside a select button and exposes bindable flags for
 * showing the horizontal, vertical and rotation alignment parts. The text box is filled from
 * Position whenever the property is set through its CLR setter, and again on Loaded.
 */
using Lanrenix.SteelStructures.Base.CatalogItems;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Lanrenix.SteelStructures.UI.Controls
{
    public partial class ProfilePositionControl : UserControl
    {
        /// <summary>
        /// Default null, so the box stays empty until a position is supplied.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register
            ("Position",
            typeof(ProfilePosition),
            typeof(ProfilePositionControl),
            new UIPropertyMetadata(null));
        /// <summary>
        /// WPF bindings, styles and animations call SetValue directly and skip this setter, so in
        /// those cases the text box is updated only by the Loaded handler.
        /// </summary>
        public ProfilePosition Position
        {
            get { return (ProfilePosition)GetValue(PositionProperty); }
            set 
            { 
                SetValue(PositionProperty, value);
                PositionTextBlock.Text = value?.ToString();
            }
        }
        
        /// <summary>
        /// All three visibility properties default to Visible and are stored values with no change
        /// callback.
        /// </summary>
        public static readonly DependencyProperty HorizontalAlignmentVisibleProperty = DependencyProperty.Register
            ("HorizontalAlignmentVisible",
            typeof(Visibility),
            typeof(ProfilePositionControl),
            new UIPropertyMetadata(Visibility.Visible));
        public Visibility HorizontalAlignmentVisible
        {
            get { return (Visibility)GetValue(HorizontalAlignmentVisibleProperty); }
            set { SetValue(HorizontalAlignmentVisibleProperty, value); }
        }

        public static readonly DependencyProperty VerticalAlignmentVisibleProperty = DependencyProperty.Register
            ("VerticalAlignmentVisible",
            typeof(Visibility),
            typeof(ProfilePositionControl),
            new UIPropertyMetadata(Visibility.Visible));
        public Visibility VerticalAlignmentVisible
        {
            get { return (Visibility)GetValue(VerticalAlignmentVisibleProperty); }
            set { SetValue(VerticalAlignmentVisibleProperty, value); }
        }

        public static readonly DependencyProperty RotationAlignmentVisibleProperty = DependencyProperty.Register
            ("RotationAlignmentVisible",
            typeof(Visibility),
            typeof(ProfilePositionControl),
            new UIPropertyMetadata(Visibility.Visible));
        public Visibility RotationAlignmentVisible
        {
            get { return (Visibility)GetValue(RotationAlignmentVisibleProperty); }
            set { SetValue(RotationAlignmentVisibleProperty, value); }
        }

        public ProfilePositionControl()
        {
            InitializeComponent();

            SelectButton.Command = new DelegateCommand(args => 
            {
            });
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A null Position leaves the text box empty through the ?. operator; this picks up
            // values that arrived by binding before the control loaded.
            PositionTextBlock.Text = Position?.ToString();
        }
    }
}
