/*
 * Drives a progress window for a batch of document conversions. OverallProgress sets the current
 * file and its position, DocumentProgress reports pages from a worker thread, WatchProgress
 * switches to a folder-watching message, and Cancel shows the cancel notice. OverallProgress
 * stores the file name that page updates repeat, and Reset clears it. Only page updates are
 * marshalled onto the form's thread.
 */
using System;
using System.Windows.Forms;

namespace SylaRio
{
    public class FormProgress : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelConvertingFile;
        private System.Windows.Forms.Label labelDocumentsProgress;
        private System.Windows.Forms.ProgressBar progressBarDocumentsProgress;
        private System.Windows.Forms.Label labelDocumentsProgressPercentage;
        private System.Windows.Forms.Label labelPleaseWait;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelConvertingFile = new System.Windows.Forms.Label();
            this.labelDocumentsProgress = new System.Windows.Forms.Label();
            this.progressBarDocumentsProgress = new System.Windows.Forms.ProgressBar();
            this.labelDocumentsProgressPercentage = new System.Windows.Forms.Label();
            this.labelPleaseWait = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelConvertingFile
            // 
            this.labelConvertingFile.AutoEllipsis = true;
            this.labelConvertingFile.Location = new System.Drawing.Point(12, 20);
            this.labelConvertingFile.Name = "labelConvertingFile";
            this.labelConvertingFile.Size = new System.Drawing.Size(436, 16);
            this.labelConvertingFile.TabIndex = 0;
            this.labelConvertingFile.Text = "Converting file a.doc";
            // 
            // labelDocumentsProgress
            // 
            this.labelDocumentsProgress.AutoSize = true;
            this.labelDocumentsProgress.Location = new System.Drawing.Point(12, 54);
            this.labelDocumentsProgress.Name = "labelDocumentsProgress";
            this.labelDocumentsProgress.Size = new System.Drawing.Size(92, 13);
            this.labelDocumentsProgress.TabIndex = 5;
            this.labelDocumentsProgress.Text = "Document 1 of 10";
            // 
            // progressBarDocumentsProgress
            // 
            this.progressBarDocumentsProgress.Location = new System.Drawing.Point(15, 78);
            this.progressBarDocumentsProgress.Name = "progressBarDocumentsProgress";
            this.progressBarDocumentsProgress.Size = new System.Drawing.Size(387, 23);
            this.progressBarDocumentsProgress.TabIndex = 6;
            // 
            // labelDocumentsProgressPercentage
            // 
            this.labelDocumentsProgressPercentage.AutoSize = true;
            this.labelDocumentsProgressPercentage.Location = new System.Drawing.Point(421, 83);
            this.labelDocumentsProgressPercentage.Name = "labelDocumentsProgressPercentage";
            this.labelDocumentsProgressPercentage.Size = new System.Drawing.Size(27, 13);
            this.labelDocumentsProgressPercentage.TabIndex = 7;
            this.labelDocumentsProgressPercentage.Text = "10%";
            // 
            // labelPleaseWait
            // 
            this.labelPleaseWait.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPleaseWait.Location = new System.Drawing.Point(12, 78);
            this.labelPleaseWait.Name = "labelPleaseWait";
            this.labelPleaseWait.Size = new System.Drawing.Size(436, 23);
            this.labelPleaseWait.TabIndex = 9;
            this.labelPleaseWait.Text = "Conversion canceled, please wait while the last operation is finihed.";
            this.labelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPleaseWait.Visible = false;
            // 
            // FormProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 118);
            this.Controls.Add(this.labelPleaseWait);
            this.Controls.Add(this.labelDocumentsProgressPercentage);
            this.Controls.Add(this.progressBarDocumentsProgress);
            this.Controls.Add(this.labelDocumentsProgress);
            this.Controls.Add(this.labelConvertingFile);
            this.Name = "FormProgress";
            this.Text = "Progress";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

		/// <summary>
		/// Set by OverallProgress and read by DocumentProgress; it stays empty after Reset until
		/// the next file starts.
		/// </summary>
		private string currentFilename = "";

		public FormProgress()
		{
			// Required for Windows Form Designer support
            
			InitializeComponent();

            Reset();
		}

        public void Reset() {
            this.currentFilename = "";
            labelPleaseWait.Visible = false;
        }

        public void WatchProgress()
        {
            this.labelConvertingFile.Text = "Watching folder for documents...";
            this.labelDocumentsProgress.Visible = false;
            this.progressBarDocumentsProgress.Visible = false;
            this.labelDocumentsProgressPercentage.Visible = false;
        }

        public void OverallProgress(string filename, int fileIndex, int filesCount)
        {
            this.currentFilename = filename;
            this.labelConvertingFile.Text = string.Format("Converting file {0}", filename);
            this.labelDocumentsProgress.Text = string.Format("Document {0} of {1}", fileIndex + 1, filesCount);

            // Counts the files finished before this one, so index 2 of 10 shows "Document 3 of 10"
            // at 20%. The bar keeps its default range of 0 to 100, so fileIndex must not exceed
            // filesCount.
            int progress = (int)Math.Round(fileIndex * 100.0 / filesCount);
            this.progressBarDocumentsProgress.Value = progress;
            this.labelDocumentsProgressPercentage.Text = string.Format("{0}%", progress);

            this.labelDocumentsProgress.Visible = true;
            this.progressBarDocumentsProgress.Visible = true;
            this.labelDocumentsProgressPercentage.Visible = true;
        }

        private delegate void UpdateTextDelegate();

        /// <summary>
        /// Runs the update through Invoke on the thread that owns target, which blocks the calling
        /// worker until the change is done.
        /// </summary>
        private void UpdateTextFromThread(Control target, string updatedText)
        {
            UpdateTextDelegate update = delegate()
            {
                target.Text = updatedText;
                target.Visible = true;
            };
            target.Invoke(update);
        }

        public void DocumentProgress(int pageIndex)
        {
            UpdateTextFromThread(this.labelConvertingFile, string.Format("Converting page {0} of document {1}", pageIndex + 1, this.currentFilename));
        }

        public void Cancel() {
            // This label sits at the progress bar's position and was added to the form first, so
            // it draws over the bar.
            this.labelPleaseWait.Visible = true;
        }
    }
}
