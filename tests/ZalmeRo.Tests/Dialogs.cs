using System.Windows.Forms;

// Windows Forms and the dialogs that tests answer from timers take one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZalmeRo.Tests
{
    /// <summary>
    /// Answers the next modal dialog from a timer started before it opens.
    /// </summary>
    static class Dialogs
    {
        /// <summary>
        /// Mono's file dialogs reopen the last folder kept in $HOME/.mono/mwf_config; one left by an
        /// earlier run may be gone, and the dialog then stops on an error box that nobody answers.
        /// </summary>
        static Dialogs()
        {
            string config = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("HOME"), ".mono", "mwf_config");
            if (System.IO.File.Exists(config)) System.IO.File.Delete(config);
        }

        /// <summary>Puts the name into "File name:" and accepts; a null name cancels.</summary>
        public static void AnswerFile(string fileName)
        {
            Answer(form =>
            {
                if (fileName != null) Near(form, "File name:").Text = fileName;
                Click(form, (Button)(fileName != null ? form.AcceptButton : form.CancelButton));
            });
        }

        /// <summary>Clicks the button of the given text.</summary>
        public static void AnswerButton(string text)
        {
            Answer(form => Click(form, (Button)Find(form, c => c is Button && c.Text == text)));
        }

        public static void Answer(System.Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal && form.Visible)
                    {
                        timer.Dispose();
                        answer(form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static void Click(Form form, Button button)
        {
            form.BeginInvoke((MethodInvoker)delegate { button.PerformClick(); });
        }

        static Control Near(Control root, string label)
        {
            Control found = Find(root, c => c is Label && c.Text == label);
            Control box = null;
            foreach (Control c in found.Parent.Controls)
                if (c is ComboBox && (box == null || System.Math.Abs(c.Top - found.Top) < System.Math.Abs(box.Top - found.Top))) box = c;
            return box;
        }

        public static Control Find(Control root, System.Predicate<Control> match)
        {
            if (match(root)) return root;
            foreach (Control child in root.Controls)
            {
                Control found = Find(child, match);
                if (found != null) return found;
            }
            return null;
        }
    }
}
