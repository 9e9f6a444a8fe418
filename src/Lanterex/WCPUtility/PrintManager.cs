/*
 * Prints a single block of text on one page. The constructor stores the text and creates a print
 * dialog and a print document. PrintDocument shows the dialog and goes on only when the user
 * confirms with OK; it then copies the chosen printer settings onto the document and starts
 * printing. Printing raises PrintPage, which PrintDocumentPage handles by drawing the current Text
 * in 12-point Arial inside the page margins. Text can be changed between calls, and each print
 * uses its value at the moment the page is drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace Lanterex.WCPUtility
{
	//**************************************************************
	public class PrintManager
	{
        #region Private Members

        private PrintDialog printDialog;
        private PrintDocument printDocument;
        /// <summary>
        /// Text printed on the next call; when null or empty, the page is printed with nothing
        /// drawn on it.
        /// </summary>
        private string strText;

        #endregion // Private Members

        //*************************************************************
        #region Constructors

        public PrintManager(string strData)
        {
            strText = strData;
            printDialog = new PrintDialog();
            printDocument = new PrintDocument();
        }

        #endregion // Constructors

        //*************************************************************
        #region Properties

        public string Text
        {
            get
            {
                return strText;
            }
            set
            {
                strText = value;
            }
        }

        #endregion // Properties

        //*************************************************************
        #region Methods

        public void PrintDocument()
        {
            // Cancelling the dialog, or closing it with any result other than OK, skips printing
            // entirely.
            if ( printDialog != null && printDialog.ShowDialog() == DialogResult.OK )
            {
                printDocument.PrinterSettings = printDialog.PrinterSettings;
                if (printDocument != null)
                {
                    // The handler is taken off first, so that each call draws the page once.
                    printDocument.PrintPage -= new PrintPageEventHandler(PrintDocumentPage);
                    printDocument.PrintPage += new PrintPageEventHandler(PrintDocumentPage);
                    printDocument.PrinterSettings = printDialog.PrinterSettings;
                    // Print raises PrintPage for the page, and PrintDocumentPage below handles it.
                    printDocument.Print();
                }
            }
        }

        //*************************************************************
        void PrintDocumentPage(object sender, PrintPageEventArgs e)
        {
            // The font is created for each page and disposed at the end, so it is held only while
            // drawing.
            Font font = new Font("Arial", 12, FontStyle.Regular);

            if (!String.IsNullOrEmpty(this.Text))
            {
                // Drawing into the MarginBounds rectangle wraps the text within the margins. Text
                // that does not fit is cut off, since HasMorePages is never set and only one page
                // is produced.
                e.Graphics.DrawString(this.Text, font, Brushes.Black, e.MarginBounds);
            }
            font.Dispose();
        }

        #endregion // Methods
    }
}
