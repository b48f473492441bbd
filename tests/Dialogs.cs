using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BravaRex.Designers.Tests
{
    /// <summary>
    /// Shows a designer's dialog and closes it from Application.Idle, with its accept or cancel
    /// button, after looking at the shown window.
    /// </summary>
    static class Dialogs
    {
        public static DialogResult Close(Func<DialogResult> show, bool accept, Action<Form> look = null)
        {
            Exception failure = null;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (form == null)
                    return;
                Application.Idle -= idle;
                try
                {
                    look?.Invoke(form);
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                (accept ? form.AcceptButton : form.CancelButton).PerformClick();
            };
            Application.Idle += idle;
            try
            {
                var result = show();
                if (failure != null)
                    throw new Exception("Looking at the dialog failed", failure);
                return result;
            }
            finally
            {
                Application.Idle -= idle;
            }
        }

        /// <summary>
        /// Shows the designer's dialog, closes it and returns the texts it showed.
        /// </summary>
        public static List<string> ShownTexts(Designer designer, bool accept)
        {
            List<string> texts = null;
            Close(designer.ShowDialog, accept, form => texts = Texts(form));
            return texts;
        }

        /// <summary>
        /// Every text that the window shows: captions, text boxes and list items of visible controls.
        /// </summary>
        public static List<string> Texts(Control control)
        {
            var texts = new List<string> { control.Text };
            if (control is ListBox list)
                texts.AddRange(list.Items.Cast<object>().Select(item => item.ToString()));
            foreach (Control child in control.Controls)
                if (child.Visible)
                    texts.AddRange(Texts(child));
            return texts;
        }
    }
}
