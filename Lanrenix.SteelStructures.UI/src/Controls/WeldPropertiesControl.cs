/*
 * Empty WPF user control: the constructor only loads its markup, which declares no content.
 */
using Lanrenix.SteelStructures.Base;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Lanrenix.SteelStructures.UI.Controls
{
    public partial class WeldPropertiesControl : UserControl
    {
        public WeldPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
