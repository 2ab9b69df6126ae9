using System.Drawing;
using System.Windows.Forms;

namespace Realtime.Common.Forms
{
    /// <summary>
    /// An empty window; its caller sets the title and shows it modelessly.
    /// </summary>
    public class _Form1 : Form
    {
        public _Form1()
        {
            Text = "Form1";
            ClientSize = new Size(300, 200);
        }
    }
}
