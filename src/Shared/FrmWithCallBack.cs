/*
 * A Form subclass that adds nothing to Form.
 */
using System.Windows.Forms;

namespace Obsalin.Shared
{
    public class FrmWithCallBack : Form
    {
    }
}
