/*
 * A fixed-size dialog with no control box, centred on screen, showing a title line, a folder line,
 * a detail message and a progress bar. Its public properties pass straight through to the labels'
 * Text and the bar's Minimum, Maximum and Value. Callers therefore drive it entirely by setting
 * those properties, and close it from code because it has no close button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Realtime.AutoCAD.Toolkit
{
	public class ProgressIndicatorForm : System.Windows.Forms.Form
	{
        #region Private Variables

        /// <summary> Required designer variable. </summary>

        private Label lblMessage;
        private ProgressBar pBar;
        private Label lblFolderName;
        private Label lblTitle;
        #endregion

		/// <summary>
		/// InitializeComponent creates the controls, and it must run before any property is used,
		/// since every property dereferences a control field.
		/// </summary>
		public ProgressIndicatorForm()
		{
			InitializeComponent();
		}
		
        #region Public Properties
        public string ProgressTitleMessage
        {
            get
            {
                return this.lblTitle.Text;
            }

            set
            {
                this.lblTitle.Text = value;
            }
        }

        public string ProgressDwgFolder
        {
            get
            {
                return this.lblFolderName.Text;
            }

            set
            {
                this.lblFolderName.Text = value;
            }
        }

        public string ProgressDetailMessage
        {
            get
            {
                return this.lblMessage.Text;
            }

            set
            {
                this.lblMessage.Text = value;
            }
        }

        public int ProgressMinValue
        {
            get
            {
                return this.pBar.Minimum;
            }

            set
            {
                // In WinForms, setting Minimum above Maximum also raises Maximum to match, and
                // Value is moved back into range.
                this.pBar.Minimum = value;
            }
        }

        public int ProgressMaxValue
        {
            get
            {
                return this.pBar.Maximum;
            }

            set
            {
                this.pBar.Maximum = value;
            }
        }

        public int ProgressValue
        {
            get
            {
                return this.pBar.Value;
            }

            set
            {
                // A value outside Minimum to Maximum throws ArgumentOutOfRangeException, so the
                // range must be set before the value.
                this.pBar.Value = value;
            }
        }
        #endregion

        /// <summary>
        /// The controls are stacked at y 9, 39, 69 and 99 in a 514 by 135 client area. The labels
        /// show placeholder text until their properties are set.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressIndicatorForm));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.lblFolderName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(35, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "label1";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(12, 69);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(35, 13);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "label2";
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(12, 99);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(490, 23);
            this.pBar.TabIndex = 2;
            // 
            // lblFolderName
            // 
            this.lblFolderName.AutoSize = true;
            this.lblFolderName.Location = new System.Drawing.Point(12, 39);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Size = new System.Drawing.Size(35, 13);
            this.lblFolderName.TabIndex = 3;
            this.lblFolderName.Text = "label1";
            // 
            // ProgressIndicatorForm
            // 
            this.ClientSize = new System.Drawing.Size(514, 135);
            this.ControlBox = false;
            this.Controls.Add(this.lblFolderName);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProgressIndicatorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        
	}
}
