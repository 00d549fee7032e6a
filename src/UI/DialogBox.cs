/*
 * A themed modal message box with countdown support, used through static Show overloads. Every
 * overload configures one shared dialog returned by GetInstance: it sets the message, caption and
 * button set, then calls ShowDialog and returns the result. InitButton rebuilds the buttons in the
 * button panel, records which set is active, and calls AdjustContentHeight to size the text label
 * and the form to the message. Click handlers and key shortcuts turn the active set into a
 * DialogResult. A nonzero CountDown starts a one-second timer that closes the dialog with
 * defaultDialogResult when it reaches zero, and Closing resets CountDown to zero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Wisdor.Windows.Controls;
using PrineVik.Core;

namespace PrineVik.UI
{
    /// <summary>
    /// DialogBox
    /// </summary>
    public class DialogBox : FormEx
    {
        #region Members

        /// <summary>
        /// 提示框信息标签
        /// </summary>
        private Wisdor.Windows.Controls.GradientLabel lblContent;
        /// <summary>
        /// 提示框按鈕面板
        /// </summary>
        private Panel pnlButton;
        /// <summary>
        /// 按钮文字字体
        /// </summary>
        private static System.Drawing.Font buttonFont = new System.Drawing.Font(Core.Services.ThemeService.Theme.FontName, 9, FontStyle.Bold);

        /// <summary>
        /// 提示框信息
        /// </summary>
        private string sInfo;
        /// <summary>
        /// The single dialog reused by every static Show call; it is created on the first
        /// GetInstance call and then handed out again each time.
        /// </summary>
        private static DialogBox instance;
        /// <summary>
        /// Lock object used by GetInstance so that two threads making the first call at once cannot
        /// each create a dialog.
        /// </summary>
        private static object lockHelper = new object();

        #endregion

        protected override void Dispose(bool disposing)
        {
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblContent = new Wisdor.Windows.Controls.GradientLabel();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.lblCountDown = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // lblContent
            // 
            this.lblContent.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(112)))), ((int)(((byte)(131)))));
            this.lblContent.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblContent.Location = new System.Drawing.Point(15, 60);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(410, 86);
            this.lblContent.TabIndex = 20;
            this.lblContent.TabStop = false;
            this.lblContent.TextAlign = System.Drawing.StringAlignment.Center;
            // 
            // pnlButton
            // 
            this.pnlButton.Location = new System.Drawing.Point(15, 154);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(410, 54);
            // 
            // lblCountDown
            // 
            this.lblCountDown.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
            this.lblCountDown.Location = new System.Drawing.Point(371, 17);
            this.lblCountDown.Name = "lblCountDown";
            this.lblCountDown.Size = new System.Drawing.Size(54, 30);
            this.lblCountDown.Text = "15";
            this.lblCountDown.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCountDown.Visible = false;
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // DialogBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(440, 220);
            this.ControlBox = false;
            this.Controls.Add(this.lblCountDown);
            this.Controls.Add(this.pnlButton);
            this.Controls.Add(this.lblContent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "DialogBox";
            this.ShowDialogBorder = true;
            this.Text = "Dialog";
            this.Load += new System.EventHandler(this.DialogForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DialogBox_Paint);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DialogBox_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DialogForm_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The button set last passed to InitButton; okButton_Click, noButton_Click and
        /// cancelButton_Click read it to decide which DialogResult to set.
        /// </summary>
        private MessageBoxButtons messageBoxButtons = MessageBoxButtons.OKCancel;

        private delegate DialogResult ShowDelegate1(string text, string caption, MessageBoxButtons buttons);

        /// <summary>
        /// Custom label for the first YesNoCancel button; when it is null or empty, InitButton uses
        /// the translated "Yes" text instead.
        /// </summary>
        private string buttonText1 = string.Empty;

        private delegate DialogResult ShowDelegate2(string text, string caption, string buttonText1, string buttonText2, string buttonText3);

        private string buttonText2 = string.Empty;
        private string buttonText3 = string.Empty;

        /// <summary>
        /// Seconds left before the dialog closes by itself; zero means no countdown is running.
        /// </summary>
        private int countDown = 0;

        /// <summary>
        /// 倒计时设置属性，等于0是不启用
        /// </summary>
        public int CountDown
        {
            get { return countDown; }

            set
            {
                countDown = value;
                // The label text is updated on every change, including zero, although the label is
                // hidden in that case.
                this.lblCountDown.Text = countDown.ToString();

                // Zero stops the timer and hides the label; DialogBox_Closing relies on this
                // branch to end any countdown.
                if (countDown == 0)
                {
                    this.timer.Enabled = false;
                    this.lblCountDown.Visible = false;
                }
                else
                {
                    // The timer is switched on only when it is off, so a decrement from timer_Tick
                    // leaves the running timer untouched.
                    if (!this.timer.Enabled)
                        this.timer.Enabled = true;
                    this.lblCountDown.Visible = true;
                }
            }
        }

        private Label lblCountDown;


        /// <summary>
        /// Fires every 1000 ms (Interval set in InitializeComponent); each tick takes one second
        /// off CountDown.
        /// </summary>
        private System.Windows.Forms.Timer timer;


        /// <summary>
        /// DialogBox
        /// </summary>
        public DialogBox()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.Font = new Font("Arial", 16, FontStyle.Regular);

            foreach (Control control in Controls)
                Controls.SetChildIndex(control, 0);

            // Theming runs before the two measurements below, so they use the themed layout.
            Core.Services.ThemeService.ApplyTheme(this);
            // With the designer size this is 86 px; AdjustContentHeight never makes the label
            // shorter than this.
            normalContentHeight = this.lblContent.Height;
            // With the designer values this is 154 - (60 + 86) = 8 px; AdjustContentHeight uses it
            // as the gap above and below the button panel.
            pnlButtonMargin = pnlButton.Top - lblContent.Bottom;
        }

        /// <summary>
        /// 设置提示框信息
        /// </summary>
        public string Message
        {
            get { return sInfo; }
            set
            {
                sInfo = value;
                // Setting the text does not resize anything; the label and form are resized only
                // when InitButton calls AdjustContentHeight.
                this.lblContent.Text = sInfo;
            }
        }

        /// <summary>
        /// 展示“提示信息”提示框，包含唯一“确认”按钮
        /// </summary>
        /// <param name="message">提示框显示內容</param>
        /// <returns></returns>
        public static DialogResult Show(string message)
        {
            // Uses the caption "Info" and a single OK button.
            return Show(message, "Info");
        }

        /// <summary>
        /// 展示指定标题的提示框，包含唯一“确认”按钮
        /// </summary>
        /// <param name="message">提示框显示內容</param>
        /// <param name="caption">标题</param>
        /// <returns></returns>
        public static DialogResult Show(string message, string caption)
        {
            return Show(message, caption, MessageBoxButtons.OK);
        }

        /// <summary>
        /// 展示指定标题的提示框，包含多个按钮
        /// </summary>
        /// <param name="text">提示框显示內容</param>
        /// <param name="caption">标题</param>
        /// <param name="buttons">按钮组合</param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            // A countdown of 0 keeps the timer off, so the default result passed here is never
            // used.
            return Show(text, caption, buttons, 0, DialogResult.OK);
        }

        /// <summary>
        /// 展示指定标题的提示框，包含多个按钮
        /// </summary>
        /// <param name="text">提示框显示內容</param>
        /// <param name="caption">标题</param>
        /// <param name="buttons">按钮组合</param>
        /// <param name="countDown">倒计时时间</param>
        /// <param name="defaultDialogResult">倒计时自动隐藏时的返回值</param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, int countDown, DialogResult defaultDialogResult)
        {
            // Each GetInstance call returns the same object, so these assignments all configure
            // the one shared dialog before it is shown. Custom labels of an earlier call are
            // dropped, so YesNoCancel shows the translated texts.
            GetInstance().Message = text;
            // The caption goes into the form's Text property.
            GetInstance().Text = caption;
            GetInstance().buttonText1 = GetInstance().buttonText2 = GetInstance().buttonText3 = null;
            // Must run after Message is set, because AdjustContentHeight measures the current
            // Message to size the label.
            GetInstance().InitButton(buttons);
            // Runs after the buttons are built; a nonzero value starts the timer before the modal
            // loop begins.
            GetInstance().CountDown = countDown;
            // The value ShowDialog returns if the countdown reaches zero before a button is
            // chosen.
            GetInstance().defaultDialogResult = defaultDialogResult;

            // Blocks until a handler sets DialogResult or closes the form, then returns that
            // result.
            return GetInstance().ShowDialog();
        }

        /// <summary>
        /// 展示指定标题的提示框，包含多个按钮，YesNoCancel
        /// </summary>
        /// <param name="text">提示框显示內容</param>
        /// <param name="caption">标题</param>
        /// <param name="buttonText1">按钮1的文字</param>
        /// <param name="buttonText2">按钮2的文字</param>
        /// <param name="buttonText3">按钮3的文字</param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption,
            string buttonText1, string buttonText2, string buttonText3)
        {
            // This overload never sets CountDown; because Closing resets it to 0 after each show,
            // no countdown runs here.
            GetInstance().Message = text;
            GetInstance().Text = caption;
            // These custom labels stay on the shared instance until another overload clears them.
            GetInstance().buttonText1 = buttonText1;
            GetInstance().buttonText2 = buttonText2;
            GetInstance().buttonText3 = buttonText3;
            // YesNoCancel is the only case in InitButton that reads the three custom labels set
            // just above.
            GetInstance().InitButton(MessageBoxButtons.YesNoCancel);

            return GetInstance().ShowDialog();
        }


        /// <summary>
        /// 显示倒计时的提示框
        /// </summary>
        /// <param name="text">提示框显示內容</param>
        /// <param name="caption">标题</param>
        public static DialogResult ShowWithCountDown(string text, string caption)
        {
            // One OK button; when the countdown expires, the result is OK.
            return ShowWithCountDown(text, caption, MessageBoxButtons.OK, DialogResult.OK);
        }

        /// <summary>
        /// 显示倒计时的提示框
        /// </summary>
        /// <param name="text">提示框显示內容</param>
        /// <param name="caption">标题</param>
        /// <param name="buttons">按钮组合</param>
        /// <param name="defaultDialogResult">倒计时自动隐藏时的返回值</param>
        /// <returns></returns>
        public static DialogResult ShowWithCountDown(string text, string caption, MessageBoxButtons buttons, DialogResult defaultDialogResult)
        {
            // A fixed 15 seconds, which matches the designer's initial "15" in lblCountDown.
            return Show(text, caption, buttons, 15, defaultDialogResult);
        }

        /// <summary>
        /// prepare the dialog box button
        /// </summary>
        /// <param name="buttons">MessageBoxButtons</param>
        /// <remarks>
        /// 当平面板时，windows 渐变控件按纽，在MessageBox.Show没有动态显示确定和取消按纽原因是调用MessageBox.Show
        /// 前必须先申明btnl,btn2,btn3并设置相应屬性。
        /// </remarks>
        private void InitButton(MessageBoxButtons buttons)
        {
            // Add new controls
            messageBoxButtons = buttons;
            // Old buttons are released before rebuilding, so each call shows only the buttons for
            // the requested set.
            for (int i = pnlButton.Controls.Count - 1; i >= 0; i--) pnlButton.Controls[i].Dispose();
            pnlButton.Controls.Clear();

            // The first button is created before the switch, and each case creates any further
            // ones. A button set with no case here leaves this button without a parent, so the
            // panel stays empty.
            ImageButton button = NewButton();
            // Side margin inside the panel; with the 410 px panel, controlWidth is 410 - 40 = 370.
            int left = 20;
            int controlWidth = pnlButton.Width - 2 * left;

            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    // The single button is centred: 20 + (370 - 90) / 2 = 160.
                    button.Location = new System.Drawing.Point(left + (controlWidth - button.Width) / 2, 0);
                    button.Text = SystemProperties.TranslateData["OK"];
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Parent = pnlButton;
                    button.Font = buttonFont;
                    button.Name = "OK";
                    Core.Services.ThemeService.Theme.ApplyButtonStyle(button, SystemProperties.TranslateData["OK"]);
                    button.Click += new EventHandler(this.okButton_Click);
                    break;

                case MessageBoxButtons.OKCancel:
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    // Two 185 px slots; the first button sits at 20 + (185 - 90) / 2 = 67.
                    button.Location = new System.Drawing.Point(left + (controlWidth / 2 - button.Width) / 2, 0);
                    button.Text = SystemProperties.TranslateData["OK"];
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Font = buttonFont;
                    button.Name = "OK";
                    Core.Services.ThemeService.Theme.ApplyButtonStyle(button, SystemProperties.TranslateData["OK"]);
                    button.Parent = pnlButton;
                    button.Click += new EventHandler(this.okButton_Click);

                    button = NewButton();
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    // The second slot starts at 20 + 185, so this button sits at 205 + 47 = 252.
                    button.Location = new System.Drawing.Point(left + controlWidth / 2 + (controlWidth / 2 - button.Width) / 2, 0);
                    button.Text = SystemProperties.TranslateData["Cancel_dll"];
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Font = buttonFont;
                    Core.Services.ThemeService.Theme.ApplyButtonStyle(button, SystemProperties.TranslateData["Cancel_dll"]);
                    button.Parent = pnlButton;
                    // Names "OK", "NO" and "Cancel" are what button_KeyDown switches on when Enter
                    // is pressed, so they tie each button to its handler.
                    button.Name = "Cancel";
                    button.Click += new EventHandler(this.cancelButton_Click);
                    break;

                case MessageBoxButtons.YesNo:
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    button.Location = new System.Drawing.Point(left + (controlWidth / 2 - button.Width) / 2, 0);
                    button.Text = SystemProperties.TranslateData["Yes"];
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Font = buttonFont;
                    Core.Services.ThemeService.Theme.ApplyButtonStyle(button, SystemProperties.TranslateData["Yes"]);
                    button.Parent = pnlButton;
                    button.Name = "OK";
                    button.Click += new EventHandler(this.okButton_Click);

                    button = NewButton();
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    button.Location = new System.Drawing.Point(left + controlWidth / 2 + (controlWidth / 2 - button.Width) / 2, 0);
                    button.Text = SystemProperties.TranslateData["No"];
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Font = buttonFont;
                    Core.Services.ThemeService.Theme.ApplyButtonStyle(button, SystemProperties.TranslateData["No"]);
                    button.Parent = pnlButton;
                    button.Name = "Cancel";
                    button.Click += new EventHandler(this.cancelButton_Click);
                    break;

                case MessageBoxButtons.YesNoCancel:
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    // Three slots of 370 / 3 = 123 px (integer division); the buttons sit at 36,
                    // 159 and 282.
                    button.Location = new System.Drawing.Point(left + (controlWidth / 3 - button.Width) / 2, 0);
                    // An empty or null label uses the translated default; the general Show
                    // overload nulls these fields so that earlier custom texts do not carry over.
                    if (string.IsNullOrEmpty(buttonText1))
                    {
                        button.Text = SystemProperties.TranslateData["Yes"];
                    }
                    else
                    {
                        button.Text = buttonText1;
                    }
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Font = buttonFont;
                    button.Parent = pnlButton;
                    button.Name = "OK";
                    button.Click += new EventHandler(this.okButton_Click);

                    button = NewButton();
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    button.Location = new System.Drawing.Point(left + controlWidth / 3 + (controlWidth / 3 - button.Width) / 2, 0);
                    if (string.IsNullOrEmpty(buttonText2))
                    {
                        button.Text = SystemProperties.TranslateData["No"];
                    }
                    else
                    {
                        button.Text = buttonText2;
                    }
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Font = buttonFont;
                    button.Parent = pnlButton;
                    // Spelled in capitals to match the "NO" case in button_KeyDown.
                    button.Name = "NO";
                    button.Click += new EventHandler(this.noButton_Click);

                    button = NewButton();
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    button.Location = new System.Drawing.Point(left + controlWidth / 3 * 2 + (controlWidth / 3 - button.Width) / 2, 0);
                    if (string.IsNullOrEmpty(buttonText3))
                    {
                        button.Text = SystemProperties.TranslateData["Cancel_dll"];
                    }
                    else
                    {
                        button.Text = buttonText3;
                    }
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Font = buttonFont;
                    button.Parent = pnlButton;
                    button.Name = "Cancel";
                    button.Click += new EventHandler(this.cancelButton_Click);
                    break;

                case MessageBoxButtons.RetryCancel:
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    button.Location = new System.Drawing.Point(left + (controlWidth / 2 - button.Width) / 2, 0);
                    // This label is a literal rather than a TranslateData entry.
                    button.Text = "Retry";
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Font = buttonFont;
                    Core.Services.ThemeService.Theme.ApplyButtonStyle(button, SystemProperties.TranslateData["OK"]);
                    button.Parent = pnlButton;
                    button.Name = "OK";
                    button.Click += new EventHandler(this.okButton_Click);

                    button = NewButton();
                    button.Size = new System.Drawing.Size(90, pnlButton.Height);
                    button.Location = new System.Drawing.Point(left + controlWidth / 2 + (controlWidth / 2 - button.Width) / 2, 0);
                    button.Text = SystemProperties.TranslateData["Exit_dll"];
                    button.BackColor = Core.Services.ThemeService.Theme.Button.DialogOKButtonBackColor;
                    button.ForeColor = Core.Services.ThemeService.Theme.Button.DialogButtonForeColor;
                    button.Font = buttonFont;
                    Core.Services.ThemeService.Theme.ApplyButtonStyle(button, SystemProperties.TranslateData["Cancel_dll"]);
                    button.Parent = pnlButton;
                    button.Name = "Cancel";
                    button.Click += new EventHandler(this.cancelButton_Click);
                    break;
            }

            // Resizes the label and form for the current Message after the buttons are placed,
            // then re-centres the dialog.
            AdjustContentHeight();
            // Applied again so that the newly created buttons receive the theme.
            Core.Services.ThemeService.ApplyTheme(this);
        }

        /// <summary>
        /// Together with button_GotFocus, marks focus by border width: 5 px on the focused button,
        /// 1 px otherwise.
        /// </summary>
        private void button_LostFocus(object sender, EventArgs e)
        {
            ImageButton button = sender as ImageButton;
            button.BorderWidth = 1;
        }

        private void button_GotFocus(object sender, EventArgs e)
        {
            ImageButton button = sender as ImageButton;
            button.BorderWidth = 5;
        }

        /// <summary>
        /// Enter triggers the focused button by its Name. Y, N and C trigger OK, No and Cancel
        /// whichever button has focus. Any other key leaves name empty and does nothing. N in a
        /// mode without No reaches noButton_Click, which then ignores it.
        /// </summary>
        private void button_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            string name = string.Empty;
            if (e.KeyCode == Keys.Enter)
            {
                ImageButton button = sender as ImageButton;
                name = button.Name;
            }
            else
                if (e.KeyCode == Keys.Y)
                    name = "OK";
                else if (e.KeyCode == Keys.N)
                    name = "NO";
                else if (e.KeyCode == Keys.C)
                    name = "Cancel";
            switch (name)
            {
                case "OK":
                    okButton_Click(sender, EventArgs.Empty);
                    break;

                case "Cancel":
                    cancelButton_Click(sender, EventArgs.Empty);
                    break;

                case "NO":
                    noButton_Click(sender, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// Creates a button and, when IsPC holds, wires the keyboard and focus handlers above; IsPC
        /// always returns true, so every button gets them.
        /// </summary>
        private ImageButton NewButton()
        {
            ImageButton button = new ImageButton();

            if (IsPC)
            {
                button.KeyDown += new System.Windows.Forms.KeyEventHandler(this.button_KeyDown);
                button.GotFocus += new EventHandler(this.button_GotFocus);
                button.LostFocus += new EventHandler(this.button_LostFocus);
            }

            return button;
        }

        private Boolean IsPC
        {
            get { return true; }
        }

        /// <summary>
        /// 计算和调整提示框大小
        /// </summary>
        private void AdjustContentHeight()
        {
            // A 1x1 bitmap supplies a Graphics object for MeasureString without drawing to the
            // screen.
            using (System.Drawing.Bitmap bmp = new Bitmap(1, 1))
            using (System.Drawing.Graphics g = Graphics.FromImage(bmp))
            {
                // Measured with no width limit, so sz.Width is the length of the whole message
                // laid out on one line.
                SizeF sz = g.MeasureString(Message, lblContent.Font);

                int lableMargin = 8;
                // Estimates the wrapped line count. For example, a width of 900 with usable width
                // 410 - 16 = 394 gives 900 / 394 = 2.28, truncated to 2, plus 1 = 3 rows. An exact
                // multiple still adds a row.
                int rows = (int)(sz.Width / (lblContent.Width - 2 * lableMargin)) + 1;
                // With 3 rows and a line height of 19, this gives 57 + 16 = 73, which is below 86,
                // so the minimum height is kept.
                int height = rows * (int)sz.Height + 2 * lableMargin;
                if (height <= normalContentHeight)
                {
                    height = normalContentHeight;
                }

                lblContent.Height = height;
                // The button panel follows the label, and the form ends pnlButtonMargin below the
                // panel. At the minimum size that is label bottom 146, panel 154 to 208, and form
                // height 216.
                pnlButton.Top = lblContent.Bottom + pnlButtonMargin;
                this.Height = pnlButton.Bottom + pnlButtonMargin;
            }

            // Called because the height may have changed.
            UIUtility.CenterScreen(this);
        }

        #region Event handler

        private void okButton_Click(object sender, EventArgs e)
        {
            // For YesNo, YesNoCancel and RetryCancel only DialogResult is set; in a modal form
            // setting it ends the dialog, so Close is needed only in the other branch.
            if (this.messageBoxButtons == MessageBoxButtons.YesNo)
            {
                this.DialogResult = DialogResult.Yes;
            }
            else if (this.messageBoxButtons == MessageBoxButtons.YesNoCancel)
            {
                this.DialogResult = DialogResult.Yes;
            }
            else if (this.messageBoxButtons == MessageBoxButtons.RetryCancel)
            {
                this.DialogResult = DialogResult.Retry;
            }
            else
            {
                // Covers OK, OKCancel and any other set; here the form is closed explicitly after
                // setting OK.
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void noButton_Click(object sender, EventArgs e)
        {
            // The N key answers No in YesNo and YesNoCancel; other modes ignore this handler.
            if (this.messageBoxButtons == MessageBoxButtons.YesNoCancel || this.messageBoxButtons == MessageBoxButtons.YesNo)
            {
                this.DialogResult = DialogResult.No;
            }
        }

        /// <summary>
        /// YesNo maps Cancel to No and YesNoCancel to Cancel. Every other set, including OK when
        /// the C key is pressed, returns Cancel and closes.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (this.messageBoxButtons == MessageBoxButtons.YesNo)
            {
                this.DialogResult = DialogResult.No;
            }
            else if (this.messageBoxButtons == MessageBoxButtons.YesNoCancel)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        #endregion

        /// <summary>
        /// Hides the on-screen keyboard form if it is visible when the dialog loads; any exception
        /// from that lookup is swallowed, so the dialog still opens.
        /// </summary>
        private void DialogForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (KeyboardForm.GetShowInstance().Visible) KeyboardForm.GetShowInstance().Hide();
            }
            catch { }
        }

        /// <summary>
        /// KeyPreview lets the form see Escape before the focused button does. Closing a modal form
        /// without a chosen result makes ShowDialog report Cancel.
        /// </summary>
        private void DialogForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        private void DialogBox_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Each tick removes one second through the CountDown setter. When the value reaches zero,
        /// the setter has already stopped the timer, and the dialog then closes with
        /// defaultDialogResult. Starting from 15, this takes fifteen ticks.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.CountDown -= 1;

            if (this.CountDown == 0)
            {
                DialogResult = defaultDialogResult;
                Close();
            }
        }

        private DialogResult defaultDialogResult;
        /// <summary>
        /// Minimum label height captured in the constructor.
        /// </summary>
        private int normalContentHeight;
        /// <summary>
        /// Gap captured in the constructor between the label and the button panel;
        /// AdjustContentHeight also uses it below the panel.
        /// </summary>
        private int pnlButtonMargin;

        /// <summary>
        /// Runs however the dialog ends (a button, Escape or the timeout), so the shared instance
        /// starts the next Show with no countdown.
        /// </summary>
        private void DialogBox_Closing(object sender, CancelEventArgs e)
        {
            // 停止倒计时
            this.CountDown = 0;
        }

        /// <summary>
        /// Double-checked creation: the outer test skips the lock once the dialog exists, and the
        /// inner test stops a second creation by a thread that waited on the lock. Every later call
        /// returns the same dialog.
        /// </summary>
        public static DialogBox GetInstance()
        {
            if (instance == null)
            {
                lock (lockHelper)
                {
                    if (instance == null)
                        instance = new DialogBox();
                }
            }

            return instance;
        }
    }
}
