/*
 * A WPF user control whose constructor only loads its markup; it declares no properties or
 * handlers.
 */
using Lanrenix.SteelStructures.Base;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Lanrenix.SteelStructures.UI.Controls
{
    public partial class ComponentPropertiesControl : UserControl
    {
        public ComponentPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
