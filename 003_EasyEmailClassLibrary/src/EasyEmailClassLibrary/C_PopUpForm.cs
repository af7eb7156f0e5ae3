/*
 * Borderless topmost pop-up form placed just below a given control and placed again whenever the
 * owner form moves. When it loses activation, it removes its child controls and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyEmailClassLibrary
{
    public partial class C_PopUpForm : Form
    {

        private Control _ownerControl;

        public C_PopUpForm(Form owner, Control ownerControl)
        {
            InitializeComponent();
            _ownerControl = ownerControl;
            this.Owner = owner;
            owner.Move += Owner_Move;
            SetPosition(_ownerControl);
        }

        private void SetPosition(Control ownerControl)
        {
            // RectangleToClient treats the client rectangle as screen coordinates, so -R.Left is
            // the control's screen X. -(R.Top - R.Height) adds one height to its screen Y, which
            // puts the form directly below the control.
            Rectangle R = ownerControl.RectangleToClient(ownerControl.ClientRectangle);
            Left = -R.Left;
            Top = -(R.Top - R.Height);
            Width = R.Width;
            Height = 200;
        }

        private void Owner_Move(object sender, EventArgs e)
        {
            SetPosition(_ownerControl);
        }

        private void C_PopUpForm_Deactivate(object sender, EventArgs e)
        {
            while (this.Controls.Count > 0)
            {
                this.Controls.Remove(this.Controls[0]);
            }
            Close();
        }
    }
}
