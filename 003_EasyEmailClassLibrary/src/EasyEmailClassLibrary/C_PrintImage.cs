/*
 * Component that prints one image, shrunk to fit the printable area, after the user confirms a
 * print dialog and then a print preview. PrintImage stores the image in a field and attaches
 * Print_Handler to a new PrintDocument, and the handler draws that field on each page it is called
 * for. Errors while drawing are shown in a localized message box rather than thrown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace EasyEmailClassLibrary
{
    public class C_PrintImage : Component
    {

        Image img;
        private IContainer components;
        /// <summary>
        /// GetThumbnailImage requires this abort callback. It returns false, so scaling is not
        /// cancelled.
        /// </summary>
        Image.GetThumbnailImageAbort thumbnail_callback = ThumbnailAbort;

        public C_PrintImage()
        {
            InitializeComponent();
        }
        public C_PrintImage(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        private static bool ThumbnailAbort()
        {
            return false;
        }

        private void Print_Handler(object sender, PrintPageEventArgs e)
        {
            try
            {
                RectangleF bounds = e.Graphics.VisibleClipBounds;
                int shx = 5;
                int shy = 5;
                if (img.Width > bounds.Width | img.Height > bounds.Height)
                {
                    // The smaller ratio keeps the aspect ratio. For a 2000x1000 image on an
                    // 800x1100 area, min(1095/1000, 795/2000) = 0.3975, which gives a 795x397
                    // thumbnail.
                    double scale = Math.Min((bounds.Height - shy) / img.Height, (bounds.Width - shx) / img.Width);
                    // The field is replaced by the thumbnail, so later renderings of the same
                    // document (preview, then print) draw the reduced image without scaling it
                    // again.
                    img = img.GetThumbnailImage((int)(img.Width * scale), (int)(img.Height * scale), thumbnail_callback, IntPtr.Zero);
                }
                e.Graphics.DrawImage(img, new Rectangle(shx, shy, img.Width, img.Height));
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(C_Localization.GetResouceString("PrintError"), ex.Message));
            }

        }

        public void PrintImage(string imagefilename)
        {
            Image selfimage = Image.FromFile(imagefilename);
            PrintImage(selfimage);

        }

        public void PrintImage(Image image)
        {
            img = image;
            PrintDocument pd = new PrintDocument();
            pd.PrintPage += new PrintPageEventHandler(Print_Handler);
            PrintDialog PrintDlg = new PrintDialog();
            PrintDlg.Document = pd;
            // pd.Print runs only when both the print dialog and the preview dialog return OK.
            if ((PrintDlg.ShowDialog() == DialogResult.OK))
            {
                PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
                printPreviewDialog.Document = pd;
                printPreviewDialog.ShowIcon = false;
                if ((printPreviewDialog.ShowDialog() == DialogResult.OK))
                {
                    pd.Print();
                }
            }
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
            components = new Container();
        }
    }
}
