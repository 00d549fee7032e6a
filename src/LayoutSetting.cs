/*
 * Modal dialog for editing the row and column counts of the PLU and group hotkey grids.
 * GetLayoutSetting clears a static flag, shows the single shared instance, and returns whether
 * Save changed any count. On load the four boxes are filled from SystemProperties. Save checks all
 * four boxes, writes them to the "LayoutSetting" profile section and, if any count differs,
 * updates SystemProperties and sets the flag. Texts are translated once, when the form is
 * constructed.
 */
using System;
using System.Windows.Forms;
using PrineVik.Core;
using PrineVik.Core.Services;
using PrineVik.UI;
using Wisdor.Windows.Controls;

namespace PrineVik
{
    public class LayoutSetting : FormEx
    {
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblColumn = new Wisdor.Windows.Controls.TitleLabel();
            this.lblRow = new Wisdor.Windows.Controls.TitleLabel();
            this.btnExit = new Wisdor.Windows.Controls.ImageButton();
            this.btnSave = new Wisdor.Windows.Controls.ImageButton();
            this.titleLabel1 = new Wisdor.Windows.Controls.TitleLabel();
            this.titleLabel2 = new Wisdor.Windows.Controls.TitleLabel();
            this.lblPluHotkey = new Wisdor.Windows.Controls.TitleLabel();
            this.lblGroupHotkey = new Wisdor.Windows.Controls.TitleLabel();
            this.titleLabel3 = new Wisdor.Windows.Controls.TitleLabel();
            this.tbxPluRow = new System.Windows.Forms.TextBox();
            this.tbxPluColumn = new System.Windows.Forms.TextBox();
            this.tbxGroupRow = new System.Windows.Forms.TextBox();
            this.tbxGroupColumn = new System.Windows.Forms.TextBox();
            this.panel1 = new Wisdor.Windows.Controls.BorderPanel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblColumn
            // 
            this.lblColumn.AutoArrange = true;
            this.lblColumn.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.lblColumn.BorderWidth = 0;
            this.lblColumn.Font = new System.Drawing.Font("宋体", 12F);
            this.lblColumn.Location = new System.Drawing.Point(253, 24);
            this.lblColumn.Name = "lblColumn";
            this.lblColumn.Size = new System.Drawing.Size(63, 25);
            this.lblColumn.TabIndex = 2;
            this.lblColumn.Text = "Column";
            this.lblColumn.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblColumn.Title = null;
            this.lblColumn.TitleAlignment = System.Drawing.StringAlignment.Near;
            this.lblColumn.TitleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblColumn.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.lblColumn.TitleWidth = 0;
            this.lblColumn.TypeGroup = null;
            this.lblColumn.TypeName = null;
            this.lblColumn.UseParentBackColor = true;
            this.lblColumn.UseThemeStyle = true;
            // 
            // lblRow
            // 
            this.lblRow.AutoArrange = true;
            this.lblRow.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.lblRow.BorderWidth = 0;
            this.lblRow.Font = new System.Drawing.Font("宋体", 12F);
            this.lblRow.Location = new System.Drawing.Point(153, 24);
            this.lblRow.Name = "lblRow";
            this.lblRow.Size = new System.Drawing.Size(41, 25);
            this.lblRow.TabIndex = 0;
            this.lblRow.Text = "Row";
            this.lblRow.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblRow.Title = null;
            this.lblRow.TitleAlignment = System.Drawing.StringAlignment.Near;
            this.lblRow.TitleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRow.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRow.TitleWidth = 0;
            this.lblRow.TypeGroup = null;
            this.lblRow.TypeName = null;
            this.lblRow.UseParentBackColor = true;
            this.lblRow.UseThemeStyle = true;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnExit.Annotation = null;
            this.btnExit.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnExit.AnnotationForeColor = System.Drawing.Color.FromArgb(0,0,0);
            this.btnExit.BorderWidth = 1;
            this.btnExit.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnExit.Function = null;
            this.btnExit.Image = null;
            this.btnExit.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Bottom;
            this.btnExit.Location = new System.Drawing.Point(282, 270);
            this.btnExit.Name = "btnExit";
            this.btnExit.Padding = new System.Windows.Forms.Padding(4);
            this.btnExit.Size = new System.Drawing.Size(115, 60);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "Cancel";
            this.btnExit.TypeGroup = null;
            this.btnExit.TypeName = null;
            this.btnExit.UseThemeStyle = true;
            this.btnExit.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Alteration;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnSave.Annotation = null;
            this.btnSave.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnSave.AnnotationForeColor = System.Drawing.Color.FromArgb(0,0,0);
            this.btnSave.BorderWidth = 1;
            this.btnSave.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnSave.Function = null;
            this.btnSave.Image = null;
            this.btnSave.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Bottom;
            this.btnSave.Location = new System.Drawing.Point(123, 270);
            this.btnSave.Name = "btnSave";
            this.btnSave.Padding = new System.Windows.Forms.Padding(4);
            this.btnSave.Size = new System.Drawing.Size(115, 60);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.TypeGroup = null;
            this.btnSave.TypeName = null;
            this.btnSave.UseThemeStyle = true;
            this.btnSave.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Alteration;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // titleLabel1
            // 
            this.titleLabel1.AutoArrange = true;
            this.titleLabel1.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.titleLabel1.BorderWidth = 0;
            this.titleLabel1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.titleLabel1.Location = new System.Drawing.Point(221, 70);
            this.titleLabel1.Name = "titleLabel1";
            this.titleLabel1.Size = new System.Drawing.Size(18, 12);
            this.titleLabel1.TabIndex = 8;
            this.titleLabel1.Text = "×";
            this.titleLabel1.TextAlignment = System.Drawing.StringAlignment.Near;
            this.titleLabel1.Title = null;
            this.titleLabel1.TitleAlignment = System.Drawing.StringAlignment.Near;
            this.titleLabel1.TitleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.titleLabel1.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel1.TitleWidth = 0;
            this.titleLabel1.TypeGroup = null;
            this.titleLabel1.TypeName = null;
            this.titleLabel1.UseParentBackColor = true;
            this.titleLabel1.UseThemeStyle = true;
            // 
            // titleLabel2
            // 
            this.titleLabel2.AutoArrange = true;
            this.titleLabel2.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.titleLabel2.BorderWidth = 0;
            this.titleLabel2.Font = new System.Drawing.Font("宋体", 9F);
            this.titleLabel2.Location = new System.Drawing.Point(221, 125);
            this.titleLabel2.Name = "titleLabel2";
            this.titleLabel2.Size = new System.Drawing.Size(18, 12);
            this.titleLabel2.TabIndex = 9;
            this.titleLabel2.Text = "×";
            this.titleLabel2.TextAlignment = System.Drawing.StringAlignment.Near;
            this.titleLabel2.Title = null;
            this.titleLabel2.TitleAlignment = System.Drawing.StringAlignment.Near;
            this.titleLabel2.TitleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.titleLabel2.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel2.TitleWidth = 0;
            this.titleLabel2.TypeGroup = null;
            this.titleLabel2.TypeName = null;
            this.titleLabel2.UseParentBackColor = true;
            this.titleLabel2.UseThemeStyle = true;
            // 
            // lblPluHotkey
            // 
            this.lblPluHotkey.AutoArrange = true;
            this.lblPluHotkey.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.lblPluHotkey.BorderWidth = 0;
            this.lblPluHotkey.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPluHotkey.Location = new System.Drawing.Point(30, 64);
            this.lblPluHotkey.Name = "lblPluHotkey";
            this.lblPluHotkey.Size = new System.Drawing.Size(117, 25);
            this.lblPluHotkey.TabIndex = 10;
            this.lblPluHotkey.Text = "Plu Hotkey";
            this.lblPluHotkey.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblPluHotkey.Title = null;
            this.lblPluHotkey.TitleAlignment = System.Drawing.StringAlignment.Near;
            this.lblPluHotkey.TitleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPluHotkey.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPluHotkey.TitleWidth = 0;
            this.lblPluHotkey.TypeGroup = null;
            this.lblPluHotkey.TypeName = null;
            this.lblPluHotkey.UseParentBackColor = true;
            this.lblPluHotkey.UseThemeStyle = true;
            // 
            // lblGroupHotkey
            // 
            this.lblGroupHotkey.AutoArrange = true;
            this.lblGroupHotkey.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.lblGroupHotkey.BorderWidth = 0;
            this.lblGroupHotkey.Font = new System.Drawing.Font("宋体", 12F);
            this.lblGroupHotkey.Location = new System.Drawing.Point(30, 119);
            this.lblGroupHotkey.Name = "lblGroupHotkey";
            this.lblGroupHotkey.Size = new System.Drawing.Size(117, 25);
            this.lblGroupHotkey.TabIndex = 11;
            this.lblGroupHotkey.Text = "Group Hotkey";
            this.lblGroupHotkey.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblGroupHotkey.Title = null;
            this.lblGroupHotkey.TitleAlignment = System.Drawing.StringAlignment.Near;
            this.lblGroupHotkey.TitleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblGroupHotkey.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.lblGroupHotkey.TitleWidth = 0;
            this.lblGroupHotkey.TypeGroup = null;
            this.lblGroupHotkey.TypeName = null;
            this.lblGroupHotkey.UseParentBackColor = true;
            this.lblGroupHotkey.UseThemeStyle = true;
            // 
            // titleLabel3
            // 
            this.titleLabel3.AutoArrange = true;
            this.titleLabel3.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.titleLabel3.BorderWidth = 0;
            this.titleLabel3.Font = new System.Drawing.Font("宋体", 9F);
            this.titleLabel3.Location = new System.Drawing.Point(221, 30);
            this.titleLabel3.Name = "titleLabel3";
            this.titleLabel3.Size = new System.Drawing.Size(18, 12);
            this.titleLabel3.TabIndex = 12;
            this.titleLabel3.Text = "×";
            this.titleLabel3.TextAlignment = System.Drawing.StringAlignment.Near;
            this.titleLabel3.Title = null;
            this.titleLabel3.TitleAlignment = System.Drawing.StringAlignment.Near;
            this.titleLabel3.TitleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.titleLabel3.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel3.TitleWidth = 0;
            this.titleLabel3.TypeGroup = null;
            this.titleLabel3.TypeName = null;
            this.titleLabel3.UseParentBackColor = true;
            this.titleLabel3.UseThemeStyle = true;
            // 
            // tbxPluRow
            // 
            this.tbxPluRow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxPluRow.Location = new System.Drawing.Point(153, 66);
            this.tbxPluRow.Name = "tbxPluRow";
            this.tbxPluRow.Size = new System.Drawing.Size(51, 21);
            this.tbxPluRow.TabIndex = 13;
            // 
            // tbxPluColumn
            // 
            this.tbxPluColumn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxPluColumn.Location = new System.Drawing.Point(253, 66);
            this.tbxPluColumn.Name = "tbxPluColumn";
            this.tbxPluColumn.Size = new System.Drawing.Size(51, 21);
            this.tbxPluColumn.TabIndex = 14;
            this.tbxPluColumn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(tbxPluColumn_KeyPress);
            // 
            // tbxGroupRow
            // 
            this.tbxGroupRow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxGroupRow.Location = new System.Drawing.Point(153, 121);
            this.tbxGroupRow.Name = "tbxGroupRow";
            this.tbxGroupRow.Size = new System.Drawing.Size(51, 21);
            this.tbxGroupRow.TabIndex = 15;
            // 
            // tbxGroupColumn
            // 
            this.tbxGroupColumn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxGroupColumn.Location = new System.Drawing.Point(253, 121);
            this.tbxGroupColumn.Name = "tbxGroupColumn";
            this.tbxGroupColumn.Size = new System.Drawing.Size(51, 21);
            this.tbxGroupColumn.TabIndex = 16;
            // 
            // panel1
            // 
            this.panel1.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.BorderWidth = 2;
            this.panel1.Controls.Add(this.tbxGroupColumn);
            this.panel1.Controls.Add(this.lblRow);
            this.panel1.Controls.Add(this.tbxGroupRow);
            this.panel1.Controls.Add(this.lblColumn);
            this.panel1.Controls.Add(this.tbxPluColumn);
            this.panel1.Controls.Add(this.titleLabel1);
            this.panel1.Controls.Add(this.tbxPluRow);
            this.panel1.Controls.Add(this.titleLabel2);
            this.panel1.Controls.Add(this.titleLabel3);
            this.panel1.Controls.Add(this.lblPluHotkey);
            this.panel1.Controls.Add(this.lblGroupHotkey);
            this.panel1.Image = null;
            this.panel1.Location = new System.Drawing.Point(14, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 185);
            this.panel1.TabIndex = 6;
            this.panel1.Title = null;
            this.panel1.TitleFont = new System.Drawing.Font("Arial", 10F);
            this.panel1.TitleForeColor = System.Drawing.Color.Black;
            this.panel1.TypeGroup = null;
            this.panel1.TypeName = null;
            this.panel1.UseThemeStyle = true;
            // 
            // LayoutSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 342);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnExit);
            this.Name = "LayoutSetting";
            this.ShowDialogBorder = true;
            this.Text = "布局设置";
            this.Load += new System.EventHandler(LayoutSetting_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Wisdor.Windows.Controls.ImageButton btnExit;
        private Wisdor.Windows.Controls.ImageButton btnSave;
        private Wisdor.Windows.Controls.TitleLabel lblColumn;
        private Wisdor.Windows.Controls.TitleLabel lblRow;
        private Wisdor.Windows.Controls.TitleLabel titleLabel1;
        private Wisdor.Windows.Controls.TitleLabel titleLabel2;
        private Wisdor.Windows.Controls.TitleLabel lblGroupHotkey;
        private Wisdor.Windows.Controls.TitleLabel lblPluHotkey;
        private Wisdor.Windows.Controls.TitleLabel titleLabel3;
        private System.Windows.Forms.TextBox tbxPluRow;
        private System.Windows.Forms.TextBox tbxGroupColumn;
        private System.Windows.Forms.TextBox tbxGroupRow;
        private System.Windows.Forms.TextBox tbxPluColumn;
        private BorderPanel panel1;
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards. Close on a form shown with
        /// ShowDialog hides it rather than disposing it, so the same form can be shown again.
        /// </summary>
        private static LayoutSetting instance;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first so that the controls exist before centering, theming
        /// and translation touch them.
        /// </summary>
        public LayoutSetting()
        {
            InitializeComponent();
            UIUtility.CenterScreen(this);
            ThemeService.ApplyTheme(this);
            ReadTrans();
        }

        private void ReadTrans()
        {
            Text = SystemProperties.TranslateData["Layout Settings"];
            lblRow.Text = SystemProperties.TranslateData["Row"];
            lblColumn.Text = SystemProperties.TranslateData["Column"];
            lblPluHotkey.Text = SystemProperties.TranslateData["PLU hotkey"];
            lblGroupHotkey.Text = SystemProperties.TranslateData["Group hotkey"];
            btnSave.Text = SystemProperties.TranslateData["Save"];
            btnExit.Text = SystemProperties.TranslateData["Exit_dll"];
        }

        public static LayoutSetting GetInstance()
        {
            if (instance == null)
            {
                instance = new LayoutSetting();
            }
            return instance;
        }

        /// <summary>
        /// Reset on each GetLayoutSetting call and set only by a Save that changed a count. After
        /// several saves in one showing it stays true.
        /// </summary>
        private static bool isModify = false;
        public static bool GetLayoutSetting()
        {
            isModify = false;
            // ShowDialog blocks until the dialog closes, so the flag returned reflects only this
            // showing.
            GetInstance().ShowDialog();
            return isModify;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Each count must be a whole number from 1 to 32767 (Int16); otherwise a warning is
            // shown and nothing is written or changed.
            short count;
            // Every box is checked before anything is written, so a single bad box stops the whole
            // save.
            foreach (TextBox box in new TextBox[] { tbxPluRow, tbxPluColumn, tbxGroupRow, tbxGroupColumn })
            {
                if (!short.TryParse(box.Text.Trim(), out count) || count <= 0)
                {
                    DialogBox.Show(SystemProperties.TranslateData["Input int num"], SystemProperties.TranslateData["Warn"]);
                    return;
                }
            }
            // The profile is written on every valid Save, even when no count differs from the
            // current one.
            ProfileService.SetValue("LayoutSetting", "PluRow", tbxPluRow.Text.Trim());
            ProfileService.SetValue("LayoutSetting", "PluColumn", tbxPluColumn.Text.Trim());
            ProfileService.SetValue("LayoutSetting", "GroupRow", tbxGroupRow.Text.Trim());
            ProfileService.SetValue("LayoutSetting", "GroupColumn", tbxGroupColumn.Text.Trim());
            // The || chain stops at the first count that differs.
            if (ModifyLayout(SystemProperties.PluRowCnt, tbxPluRow.Text) || ModifyLayout(SystemProperties.PluColumnCnt, tbxPluColumn.Text) || ModifyLayout(SystemProperties.GroupRowCnt, tbxGroupRow.Text) || ModifyLayout(SystemProperties.GroupColumnCnt, tbxGroupColumn.Text))
            {
                // All four counts are reassigned once any one differs. For example, with a current
                // layout of 4×6 and boxes holding 4 and 8, the row check is false, the column
                // check is true, and all four values are set.
                SystemProperties.PluRowCnt = Convert.ToInt16(tbxPluRow.Text);
                SystemProperties.PluColumnCnt = Convert.ToInt16(tbxPluColumn.Text);
                SystemProperties.GroupRowCnt = Convert.ToInt16(tbxGroupRow.Text);
                SystemProperties.GroupColumnCnt = Convert.ToInt16(tbxGroupColumn.Text);
                isModify = true;

                DialogBox.Show(SystemProperties.TranslateData["Layout settings success"], SystemProperties.TranslateData["Tips"]);
            }
        }

        /// <summary>
        /// Returns true when the stored count differs from the box's number. btnSave_Click has
        /// already checked that the text parses as a short, so the conversion is in range. For
        /// example, 5 against " 5" returns false, because surrounding spaces are accepted.
        /// </summary>
        private bool ModifyLayout(int fromValue, string toValue)
        {
            if (fromValue != Convert.ToInt32(toValue))
                return true;
            return false;
        }

        private void LayoutSetting_Load(object sender, EventArgs e)
        {
            // Load is raised only before this instance is first shown. On later showings of the
            // reused form, the boxes keep whatever text they last had.
            tbxPluRow.Text = SystemProperties.PluRowCnt.ToString();
            tbxPluColumn.Text = SystemProperties.PluColumnCnt.ToString();
            tbxGroupRow.Text = SystemProperties.GroupRowCnt.ToString();
            tbxGroupColumn.Text = SystemProperties.GroupColumnCnt.ToString();
        }

        /// <summary>
        /// Only the PLU column box has this handler. Backspace (8) is let through, and any other
        /// key that is not a single digit shows a warning and is not entered.
        /// </summary>
        private void tbxPluColumn_KeyPress(object sender, KeyPressEventArgs e)
        {
            Int32 i = 0;
            try
            {
                if(e.KeyChar == 8)
                    return;

                // Converting the one-character string throws for anything but a digit, such as 'a'
                // or '-'. That sends control to the catch block.
                i = Convert.ToInt32(e.KeyChar.ToString());
            }
            catch
            {
                // Marking the key as handled keeps the character out of the box.
                e.Handled = true;
                DialogBox.Show(SystemProperties.TranslateData["Input int num"],SystemProperties.TranslateData["Warn"]);
            }

        }
    }
}
