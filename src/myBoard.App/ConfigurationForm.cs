/*
 * Shows a configuration dialog that loads the saved Configuration through ConfigurationSerializer
 * when constructed and fills its controls from it. Two radio buttons choose mouse or keyboard
 * activation, and their CheckedChanged handlers call UpdateActivationPanel so that only the
 * matching panel is enabled. Save builds a new Configuration from the controls, serializes it and
 * closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using myBoard.Business;

namespace myBoard.App
{
	public class ConfigurationForm : Form
	{
		private TabControl _tabControl;
		private TabPage _shortcutsTab;
		private GroupBox groupBox1;
		private RadioButton _mouseActivation;
		private RadioButton _keyboardActivation;
		private ComboBox _mouseActivationBut;
		private Label label1;
		private ComboBox _keyboardActivationKey;
		private Label label2;
		private Panel _keyboardActivationPanel;
		private Panel _mouseActivationPanel;
		private Button _saveBt;
		private Label label3;
		private ComboBox _activationCornerList;
		/// <summary>
		/// Read only by the constructor to fill the controls; Save builds a new Configuration
		/// instead of updating this one.
		/// </summary>
		private Configuration _currentConf;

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
			this._tabControl = new TabControl();
			this._shortcutsTab = new TabPage();
			this._saveBt = new Button();
			this.groupBox1 = new GroupBox();
			this._mouseActivationPanel = new Panel();
			this.label3 = new Label();
			this._activationCornerList = new ComboBox();
			this.label1 = new Label();
			this._mouseActivationBut = new ComboBox();
			this._keyboardActivationPanel = new Panel();
			this.label2 = new Label();
			this._keyboardActivationKey = new ComboBox();
			this._keyboardActivation = new RadioButton();
			this._mouseActivation = new RadioButton();
			this._tabControl.SuspendLayout();
			this._shortcutsTab.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this._mouseActivationPanel.SuspendLayout();
			this._keyboardActivationPanel.SuspendLayout();
			this.SuspendLayout();

			this._tabControl.Controls.Add(this._shortcutsTab);
			this._tabControl.Dock = DockStyle.Fill;
			this._tabControl.Location = new System.Drawing.Point(0, 0);
			this._tabControl.Name = "_tabControl";
			this._tabControl.SelectedIndex = 0;
			this._tabControl.Size = new System.Drawing.Size(626, 307);
			this._tabControl.TabIndex = 0;
			// 
			// _shortcutsTab
			// 
			this._shortcutsTab.Controls.Add(this._saveBt);
			this._shortcutsTab.Controls.Add(this.groupBox1);
			this._shortcutsTab.Location = new System.Drawing.Point(4, 22);
			this._shortcutsTab.Name = "_shortcutsTab";
			this._shortcutsTab.Padding = new Padding(3);
			this._shortcutsTab.Size = new System.Drawing.Size(618, 281);
			this._shortcutsTab.TabIndex = 0;
			this._shortcutsTab.Text = "Shortcuts";
			this._shortcutsTab.UseVisualStyleBackColor = true;
			// 
			// _saveBt
			// 
			this._saveBt.Location = new System.Drawing.Point(527, 247);
			this._saveBt.Name = "_saveBt";
			this._saveBt.Size = new System.Drawing.Size(75, 23);
			this._saveBt.TabIndex = 1;
			this._saveBt.Text = "Save";
			this._saveBt.UseVisualStyleBackColor = true;
			this._saveBt.Click += new System.EventHandler(this._saveBt_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._mouseActivationPanel);
			this.groupBox1.Controls.Add(this._keyboardActivationPanel);
			this.groupBox1.Controls.Add(this._keyboardActivation);
			this.groupBox1.Controls.Add(this._mouseActivation);
			this.groupBox1.Location = new System.Drawing.Point(8, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(594, 235);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Activation type";
			// 
			// _mouseActivationPanel
			// 
			this._mouseActivationPanel.Controls.Add(this.label3);
			this._mouseActivationPanel.Controls.Add(this._activationCornerList);
			this._mouseActivationPanel.Controls.Add(this.label1);
			this._mouseActivationPanel.Controls.Add(this._mouseActivationBut);
			this._mouseActivationPanel.Location = new System.Drawing.Point(26, 42);
			this._mouseActivationPanel.Name = "_mouseActivationPanel";
			this._mouseActivationPanel.Size = new System.Drawing.Size(551, 87);
			this._mouseActivationPanel.TabIndex = 11;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 31);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Activation corner : ";
			// 
			// _activationCornerList
			// 
			this._activationCornerList.DropDownStyle = ComboBoxStyle.DropDownList;
			this._activationCornerList.FormattingEnabled = true;
			this._activationCornerList.Items.AddRange(new object[] {
				"BottomLeft",
				"BottomRight",
				"None",
				"TopLeft",
				"TopRight"});
			this._activationCornerList.Location = new System.Drawing.Point(407, 31);
			this._activationCornerList.Name = "_activationCornerList";
			this._activationCornerList.Size = new System.Drawing.Size(121, 21);
			this._activationCornerList.Sorted = true;
			this._activationCornerList.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(358, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Choose this option if you want to activate myBoard using a mouse button : ";
			// 
			// _mouseActivationBut
			// 
			this._mouseActivationBut.DropDownStyle = ComboBoxStyle.DropDownList;
			this._mouseActivationBut.FormattingEnabled = true;
			this._mouseActivationBut.Location = new System.Drawing.Point(407, 4);
			this._mouseActivationBut.Name = "_mouseActivationBut";
			this._mouseActivationBut.Size = new System.Drawing.Size(121, 21);
			this._mouseActivationBut.Sorted = true;
			this._mouseActivationBut.TabIndex = 3;
			// 
			// _keyboardActivationPanel
			// 
			this._keyboardActivationPanel.Controls.Add(this.label2);
			this._keyboardActivationPanel.Controls.Add(this._keyboardActivationKey);
			this._keyboardActivationPanel.Location = new System.Drawing.Point(26, 158);
			this._keyboardActivationPanel.Name = "_keyboardActivationPanel";
			this._keyboardActivationPanel.Size = new System.Drawing.Size(551, 63);
			this._keyboardActivationPanel.TabIndex = 10;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(358, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Choose this option if you want to activate myBoard using a key : ";
			// 
			// _keyboardActivationKey
			// 
			this._keyboardActivationKey.DropDownStyle = ComboBoxStyle.DropDownList;
			this._keyboardActivationKey.FormattingEnabled = true;
			this._keyboardActivationKey.Location = new System.Drawing.Point(407, 3);
			this._keyboardActivationKey.Name = "_keyboardActivationKey";
			this._keyboardActivationKey.Size = new System.Drawing.Size(121, 21);
			this._keyboardActivationKey.Sorted = true;
			this._keyboardActivationKey.TabIndex = 5;
			// 
			// _keyboardActivation
			// 
			this._keyboardActivation.AutoSize = true;
			this._keyboardActivation.Location = new System.Drawing.Point(6, 135);
			this._keyboardActivation.Name = "_keyboardActivation";
			this._keyboardActivation.Size = new System.Drawing.Size(119, 17);
			this._keyboardActivation.TabIndex = 1;
			this._keyboardActivation.TabStop = true;
			this._keyboardActivation.Text = "Keyboard activation";
			this._keyboardActivation.UseVisualStyleBackColor = true;
			this._keyboardActivation.CheckedChanged += new System.EventHandler(this._keyboardActivation_CheckedChanged);
			// 
			// _mouseActivation
			// 
			this._mouseActivation.AutoSize = true;
			this._mouseActivation.Location = new System.Drawing.Point(6, 19);
			this._mouseActivation.Name = "_mouseActivation";
			this._mouseActivation.Size = new System.Drawing.Size(106, 17);
			this._mouseActivation.TabIndex = 0;
			this._mouseActivation.TabStop = true;
			this._mouseActivation.Text = "Mouse activation";
			this._mouseActivation.UseVisualStyleBackColor = true;
			this._mouseActivation.CheckedChanged += new System.EventHandler(this._mouseActivation_CheckedChanged);

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;

			this.ClientSize = new System.Drawing.Size(626, 307);
			this.Controls.Add(this._tabControl);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigurationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Configuration";
			this.TopMost = true;
			
			this._tabControl.ResumeLayout(false);
			this._shortcutsTab.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this._mouseActivationPanel.ResumeLayout(false);
			this._mouseActivationPanel.PerformLayout();
			this._keyboardActivationPanel.ResumeLayout(false);
			this._keyboardActivationPanel.PerformLayout();
			
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;

		public ConfigurationForm()
		{
			// Must run first, since every control used below is created here.
			InitializeComponent();

			Application.EnableVisualStyles();

			// Lists are filled before saved values are applied, because the Contains checks below
			// only match items already present.
			_mouseActivationBut.Items.AddRange(myBoardKeys.MouseButtons.ToArray());
			_keyboardActivationKey.Items.AddRange(myBoardKeys.KeyboardButtons.ToArray());
			
			//Load configuration
			myBoard.Business.ConfigurationSerializer confSer = new myBoard.Business.ConfigurationSerializer();
			_currentConf = confSer.DeSerialize();
			// The corner items are plain strings, so the enum is matched by its name: a saved
			// TopLeft selects the "TopLeft" item.
			_activationCornerList.SelectedItem = _currentConf.ActivationCorner.ToString();

			// The type is stored as an enum name; any other value, including null, selects
			// keyboard activation.
			if (_currentConf.MyBoardActivationType == Enum.GetName(typeof(myBoardActivationType), myBoardActivationType.Mouse))
			{
				// Setting Checked raises CheckedChanged, which enables the matching panel.
				_mouseActivation.Checked = true;
				_keyboardActivation.Checked = false;
			}
			else
			{
				_keyboardActivation.Checked = true;
				_mouseActivation.Checked = false;
			}

			// A saved value missing from the list is skipped, leaving the box unselected with
			// empty Text.
			if (_mouseActivationBut.Items.Contains(_currentConf.MouseActivationButton))
				_mouseActivationBut.Text = _currentConf.MouseActivationButton;

			if (_keyboardActivationKey.Items.Contains(_currentConf.KeyboardActivationKey))
				_keyboardActivationKey.Text = _currentConf.KeyboardActivationKey;
		}

		/// <summary>
		/// Checking one radio button unchecks the other, so both handlers can fire for one click;
		/// the second call gives the same result because UpdateActivationPanel reads only the mouse
		/// button's state.
		/// </summary>
		private void _mouseActivation_CheckedChanged(object sender, EventArgs e)
		{
			UpdateActivationPanel();
		}

		private void _keyboardActivation_CheckedChanged(object sender, EventArgs e)
		{
			UpdateActivationPanel();
		}

		/// <summary>
		/// Only the mouse option is tested, so the keyboard panel is enabled whenever mouse is
		/// unchecked.
		/// </summary>
		private void UpdateActivationPanel()
		{
			if (_mouseActivation.Checked)
			{
				_mouseActivationPanel.Enabled = true;
				_keyboardActivationPanel.Enabled = false;
			}
			else
			{
				_mouseActivationPanel.Enabled = false;
				_keyboardActivationPanel.Enabled = true;
			}
		}

		private void _saveBt_Click(object sender, EventArgs e)
		{
			myBoard.Business.Configuration conf = new Configuration();
			// The activation type is written as an enum name, the same form the constructor
			// compares against when loading.
			conf.MyBoardActivationType = _mouseActivation.Checked ? Enum.GetName(typeof(myBoardActivationType), myBoardActivationType.Mouse) : Enum.GetName(typeof(myBoardActivationType), myBoardActivationType.Keyboard);
			// Both inputs are saved whatever the activation type.
			conf.MouseActivationButton = _mouseActivationBut.Text;
			conf.KeyboardActivationKey = _keyboardActivationKey.Text;
			// Corner items are DesktopCorners names, so the selected text parses back to the enum.
			conf.ActivationCorner = (DesktopCorners) Enum.Parse(typeof(DesktopCorners), _activationCornerList.SelectedItem.ToString());

			ConfigurationSerializer serializer = new ConfigurationSerializer();
			serializer.Serialize(conf);
			// The form closes only after Serialize returns; if it throws, the exception propagates
			// and the dialog stays open.
			Close();
		}
	}
}
