/*
 * Holds the horizontal and vertical alignment of an edge chamfer as dependency properties so that
 * a hosting view can bind them; the defaults are Left and Top. The markup declares no content, so
 * the control only stores these values, and the constructor only loads that markup.
 */
using Lanrenix.SteelStructures.Base;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Lanrenix.SteelStructures.UI.Controls
{
    public partial class EdgeChamferPropertiesControl : UserControl
    {
        /// <summary>
        /// Plain metadata without callbacks: setting the value raises only the standard
        /// dependency-property change notification.
        /// </summary>
        public static readonly DependencyProperty ChamferHorizontalAlignmentProperty = DependencyProperty.Register
            ("ChamferHorizontalAlignment",
            typeof(HorizontalAlignmentEnum),
            typeof(EdgeChamferPropertiesControl),
            new UIPropertyMetadata(HorizontalAlignmentEnum.Left));
        public HorizontalAlignmentEnum ChamferHorizontalAlignment
        {
            get { return (HorizontalAlignmentEnum)GetValue(ChamferHorizontalAlignmentProperty); }
            set { SetValue(ChamferHorizontalAlignmentProperty, value); }
        }

        public static readonly DependencyProperty ChamferVerticalAlignmentProperty = DependencyProperty.Register
            ("ChamferVerticalAlignment",
            typeof(VerticalAlignmentEnum),
            typeof(EdgeChamferPropertiesControl),
            new UIPropertyMetadata(VerticalAlignmentEnum.Top));
        public VerticalAlignmentEnum ChamferVerticalAlignment
        {
            get { return (VerticalAlignmentEnum)GetValue(ChamferVerticalAlignmentProperty); }
            set { SetValue(ChamferVerticalAlignmentProperty, value); }
        }

        public EdgeChamferPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
