/*
 * Shared types for the UI's component properties: an abstract base for one sub-component type's
 * properties, enums with a single member each, and small named items whose ToString returns their
 * Name. Because of that ToString, a list or combo box holding these items shows the name as their
 * text.
 */
using System;
using System.ComponentModel;

namespace Lanrenix.SteelStructures.Base
{
    /// <summary>
    /// Properties of one sub-component type; each derived type has a parameterless constructor.
    /// </summary>
    public abstract class ComponentPropertiesBase { }

    public enum ComponentTypesEnum { NotInitialized }

    public enum HorizontalAlignmentEnum { Left }

    public enum VerticalAlignmentEnum { Top }

    /// <summary>
    /// One choice of the sub-component combo box: its text and the type of its properties.
    /// </summary>
    public class SubComponentData
    {
        public string Name { get; set; }

        public Type PropertiesType { get; set; }

        public override string ToString() => Name;
    }

    public class StructuralElement
    {
        public string Name { get; set; }

        public StructuralElement(string name) { Name = name; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// Owner is fixed when the arguments are built, while Element has a public setter and starts as
    /// null.
    /// </summary>
    public class StructuralElementChangingArgs
    {
        public ComponentPropertiesBase Owner { get; }

        public StructuralElement Element { get; set; }

        public StructuralElementChangingArgs(ComponentPropertiesBase owner) { Owner = owner; }
    }

    public class ComponentPropertiesViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raising the event with the name "ComponentProperties" makes bindings on that property
        /// read it again; with no subscriber the null-conditional call does nothing.
        /// </summary>
        public void RaiseComponentPropertiesChanged() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ComponentProperties"));
    }
}

namespace Lanrenix.SteelStructures.Base.CatalogItems
{
    public enum TypesEnum { Profile }

    public class ProfilePosition
    {
        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
