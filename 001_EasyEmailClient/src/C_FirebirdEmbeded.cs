/*
 * Works out a Firebird subfolder for the running process: CopyCurrent picks Fb64 or Fb32 under the
 * startup folder according to pointer size. The rest is the standard component container and
 * disposal.
 */
using System;
using System.Windows.Forms;
using EasyEmailClassLibrary;

namespace EasyEmailClient
{
    public class C_FirebirdEmbeded : System.ComponentModel.Component
    {
        /// <summary>
        /// An 8-byte IntPtr means the process is running as 64-bit.
        /// </summary>
        private bool is64BitProcess = (IntPtr.Size == 8);

        public C_FirebirdEmbeded()
        {
            InitializeComponent();
        }

        public C_FirebirdEmbeded(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }
        public void CopyCurrent()
        {
            string currentFolder = Application.StartupPath;
            if (is64BitProcess)
            {
                currentFolder = currentFolder + @"\Fb64";
            }
            else
            {
                currentFolder = currentFolder + @"\Fb32";
            }
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
