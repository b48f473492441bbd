using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using type = Amr.Type;
using BravaRex.Amr;
using convert = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for configuring a edge golden
    /// template.
    /// </summary>
    public sealed partial class GoldenTemplateEdgesDesigner : GoldenTemplateBaseDesigner
    {
        /// <summary>
        /// Gets the default title for the <see cref="Designer"/>.
        /// </summary>
        protected override string DefaultTitle => "Edge Golden Template";

        /// <summary>
        /// Designer class constructor.
        /// </summary>
        static GoldenTemplateEdgesDesigner()
        {
            // Registers the assembly loader before this subclass is first used; the base static
            // constructor also does this.
            AssemblyLoader.Register();
        }

        /// <summary>
        /// Creates a new <see cref="GoldenTemplateEdgesDesigner"/>.
        /// </summary>
        /// <param name="container">A <see cref="IContainer"/> that represents the container
        /// for the component.</param>
        public GoldenTemplateEdgesDesigner(IContainer container)
            : base(container)
        {
            // Runs after the base constructor has created the editor, so form setup can reach it.
            this.InitializeForm();
        }

        /// <summary>
        /// Creates a new <see cref="GoldenTemplateEdgesDesigner"/>.
        /// </summary>
        public GoldenTemplateEdgesDesigner()
            : this(null)
        { }
    }
}
