using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Realtime.AutoCAD.Toolkit
{
    public class ErrorLogger : System.Windows.Forms.Form
    {
        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private IContainer components;

        internal PrintDocument PrintGraphicControl;
        internal Button cmdPrintGraphic;
        internal OpenFileDialog GetGraphic;
        internal GroupBox GraphicPrintBox;
        internal GroupBox GroupBox1;
        internal TextBox txtTextToPrint;
        internal Button cmdFontSet;
        internal FontDialog FontPick;
        internal Button cmdPreview;
        internal PrintDocument PrintTextControl;
        internal PrintPreviewDialog PreviewPrint;
        internal Button cmdPageSetup;
        internal PageSetupDialog SetupPage;
        internal Button cmdClose;
        internal PrintDialog PrintWin;
        internal Button cmdEmail;
        internal Button cmdPrintAll;
        internal PictureBox picErrorImage;
        internal Button cmdPrintText;
        internal Button cmdSend;
        private PageSettings PrintPageSettings = new PageSettings();
        private string fstrErrorText = "";
        private string fstrErrorImageFileName = "";

        public string ErrorText
        {
            get => fstrErrorText;
            set => fstrErrorText = value;
        }

        public string ErrorImageFileName
        {
            get => fstrErrorImageFileName;
            set => fstrErrorImageFileName = value;
        }

        public ErrorLogger()
        {
            InitializeComponent();
        }

        private string GetWebResponse(string lstrURLString)
        {
            return "GetWebResponse";
        }

        private void cmdPageSetup_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                SetupPage.PageSettings = PrintPageSettings;
                SetupPage.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void GraphicPrint(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(picErrorImage.Image, e.Graphics.VisibleClipBounds);
            e.HasMorePages = false;
        }

        private void PrintErrorGraphic()
        {
            try
            {
                PrintGraphicControl.DefaultPageSettings.Landscape = true;
                PrintGraphicControl.Print();
                PrintGraphicControl.DefaultPageSettings.Landscape = false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cmdFontSet_Click(System.Object sender, System.EventArgs e)
        {
            if (FontPick.ShowDialog() == DialogResult.OK)
            {
                txtTextToPrint.Font = FontPick.Font;
                txtTextToPrint.ForeColor = FontPick.Color;
            }
        }

        private void cmdClose_Click(System.Object sender, System.EventArgs e)
        {
            Hide();
        }

        private void cmdEmail_Click(System.Object sender, System.EventArgs e)
        {
            SendMail("support@errorreports.example", "reporter@mailhost.example", "Error Report [gcOutletDetails.Title]", ErrorText);
        }

        private void cmdPrintAll_Click(System.Object sender, System.EventArgs e)
        {
            PrintErrorText();
            PrintErrorGraphic();
        }

        private void cmdPrintText_Click(System.Object sender, System.EventArgs e)
        {
            PrintErrorText();
        }

        private void cmdPrintGraphic_Click(System.Object sender, System.EventArgs e)
        {
            PrintErrorGraphic();
        }

        private void frmErrorLogger_Load(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(ErrorImageFileName))
            {
                var fs = new System.IO.FileStream(ErrorImageFileName, System.IO.FileMode.Open);
                var image = new System.Drawing.Bitmap(fs);
                picErrorImage.Image = image;
                fs.Close();
            }

            txtTextToPrint.Text = ErrorText;
        }

        public bool OpenEmail(string pstrEmailAddress, string pstrSubject, string pstrBody)
        {
            bool returnValue = true;
            string strEmail = "";
            strEmail = pstrEmailAddress;
            if (!strEmail.StartsWith("mailto:", System.StringComparison.OrdinalIgnoreCase))
            {
                strEmail = "mailto:" + strEmail;
            }

            if (pstrSubject != "")
            {
                strEmail = strEmail + "?subject=" + pstrSubject;
            }

            if (pstrBody != "")
            {
                if (pstrSubject == "")
                {
                    strEmail = strEmail + "?";
                }
                else
                {
                    strEmail = strEmail + "&";
                }

                strEmail = strEmail + "body=" + pstrBody;
            }

            try
            {
                Process.Start(strEmail);
            }
            catch
            {
                returnValue = false;
            }

            return returnValue;
        }

        public void SendMail(string pstrToEmailAddress, string pstrFromEmailAddress, string pstrSubject, string pstrBody)
        {
            Cursor = Cursors.WaitCursor;
            cmdEmail.Enabled = false;

            pstrBody = pstrBody.Replace("\r\n", "<br>");

            Realtime.Common.Toolkit.Mailer mailer = new Realtime.Common.Toolkit.Mailer();

            var tempAttachments = new string[1];
            tempAttachments[0] = fstrErrorImageFileName;
            mailer.SendMail(pstrFromEmailAddress, pstrToEmailAddress, pstrSubject, pstrBody, "smtp.errorreports.example", false, 25, tempAttachments, "AuthUserName", "AuthUserpassword");

            Cursor = Cursors.Default;
            MessageBox.Show("Email has been sent");
            cmdEmail.Enabled = true;
        }

        private void PrintErrorText()
        {
            PrintText objPrinter = new PrintText(ErrorText);
            objPrinter.Font = txtTextToPrint.Font;
            objPrinter.Print();
        }

        private void cmdPreview_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                PrintTextControl.DefaultPageSettings = PrintPageSettings;
                PreviewPrint.Document = PrintTextControl;
                PreviewPrint.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cmdSend_Click(System.Object sender, System.EventArgs e)
        {
            if (PostError("gcOutletDetails.Title", ErrorText, ErrorImageFileName))
            {
                MessageBox.Show("Error Sent Successfully");
            }
            else
            {
                MessageBox.Show("Error Failed to Send");
            }
        }

        private bool PostError(string pintOutlet, string pstrBody, string fstrErrorImageFileName)
        {
            bool postErrorRet = true;

            var strBuilder = new System.Text.StringBuilder("http://www.errorreports.example/support/error_submit.php");

            string strRequest = "";
            string strResult = "";

            try
            {
                strBuilder.Append("?error_outlet=");
                strBuilder.Append(pintOutlet.ToString());
                strBuilder.Append("&");
                strBuilder.Append("error_info=");
                strBuilder.Append(pstrBody);

                strRequest = strBuilder.ToString();

                strResult = GetWebResponse(strRequest);
                if (strResult != null)
                {
                    postErrorRet = true;
                }
                else
                {
                    postErrorRet = false;
                }
            }
            catch
            {
                postErrorRet = false;
            }

            if (fstrErrorImageFileName != null)
            {
                var strFileName = "Error_" + strResult.ToString() + ".jpg";

                var fReq = (System.Net.FtpWebRequest)System.Net.WebRequest.Create("ftp://ftp.errorreports.example/errors/" + strFileName);
                fReq.Credentials = new System.Net.NetworkCredential("FTP_USERNAME", "FTP_PASSWORD");
                fReq.Method = System.Net.WebRequestMethods.Ftp.UploadFile;

                var byteData = System.IO.File.ReadAllBytes(fstrErrorImageFileName);

                var stream = fReq.GetRequestStream();
                try
                {
                    stream.Write(byteData, 0, byteData.Length);
                    stream.Close();
                    stream.Dispose();
                    postErrorRet = true;
                }
                catch
                {
                    postErrorRet = false;
                }
            }

            return postErrorRet;
        }
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ErrorLogger));
            this.PrintGraphicControl = new System.Drawing.Printing.PrintDocument();
            this.cmdPrintGraphic = new System.Windows.Forms.Button();
            this.GetGraphic = new System.Windows.Forms.OpenFileDialog();
            this.GraphicPrintBox = new System.Windows.Forms.GroupBox();
            this.picErrorImage = new System.Windows.Forms.PictureBox();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdPrintText = new System.Windows.Forms.Button();
            this.cmdPageSetup = new System.Windows.Forms.Button();
            this.cmdPreview = new System.Windows.Forms.Button();
            this.cmdFontSet = new System.Windows.Forms.Button();
            this.txtTextToPrint = new System.Windows.Forms.TextBox();
            this.FontPick = new System.Windows.Forms.FontDialog();
            this.PrintTextControl = new System.Drawing.Printing.PrintDocument();
            this.PreviewPrint = new System.Windows.Forms.PrintPreviewDialog();
            this.SetupPage = new System.Windows.Forms.PageSetupDialog();
            this.cmdClose = new System.Windows.Forms.Button();
            this.PrintWin = new System.Windows.Forms.PrintDialog();
            this.cmdEmail = new System.Windows.Forms.Button();
            this.cmdPrintAll = new System.Windows.Forms.Button();
            this.cmdSend = new System.Windows.Forms.Button();
            this.GraphicPrintBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.picErrorImage).BeginInit();
            this.GroupBox1.SuspendLayout();
            this.SuspendLayout();
            this.PrintGraphicControl.DocumentName = "Error Logger";
            this.cmdPrintGraphic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.cmdPrintGraphic.Location = new System.Drawing.Point(229, 294);
            this.cmdPrintGraphic.Name = "cmdPrintGraphic";
            this.cmdPrintGraphic.Size = new System.Drawing.Size(69, 25);
            this.cmdPrintGraphic.TabIndex = 1;
            this.cmdPrintGraphic.Text = "Print Me";
            this.cmdPrintGraphic.UseVisualStyleBackColor = true;
            this.cmdPrintGraphic.Click += this.cmdPrintGraphic_Click;
            this.GraphicPrintBox.Controls.Add(this.picErrorImage);
            this.GraphicPrintBox.Controls.Add(this.cmdPrintGraphic);
            this.GraphicPrintBox.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.GraphicPrintBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GraphicPrintBox.Location = new System.Drawing.Point(333, 4);
            this.GraphicPrintBox.Name = "GraphicPrintBox";
            this.GraphicPrintBox.Size = new System.Drawing.Size(309, 325);
            this.GraphicPrintBox.TabIndex = 2;
            this.GraphicPrintBox.TabStop = false;
            this.GraphicPrintBox.Text = "Graphics";
            this.picErrorImage.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.picErrorImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picErrorImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picErrorImage.Location = new System.Drawing.Point(6, 20);
            this.picErrorImage.Name = "picErrorImage";
            this.picErrorImage.Size = new System.Drawing.Size(292, 268);
            this.picErrorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picErrorImage.TabIndex = 9;
            this.picErrorImage.TabStop = false;
            this.GroupBox1.Controls.Add(this.cmdPrintText);
            this.GroupBox1.Controls.Add(this.cmdPageSetup);
            this.GroupBox1.Controls.Add(this.cmdPreview);
            this.GroupBox1.Controls.Add(this.cmdFontSet);
            this.GroupBox1.Controls.Add(this.txtTextToPrint);
            this.GroupBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.GroupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GroupBox1.Location = new System.Drawing.Point(8, 4);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(310, 325);
            this.GroupBox1.TabIndex = 3;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Error Report";
            this.cmdPrintText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.cmdPrintText.Location = new System.Drawing.Point(231, 294);
            this.cmdPrintText.Name = "cmdPrintText";
            this.cmdPrintText.Size = new System.Drawing.Size(69, 25);
            this.cmdPrintText.TabIndex = 7;
            this.cmdPrintText.Text = "Print Me";
            this.cmdPrintText.UseVisualStyleBackColor = true;
            this.cmdPrintText.Click += this.cmdPrintText_Click;
            this.cmdPageSetup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.cmdPageSetup.Location = new System.Drawing.Point(81, 294);
            this.cmdPageSetup.Name = "cmdPageSetup";
            this.cmdPageSetup.Size = new System.Drawing.Size(69, 25);
            this.cmdPageSetup.TabIndex = 4;
            this.cmdPageSetup.Text = "Setup";
            this.cmdPageSetup.UseVisualStyleBackColor = true;
            this.cmdPageSetup.Visible = false;
            this.cmdPageSetup.Click += this.cmdPageSetup_Click;
            this.cmdPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.cmdPreview.Location = new System.Drawing.Point(156, 294);
            this.cmdPreview.Name = "cmdPreview";
            this.cmdPreview.Size = new System.Drawing.Size(69, 25);
            this.cmdPreview.TabIndex = 3;
            this.cmdPreview.Text = "Preview";
            this.cmdPreview.UseVisualStyleBackColor = true;
            this.cmdPreview.Visible = false;
            this.cmdPreview.Click += this.cmdPreview_Click;
            this.cmdFontSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.cmdFontSet.Location = new System.Drawing.Point(6, 294);
            this.cmdFontSet.Name = "cmdFontSet";
            this.cmdFontSet.Size = new System.Drawing.Size(69, 25);
            this.cmdFontSet.TabIndex = 2;
            this.cmdFontSet.Text = "Font";
            this.cmdFontSet.UseVisualStyleBackColor = true;
            this.cmdFontSet.Visible = false;
            this.cmdFontSet.Click += this.cmdFontSet_Click;
            this.txtTextToPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.txtTextToPrint.Location = new System.Drawing.Point(8, 20);
            this.txtTextToPrint.Multiline = true;
            this.txtTextToPrint.Name = "txtTextToPrint";
            this.txtTextToPrint.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtTextToPrint.Size = new System.Drawing.Size(292, 268);
            this.txtTextToPrint.TabIndex = 0;
            this.FontPick.ShowColor = true;
            this.PrintTextControl.DocumentName = "Error Logger";
            this.PreviewPrint.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.PreviewPrint.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.PreviewPrint.ClientSize = new System.Drawing.Size(400, 300);
            this.PreviewPrint.Document = this.PrintTextControl;
            this.PreviewPrint.Enabled = true;
            this.PreviewPrint.Icon = (Icon)resources.GetObject("PreviewPrint.Icon");
            this.PreviewPrint.Name = "PreviewPrint";
            this.PreviewPrint.Visible = false;
            this.SetupPage.Document = this.PrintTextControl;
            this.cmdClose.Location = new System.Drawing.Point(562, 335);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(69, 25);
            this.cmdClose.TabIndex = 4;
            this.cmdClose.Text = "e&Xit";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += this.cmdClose_Click;
            this.PrintWin.Document = this.PrintTextControl;
            this.PrintWin.UseEXDialog = true;
            this.cmdEmail.Location = new System.Drawing.Point(487, 335);
            this.cmdEmail.Name = "cmdEmail";
            this.cmdEmail.Size = new System.Drawing.Size(69, 25);
            this.cmdEmail.TabIndex = 5;
            this.cmdEmail.Text = "&Email";
            this.cmdEmail.UseVisualStyleBackColor = true;
            this.cmdEmail.Click += this.cmdEmail_Click;
            this.cmdPrintAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.cmdPrintAll.Location = new System.Drawing.Point(412, 335);
            this.cmdPrintAll.Name = "cmdPrintAll";
            this.cmdPrintAll.Size = new System.Drawing.Size(69, 25);
            this.cmdPrintAll.TabIndex = 6;
            this.cmdPrintAll.Text = " Print &All";
            this.cmdPrintAll.UseVisualStyleBackColor = true;
            this.cmdPrintAll.Click += this.cmdPrintAll_Click;
            this.cmdSend.Enabled = false;
            this.cmdSend.Location = new System.Drawing.Point(333, 335);
            this.cmdSend.Name = "cmdSend";
            this.cmdSend.Size = new System.Drawing.Size(69, 25);
            this.cmdSend.TabIndex = 7;
            this.cmdSend.Text = "&Send";
            this.cmdSend.UseVisualStyleBackColor = true;
            this.cmdSend.Visible = false;
            this.cmdSend.Click += this.cmdSend_Click;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 358);
            this.ControlBox = false;
            this.Controls.Add(this.cmdSend);
            this.Controls.Add(this.cmdPrintAll);
            this.Controls.Add(this.cmdEmail);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.GraphicPrintBox);
            this.Name = "ErrorLogger";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += this.frmErrorLogger_Load;
            this.Text = "Error Report";
            this.GraphicPrintBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.picErrorImage).EndInit();
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
