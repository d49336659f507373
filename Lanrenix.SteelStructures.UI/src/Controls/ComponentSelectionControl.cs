/*
 * Lets the user pick a sub-component type from a combo box and edit the properties object that
 * goes with it. On Loaded the list is filled from the static GetComponentsData handler for
 * ComponentType, and the item whose PropertiesType matches the bound object's type is selected.
 * Each selection swaps ComponentProperties for an instance kept per properties type, so switching
 * back returns the earlier edited object. The properties button hands the current object to the
 * static ChangeComponentProperties handler and keeps what it returns.
 */
using Lanrenix.SteelStructures.Base;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Lanrenix.SteelStructures.UI.Controls
{
    public partial class ComponentSelectionControl : UserControl
    {
        public static readonly DependencyProperty ComponentPropertiesProperty = DependencyProperty.Register
            ("ComponentProperties",
            typeof(ComponentPropertiesBase),
            typeof(ComponentSelectionControl),
            new UIPropertyMetadata(null));
        public ComponentPropertiesBase ComponentProperties
        {
            get { return (ComponentPropertiesBase)GetValue(ComponentPropertiesProperty); }
            set { SetValue(ComponentPropertiesProperty, value); }
        }

        public static readonly DependencyProperty ComponentTypeProperty = DependencyProperty.Register
            ("ComponentType",
            typeof(ComponentTypesEnum),
            typeof(ComponentSelectionControl),
            new UIPropertyMetadata(ComponentTypesEnum.NotInitialized));
        public ComponentTypesEnum ComponentType
        {
            get { return (ComponentTypesEnum)GetValue(ComponentTypeProperty); }
            set { SetValue(ComponentTypeProperty, value); }
        }

        /// <summary>
        /// Static, so one subscriber serves every instance of the control; it receives
        /// ComponentType, which stays NotInitialized unless set.
        /// </summary>
        public delegate IEnumerable<SubComponentData> GetComponentsDataRequestHandler(ComponentTypesEnum component_type);
        public static event GetComponentsDataRequestHandler GetComponentsData;

        public delegate ComponentPropertiesBase ChangeComponentPropertiesRequestHandler(ComponentPropertiesBase properties);
        public static event ChangeComponentPropertiesRequestHandler ChangeComponentProperties;

        /// <summary>
        /// One properties object per concrete type, seeded on Loaded with the bound object and
        /// filled lazily on each new selection.
        /// </summary>
        private Dictionary<Type, ComponentPropertiesBase> component_properties = new Dictionary<Type, ComponentPropertiesBase>();
        private RadComboBox selection_box;
        
        public ComponentSelectionControl()
        {
            InitializeComponent();
        }

        private void user_control_loaded(object sender, RoutedEventArgs e)
        {
            // Seeding the cache first means the selection made in the loop below finds this object
            // instead of creating a fresh one; a later load puts the bound object in again.
            if (ComponentProperties != null)
                component_properties[ComponentProperties.GetType()] = ComponentProperties;

            selection_box = FindName("cbSelection") as RadComboBox;
            selection_box.Items.Clear();
            foreach (var item in GetComponentsData(ComponentType))
            {
                selection_box.Items.Add(item);
                if (ComponentProperties != null && ComponentProperties.GetType() == item.PropertiesType)
                    selection_box.SelectedItem = item;
            }
        }

        private void b_properties_click(object sender, RoutedEventArgs e)
        {
            if (ComponentProperties != null)
            {
                ComponentProperties = ChangeComponentProperties?.Invoke(ComponentProperties);
                // The cache keeps what the handler returned, so switching back finds the edited object.
                if (ComponentProperties != null)
                    component_properties[ComponentProperties.GetType()] = ComponentProperties;
            }
        }
        
        private void cb_selection_selection_changed(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is SubComponentData data)
            {
                // The type needs a public parameterless constructor and must derive from
                // ComponentPropertiesBase, or Activator or the cast throws.
                if (!component_properties.ContainsKey(data.PropertiesType))
                    component_properties.Add(data.PropertiesType, (ComponentPropertiesBase)Activator.CreateInstance(data.PropertiesType));
                ComponentProperties = component_properties[data.PropertiesType];
            }
        }
    }
}
