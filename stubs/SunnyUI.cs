// Stand-in for the Sunny.UI control library, which no registry here serves: the controls and the
// config base that this program's forms use, as plain WinForms classes.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITabControl : TabControl { }

    public class UITextBox : TextBox { }

    public class UILabel : Label { }

    public class UISymbolButton : Button { }

    public class UICheckBox : CheckBox { }

    public class UIComboBox : ComboBox { }

    /// <summary>
    /// A dialog with OK and Cancel at its bottom; a derived designer wires btnOK's Click.
    /// </summary>
    public class UIEditForm : Form
    {
        protected UISymbolButton btnOK = new UISymbolButton { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };

        protected UISymbolButton btnCancel = new UISymbolButton { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };

        public UIEditForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(buttons);
        }
    }

    /// <summary>
    /// One shared instance of each config, made on first use.
    /// </summary>
    public class BaseConfig<TConfig> where TConfig : BaseConfig<TConfig>, new()
    {
        private static TConfig current;

        public static TConfig Current => current ?? (current = new TConfig());
    }
}
