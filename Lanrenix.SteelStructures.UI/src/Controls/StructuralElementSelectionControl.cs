/*
 * Shows a structural element as text next to a button that asks an outside handler to choose or
 * change it. Clicking the button makes sure an element exists, hands it with a screen position to
 * the static ChangeStandardItem handler, then shows the element's text and tells ViewModel that
 * component properties changed. The text box is also filled on Loaded and, if still empty, when
 * the control becomes visible.
 */
using Lanrenix.SteelStructures.Base;
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;


namespace Lanrenix.SteelStructures.UI.Controls
{
    public partial class StructuralElementSelectionControl : UserControl
    {
        public static readonly DependencyProperty StructuralElementProperty = DependencyProperty.Register
            ("StructuralElement",
            typeof(StructuralElement),
            typeof(StructuralElementSelectionControl),
            new UIPropertyMetadata(null));
        public StructuralElement StructuralElement
        {
            get { return (StructuralElement)GetValue(StructuralElementProperty); }
            set { SetValue(StructuralElementProperty, value); }
        }

        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register
            ("ViewModel",
            typeof(ComponentPropertiesViewModel),
            typeof(StructuralElementSelectionControl),
            new UIPropertyMetadata(null));
        public ComponentPropertiesViewModel ViewModel
        {
            get { return (ComponentPropertiesViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        public delegate bool ChangeStandardItemRequestHandler(StructuralElementChangingArgs args, Point position);
        public static event ChangeStandardItemRequestHandler ChangeStandardItem;

        public static readonly DependencyProperty StandardTypeProperty = DependencyProperty.Register
            ("StandardType",
            typeof(Base.CatalogItems.TypesEnum),
            typeof(StructuralElementSelectionControl),
            new UIPropertyMetadata(Base.CatalogItems.TypesEnum.Profile));
        public Base.CatalogItems.TypesEnum StandardType
        {
            get { return (Base.CatalogItems.TypesEnum)GetValue(StandardTypeProperty); }
            set { SetValue(StandardTypeProperty, value); }
        }

        public static readonly DependencyProperty MaterialEnabledProperty = DependencyProperty.Register
            ("MaterialEnabled",
            typeof(bool),
            typeof(StructuralElementSelectionControl),
            new UIPropertyMetadata(true));
        public bool MaterialEnabled
        {
            get { return (bool)GetValue(MaterialEnabledProperty); }
            set { SetValue(MaterialEnabledProperty, value); }
        }

        /// <summary>
        /// Created once in the constructor and reused for every click; only Element is reassigned
        /// before each call.
        /// </summary>
        StructuralElementChangingArgs selection_args;

        public StructuralElementSelectionControl()
        {
            InitializeComponent();

            // Read once, at construction, so the args keep whatever DataContext holds at that
            // moment as their owner.
            var owner = DataContext as ComponentPropertiesBase;

            selection_args = new StructuralElementChangingArgs(owner);

            SelectButton.Command = new DelegateCommand(args =>
            {
                if (StructuralElement == null)
                    StructuralElement = new StructuralElement("Элемент");

                selection_args.Element = StructuralElement;

                // The button's top-left corner in this control's coordinates is converted to
                // screen coordinates and shifted 227 left and 30 down; for example, a button at
                // (300, 10) in a control whose origin lies on screen at (100, 200) gives (173,
                // 240).
                var position = SelectButton.TransformToAncestor(this).Transform(new Point());
                position = PointToScreen(position);
                position.X -= 227;
                position.Y += 30;

                // Runs synchronously; the handler may edit the element through the args, so the
                // text below is read after it returns.
                ChangeStandardItem.Invoke(selection_args, position);

                StandardItemTextBlock.Text = StructuralElement?.ToString();

                if (ViewModel != null)
                    ViewModel.RaiseComponentPropertiesChanged();
            });
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            StandardItemTextBlock.Text = StructuralElement?.ToString();
        }

        private void is_visible_changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Text already present is left as it is; only an empty box is filled when the control
            // turns visible.
            if (Boolean.Equals(true, e.NewValue))
            {
                if (String.IsNullOrEmpty(StandardItemTextBlock.Text))
                    StandardItemTextBlock.Text = StructuralElement?.ToString();
            }
        }
    }
}
