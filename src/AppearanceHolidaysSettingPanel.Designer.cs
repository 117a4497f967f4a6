namespace TrayCalendar
{
    partial class AppearanceHolidaysSettingPanel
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
            this.jewishHolidaysCheckBox = new System.Windows.Forms.CheckBox();
            this.showJewishRoshHodeshCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // jewishHolidaysCheckBox
            // 
            this.jewishHolidaysCheckBox.AutoSize = true;
            this.jewishHolidaysCheckBox.Location = new System.Drawing.Point(3, 3);
            this.jewishHolidaysCheckBox.Name = "jewishHolidaysCheckBox";
            this.jewishHolidaysCheckBox.Size = new System.Drawing.Size(131, 17);
            this.jewishHolidaysCheckBox.TabIndex = 0;
            this.jewishHolidaysCheckBox.Text = "Show Jewish Holidays";
            this.jewishHolidaysCheckBox.UseVisualStyleBackColor = true;
            this.jewishHolidaysCheckBox.CheckedChanged += new System.EventHandler(this.jewishHolidaysCheckBox_CheckedChanged);
            // 
            // showJewishRoshHodeshCheckBox
            // 
            this.showJewishRoshHodeshCheckBox.AutoSize = true;
            this.showJewishRoshHodeshCheckBox.Location = new System.Drawing.Point(21, 26);
            this.showJewishRoshHodeshCheckBox.Name = "showJewishRoshHodeshCheckBox";
            this.showJewishRoshHodeshCheckBox.Size = new System.Drawing.Size(131, 17);
            this.showJewishRoshHodeshCheckBox.TabIndex = 1;
            this.showJewishRoshHodeshCheckBox.Text = "Show \"Rosh Hodesh\"";
            this.showJewishRoshHodeshCheckBox.UseVisualStyleBackColor = true;
            this.showJewishRoshHodeshCheckBox.CheckedChanged += new System.EventHandler(this.showJewishRoshHodeshCheckBox_CheckedChanged);
            // 
            // AppearanceHolidaysSettingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.showJewishRoshHodeshCheckBox);
            this.Controls.Add(this.jewishHolidaysCheckBox);
            this.Name = "AppearanceHolidaysSettingPanel";
            this.Size = new System.Drawing.Size(365, 257);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox jewishHolidaysCheckBox;
        private System.Windows.Forms.CheckBox showJewishRoshHodeshCheckBox;
    }
}
