// Stand-in for the host library's editor dialogs. The host's editors draw shapes over images and
// are not rebuilt: one small view (DataView) shows the title, the message, the data's text and the
// resources it received, with OK and Cancel, and gives back the data it was given. DataWindow
// hosts it and keeps the plugin attributes; DataPlugin wraps a window. The named editors below are
// thin subclasses of these.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TallaRoStudio.Data;

namespace TallaRo.Data.Dialogs
{
    public interface IDataDialog
    {
        void SetData(Amr.Data data, string title);
        object GetData();
        void SetResources(List<IDataResource> resources);
    }

    public enum IconThemeSet
    {
        Light,
        Dark
    }

    public interface IThemeSupported
    {
        void SetTheme(Color foreColor, Color backColor, IconThemeSet iconSet);
    }

    public class DataView : UserControl, IDataDialog
    {
        readonly Label title = new Label { Dock = DockStyle.Top };
        readonly Label message = new Label { Dock = DockStyle.Top };
        readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        readonly ListBox selectors = new ListBox { Dock = DockStyle.Right, Width = 240, HorizontalScrollbar = true };
        object data;
        bool hideSelectors;

        public DataView()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(CancelButton);
            buttons.Controls.Add(OkButton);
            Controls.AddRange(new Control[] { text, selectors, message, title, buttons });
            Dock = DockStyle.Fill;
            Translate();
        }

        public Button OkButton { get; } = new Button { DialogResult = DialogResult.OK };
        public Button CancelButton { get; } = new Button { DialogResult = DialogResult.Cancel };

        public string Message
        {
            get { return message.Text; }
            set { message.Text = value; }
        }

        /// <summary>
        /// Hides the list of the resources that the dialog received.
        /// </summary>
        public bool HideSelectors
        {
            get { return hideSelectors; }
            set
            {
                hideSelectors = value;
                selectors.Visible = !value;
            }
        }

        public void SetData(Amr.Data data, string title)
        {
            this.data = data;
            this.title.Text = title;
            text.Text = data?.ToString();
        }

        public object GetData()
        {
            return data;
        }

        public void SetResources(List<IDataResource> resources)
        {
            selectors.Items.Clear();
            selectors.Items.AddRange(resources.ToArray());
        }

        public void RemoveResources<T>()
        {
            foreach (var resource in selectors.Items.OfType<T>().ToList())
                selectors.Items.Remove(resource);
        }

        internal void Translate()
        {
            OkButton.Text = Translator.Translate("OK", nameof(DataView));
            CancelButton.Text = Translator.Translate("Cancel", nameof(DataView));
        }
    }

    public class DataWindow : Form, IDataDialog
    {
        readonly Dictionary<string, Tuple<string, byte[]>> attributes = new Dictionary<string, Tuple<string, byte[]>>();

        public DataWindow(DataView view)
        {
            View = view;
            Controls.Add(view);
            AcceptButton = view.OkButton;
            CancelButton = view.CancelButton;
            ClientSize = new Size(640, 360);
        }

        public DataView View { get; }

        public void SetData(Amr.Data data, string title)
        {
            View.SetData(data, title);
        }

        public virtual object GetData()
        {
            return View.GetData();
        }

        public void SetResources(List<IDataResource> resources)
        {
            View.SetResources(resources);
        }

        public Tuple<string, byte[]> GetAttribute(string name)
        {
            return attributes.TryGetValue(name, out var attribute) ? attribute : null;
        }

        public void SetAttribute(string name, string value, byte[] bytes)
        {
            attributes[name] = Tuple.Create(value, bytes);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
                View.Translate();
            base.OnVisibleChanged(e);
        }
    }

    /// <summary>
    /// An editor plugin: its window, shown modally, and the window's attributes, which start with
    /// the plugin's own PLUGINCONFIG.
    /// </summary>
    public abstract class DataPlugin : IDataDialog, IDisposable
    {
        protected DataPlugin(DataWindow window)
        {
            Window = window;
            window.SetAttribute("PLUGINCONFIG", "", Encoding.UTF8.GetBytes(GetType().Name));
        }

        public DataWindow Window { get; }

        public bool HideSelectors
        {
            get { return Window.View.HideSelectors; }
            set { Window.View.HideSelectors = value; }
        }

        public void SetData(Amr.Data data, string title)
        {
            Window.SetData(data, title);
        }

        public object GetData()
        {
            return Window.GetData();
        }

        public void SetResources(List<IDataResource> resources)
        {
            Window.SetResources(resources);
        }

        public Tuple<string, byte[]> GetAttribute(string name)
        {
            return Window.GetAttribute(name);
        }

        public void SetAttribute(string name, string value, byte[] bytes)
        {
            Window.SetAttribute(name, value, bytes);
        }

        public DialogResult ShowDialog(Control owner)
        {
            return owner == null ? Window.ShowDialog() : Window.ShowDialog(owner);
        }

        public void Dispose()
        {
            Window.Dispose();
        }
    }

    public class ShapeDesigner : DataView
    {
    }

    public class PluginDialogEditRegions : DataView
    {
    }

    public class CreateGoldenTemplateWindow : DataWindow
    {
        public CreateGoldenTemplateWindow() : base(new DataView())
        {
            SetAttribute("PLUGINCONFIG", "", Encoding.UTF8.GetBytes(nameof(CreateGoldenTemplateWindow)));
        }
    }
}

namespace TallaRo.Data.Dialogs.ShapeRegion
{
    public class ShapeRegionEditor : DataView
    {
    }
}

namespace TallaRo.Data.Dialogs.OcrEditors
{
    public class PluginOcrTrain : DataPlugin
    {
        public PluginOcrTrain() : base(new DataWindow(new DataView()))
        {
        }
    }

    public class PluginTextSegmentation : DataPlugin
    {
        public PluginTextSegmentation() : base(new DataWindow(new DataView()))
        {
        }
    }

    public class SkipQuickSetupResource : IDataResource
    {
    }

    public class DisableUsingStaticRoi : IDataResource
    {
    }
}

namespace TallaRo.Data.Dialogs.CalibrationV2
{
    public class Plugin : DataPlugin
    {
        public Plugin() : base(new DataWindow(new DataView()))
        {
        }

        public PluginEditor Editor { get; } = new PluginEditor();

        /// <summary>
        /// Makes the window the editor's view, with no icon when the HIDE_ICON attribute is "true".
        /// </summary>
        public void InitializeView(Control parent)
        {
            Window.ShowIcon = GetAttribute("HIDE_ICON")?.Item1 != "true";
            Editor.GetView = Window;
        }
    }

    public class PluginEditor
    {
        public Control GetView { get; internal set; }
    }
}

namespace FP.Forms
{
    public class DialogPluginForm : TallaRo.Data.Dialogs.DataWindow, TallaRo.Data.Dialogs.IThemeSupported
    {
        DialogPluginForm(TallaRo.Data.Dialogs.DataView view) : base(view)
        {
        }

        public static DialogPluginForm GetDialog(Control view, string title)
        {
            return new DialogPluginForm((TallaRo.Data.Dialogs.DataView)view) { Text = title };
        }

        public void SetTheme(Color foreColor, Color backColor, TallaRo.Data.Dialogs.IconThemeSet iconSet)
        {
            ForeColor = foreColor;
            BackColor = backColor;
        }
    }
}
