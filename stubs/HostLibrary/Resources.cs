// Stand-in for the host library's resources that the designers hand to the editor dialogs
// (namespace TallaRoStudio.Data), and for its registry of editor controls. Each resource tells
// what it holds in ToString(), which the stand-in dialogs list.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TallaRoStudio.Data
{
    public interface IDataResource
    {
    }

    public enum DataResourceSourceType
    {
        Unknown
    }

    public abstract class DataResource : IDataResource
    {
        public string Caption { get; set; }
        public DataResourceSourceType Source { get; set; }
        public bool Enabled { get; set; }
        public bool IsDefault { get; set; }

        public void SetDefault()
        {
            IsDefault = true;
        }

        protected string Describe(string caption, object content)
        {
            return (Caption ?? caption) + " " + content + (IsDefault ? " (default)" : "");
        }
    }

    public class BackgroundImageResource : DataResource
    {
        public Amr.Struct Image { get; set; }
        public string Identifier { get; set; }

        public override string ToString()
        {
            return Describe("Image", Image["Width"] + "x" + Image["Height"]);
        }
    }

    public class CoordinateSystemResource : DataResource
    {
        public Amr.Struct Transform { get; set; }

        public override string ToString()
        {
            return Describe("CoordinateSystem", Transform);
        }
    }

    public class Rectangle2DCollectionResource : DataResource
    {
        public Amr.List Rectangles { get; set; }

        public override string ToString()
        {
            return Describe("Rectangles", Rectangles);
        }
    }

    public class RegionArrayResource : DataResource
    {
        public Amr.List RegionArray { get; set; }

        public override string ToString()
        {
            return Describe("Regions", RegionArray);
        }
    }

    public class CustomResource : IDataResource
    {
        public CustomResource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }

        public override string ToString()
        {
            return Name + " = " + Value;
        }
    }

    /// <summary>
    /// The registry of the editor controls that plugin assemblies bring.
    /// </summary>
    public sealed class DataHandlerManager
    {
        readonly List<System.Type> editors = new List<System.Type>();

        public static DataHandlerManager Instance { get; } = new DataHandlerManager();

        public IReadOnlyList<System.Type> Editors => editors;

        /// <summary>
        /// Registers the assembly's public editor controls; false for null or when it has none.
        /// </summary>
        public bool TryLoadEditorsFromAssembly(Assembly assembly)
        {
            if (assembly == null)
                return false;
            var found = assembly.GetExportedTypes().Where(t => typeof(Control).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            editors.AddRange(found);
            return found.Count > 0;
        }
    }
}
