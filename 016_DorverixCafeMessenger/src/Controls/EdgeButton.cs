/*
 * A flat button that shows press feedback. It starts white with a light grey border. It turns the
 * same grey while the mouse button is held down, and goes back to white on release or when the
 * pointer leaves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
    public class EdgeButton : Button
    {
        private System.ComponentModel.IContainer components;

        public EdgeButton()
        {
            InitializeComponent();
            this.FlatAppearance.BorderColor = Color.Gainsboro;
            this.FlatStyle = FlatStyle.Flat;
            this.BackColor = Color.FromArgb(255, 255, 255);
            // This later assignment replaces the Gainsboro border set above, so the border ends up
            // the same grey used for the pressed background.
            this.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.MouseDown += new MouseEventHandler(EdgeButton_MouseDown);
            this.MouseLeave += new EventHandler(EdgeButton_MouseLeave);
            this.MouseUp += new MouseEventHandler(EdgeButton_MouseUp);
        }

        private void EdgeButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.BackColor = Color.FromArgb(255, 255, 255);
        }

        private void EdgeButton_MouseLeave(object sender, EventArgs e)
        {
            // Resetting on leave drops the pressed grey as soon as the pointer moves off the
            // button, even while the mouse button is still held.
            this.BackColor = Color.FromArgb(255, 255, 255);
        }

        private void EdgeButton_MouseDown(object sender, MouseEventArgs e)
        {
            // This is the only handler that sets the grey; MouseUp and MouseLeave both restore
            // white.
            this.BackColor = Color.FromArgb(226, 226, 226);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
