namespace TrayCalendar
{
    partial class EnvironmentStartupSettingPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.autoStartCheckBox = new System.Windows.Forms.CheckBox();
            this.minimizedStartupCheckBox = new System.Windows.Forms.CheckBox();
            this.notifyCheckBox = new System.Windows.Forms.CheckBox();
            this.checkForUpdateCheckBox = new System.Windows.Forms.CheckBox();
            this.checkForUpdateButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // autoStartCheckBox
            // 
            this.autoStartCheckBox.AutoSize = true;
            this.autoStartCheckBox.Location = new System.Drawing.Point(4, 4);
            this.autoStartCheckBox.Name = "autoStartCheckBox";
            this.autoStartCheckBox.Size = new System.Drawing.Size(216, 17);
            this.autoStartCheckBox.TabIndex = 0;
            this.autoStartCheckBox.Text = "Automaticly startup when windows starts";
            this.autoStartCheckBox.UseVisualStyleBackColor = true;
            this.autoStartCheckBox.CheckedChanged += new System.EventHandler(this.autoStartCheckBox_CheckedChanged);
            // 
            // minimizedStartupCheckBox
            // 
            this.minimizedStartupCheckBox.AutoSize = true;
            this.minimizedStartupCheckBox.Location = new System.Drawing.Point(4, 28);
            this.minimizedStartupCheckBox.Name = "minimizedStartupCheckBox";
            this.minimizedStartupCheckBox.Size = new System.Drawing.Size(108, 17);
            this.minimizedStartupCheckBox.TabIndex = 1;
            this.minimizedStartupCheckBox.Text = "Startup minimized";
            this.minimizedStartupCheckBox.UseVisualStyleBackColor = true;
            this.minimizedStartupCheckBox.CheckedChanged += new System.EventHandler(this.minimizedStartupCheckBox_CheckedChanged);
            // 
            // notifyCheckBox
            // 
            this.notifyCheckBox.AutoSize = true;
            this.notifyCheckBox.Location = new System.Drawing.Point(4, 52);
            this.notifyCheckBox.Name = "notifyCheckBox";
            this.notifyCheckBox.Size = new System.Drawing.Size(165, 17);
            this.notifyCheckBox.TabIndex = 2;
            this.notifyCheckBox.Text = "Notfy on events when startup";
            this.notifyCheckBox.UseVisualStyleBackColor = true;
            this.notifyCheckBox.CheckedChanged += new System.EventHandler(this.notifyCheckBox_CheckedChanged);
            // 
            // checkForUpdateCheckBox
            // 
            this.checkForUpdateCheckBox.AutoSize = true;
            this.checkForUpdateCheckBox.Location = new System.Drawing.Point(4, 75);
            this.checkForUpdateCheckBox.Name = "checkForUpdateCheckBox";
            this.checkForUpdateCheckBox.Size = new System.Drawing.Size(132, 17);
            this.checkForUpdateCheckBox.TabIndex = 3;
            this.checkForUpdateCheckBox.Text = "Check for new version";
            this.checkForUpdateCheckBox.UseVisualStyleBackColor = true;
            this.checkForUpdateCheckBox.CheckedChanged += new System.EventHandler(this.checkForUpdateCheckBox_CheckedChanged);
            // 
            // checkForUpdateButton
            // 
            this.checkForUpdateButton.Location = new System.Drawing.Point(242, 72);
            this.checkForUpdateButton.Name = "checkForUpdateButton";
            this.checkForUpdateButton.Size = new System.Drawing.Size(75, 23);
            this.checkForUpdateButton.TabIndex = 4;
            this.checkForUpdateButton.Text = "Check Now";
            this.checkForUpdateButton.UseVisualStyleBackColor = true;
            this.checkForUpdateButton.Click += new System.EventHandler(this.checkForUpdateButton_Click);
            // 
            // EnvironmentStartupSettingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkForUpdateButton);
            this.Controls.Add(this.checkForUpdateCheckBox);
            this.Controls.Add(this.notifyCheckBox);
            this.Controls.Add(this.minimizedStartupCheckBox);
            this.Controls.Add(this.autoStartCheckBox);
            this.Name = "EnvironmentStartupSettingPanel";
            this.Size = new System.Drawing.Size(373, 327);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox autoStartCheckBox;
        private System.Windows.Forms.CheckBox minimizedStartupCheckBox;
        private System.Windows.Forms.CheckBox notifyCheckBox;
        private System.Windows.Forms.CheckBox checkForUpdateCheckBox;
        private System.Windows.Forms.Button checkForUpdateButton;
    }
}
