/*
 * Keeps the horizontal and vertical alignment of an outer corner as two bindable dependency
 * properties, defaulting to Left and Top. Its markup has no content and the constructor only loads
 * it, so the control serves as a holder for these two values set by bindings or code.
 */
using Lanrenix.SteelStructures.Base;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Lanrenix.SteelStructures.UI.Controls
{
    public partial class OuterCornerPropertiesControl : UserControl
    {
        public static readonly DependencyProperty CornerHorizontalAlignmentProperty = DependencyProperty.Register
            ("CornerHorizontalAlignment",
            typeof(HorizontalAlignmentEnum),
            typeof(OuterCornerPropertiesControl),
            new UIPropertyMetadata(HorizontalAlignmentEnum.Left));
        public HorizontalAlignmentEnum CornerHorizontalAlignment
        {
            get { return (HorizontalAlignmentEnum)GetValue(CornerHorizontalAlignmentProperty); }
            set { SetValue(CornerHorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// UIPropertyMetadata does not make the value inherit, so each instance keeps its own value
        /// apart from its parent elements.
        /// </summary>
        public static readonly DependencyProperty CornerVerticalAlignmentProperty = DependencyProperty.Register
            ("CornerVerticalAlignment",
            typeof(VerticalAlignmentEnum),
            typeof(OuterCornerPropertiesControl),
            new UIPropertyMetadata(VerticalAlignmentEnum.Top));
        public VerticalAlignmentEnum CornerVerticalAlignment
        {
            get { return (VerticalAlignmentEnum)GetValue(CornerVerticalAlignmentProperty); }
            set { SetValue(CornerVerticalAlignmentProperty, value); }
        }

        public OuterCornerPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
