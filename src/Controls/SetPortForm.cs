/*
 * Lets the user edit serial-port line settings (data bits, stop bits, parity, handshake, DTR, RTS)
 * on a clone of a PortSettings object. The constructor builds the controls and clones the
 * settings. The Load handler copies the clone's values into the controls, and OK writes them back
 * and sets DialogResult to OK. The caller then reads Settings. The index mappings in Load and OK
 * must match the item order added in InitializeComponent.
 */
namespace TelveVik.Controls
{
	using TelveVik.DataSturct;
	using System;
	using System.ComponentModel;
	using System.IO.Ports;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	public class SetPortForm : SkinForm
	{
		/// <summary>
		/// The clone the dialog edits. Settings returns this same instance, so it holds the user's
		/// choices only after okButton_Click has run.
		/// </summary>
		private PortSettings portSettings;

		private IContainer components;

		private Button okButton;

		private Button cancelButton;

		private Label dataBitsLabel;

		private ComboBox dataBitsComboBox;

		private Label stopBitsLabel;

		private ComboBox stopBitsComboBox;

		private Label parityLabel;

		private ComboBox parityComboBox;

		private Label handshakeLabel;

		private ComboBox handshakeComboBox;

		private CheckBox dtrCheckBox;

		private CheckBox rtsCheckBox;

		public SetPortForm(PortSettings settings)
		{
			InitializeComponent();
			// Edits go to the object Clone returns, not to the one passed in.
			portSettings = (PortSettings)settings.Clone();
		}

		public PortSettings Settings
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.portSettings;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetPortForm_Load(object sender, EventArgs e)
		{
			// Data bits are matched by item text rather than index. For example, a DataBits of 8
			// selects the item whose text is "8".
			this.dataBitsComboBox.SelectedItem = this.portSettings.DataBits.ToString();
			// Unlisted enum values, such as StopBits.None, fall to index 0. Confirming the dialog
			// then stores them as StopBits.One.
			switch (this.portSettings.StopBits)
			{
				case StopBits.One:
					this.stopBitsComboBox.SelectedIndex = 0;
					break;
				case StopBits.OnePointFive:
					this.stopBitsComboBox.SelectedIndex = 1;
					break;
				case StopBits.Two:
					this.stopBitsComboBox.SelectedIndex = 2;
					break;
				default:
					this.stopBitsComboBox.SelectedIndex = 0;
					break;
			}
			switch (this.portSettings.Parity)
			{
				case Parity.None:
					this.parityComboBox.SelectedIndex = 0;
					break;
				case Parity.Odd:
					this.parityComboBox.SelectedIndex = 1;
					break;
				case Parity.Even:
					this.parityComboBox.SelectedIndex = 2;
					break;
				case Parity.Mark:
					this.parityComboBox.SelectedIndex = 3;
					break;
				case Parity.Space:
					this.parityComboBox.SelectedIndex = 4;
					break;
				default:
					this.parityComboBox.SelectedIndex = 0;
					break;
			}
			switch (this.portSettings.Handshake)
			{
				case Handshake.None:
					this.handshakeComboBox.SelectedIndex = 0;
					break;
				case Handshake.RequestToSend:
					this.handshakeComboBox.SelectedIndex = 1;
					break;
				case Handshake.XOnXOff:
					this.handshakeComboBox.SelectedIndex = 2;
					break;
				case Handshake.RequestToSendXOnXOff:
					this.handshakeComboBox.SelectedIndex = 3;
					break;
				default:
					this.handshakeComboBox.SelectedIndex = 0;
					break;
			}
			this.dtrCheckBox.Checked = this.portSettings.DtrEnable;
			this.rtsCheckBox.Checked = this.portSettings.RtsEnable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void okButton_Click(object sender, EventArgs e)
		{
			// With no selection DataBits becomes 8. Otherwise the selected item's text is parsed
			// as an integer.
			if (this.dataBitsComboBox.SelectedItem == null)
			{
				this.portSettings.DataBits = 8;
			}
			else
			{
				this.portSettings.DataBits = int.Parse((string)this.dataBitsComboBox.SelectedItem);
			}
			// These index-to-enum tables are the inverse of those in SetPortForm_Load. Reordering
			// combo box items needs the same change in both methods.
			switch (this.stopBitsComboBox.SelectedIndex)
			{
				case 0:
					this.portSettings.StopBits = StopBits.One;
					break;
				case 1:
					this.portSettings.StopBits = StopBits.OnePointFive;
					break;
				case 2:
					this.portSettings.StopBits = StopBits.Two;
					break;
				default:
					this.portSettings.StopBits = StopBits.One;
					break;
			}
			switch (this.parityComboBox.SelectedIndex)
			{
				case 0:
					this.portSettings.Parity = Parity.None;
					break;
				case 1:
					this.portSettings.Parity = Parity.Odd;
					break;
				case 2:
					this.portSettings.Parity = Parity.Even;
					break;
				case 3:
					this.portSettings.Parity = Parity.Mark;
					break;
				case 4:
					this.portSettings.Parity = Parity.Space;
					break;
				default:
					this.portSettings.Parity = Parity.None;
					break;
			}
			switch (this.handshakeComboBox.SelectedIndex)
			{
				case 0:
					this.portSettings.Handshake = Handshake.None;
					break;
				case 1:
					this.portSettings.Handshake = Handshake.RequestToSend;
					break;
				case 2:
					this.portSettings.Handshake = Handshake.XOnXOff;
					break;
				case 3:
					this.portSettings.Handshake = Handshake.RequestToSendXOnXOff;
					break;
				default:
					this.portSettings.Handshake = Handshake.None;
					break;
			}
			this.portSettings.DtrEnable = this.dtrCheckBox.Checked;
			this.portSettings.RtsEnable = this.rtsCheckBox.Checked;
			// When the form is shown with ShowDialog, setting DialogResult closes it. It is set
			// last so every field is written first.
			this.DialogResult = DialogResult.OK;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cancelButton_Click(object sender, EventArgs e)
		{
			// Nothing is written to portSettings.
			this.DialogResult = DialogResult.Cancel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SetPortForm));
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.dataBitsLabel = new Label();
			this.dataBitsComboBox = new ComboBox();
			this.stopBitsLabel = new Label();
			this.stopBitsComboBox = new ComboBox();
			this.parityLabel = new Label();
			this.parityComboBox = new ComboBox();
			this.handshakeLabel = new Label();
			this.handshakeComboBox = new ComboBox();
			this.dtrCheckBox = new CheckBox();
			this.rtsCheckBox = new CheckBox();
			this.SuspendLayout();
			resources.ApplyResources(this.okButton, ResourceKey(12728));
			this.okButton.Name = ResourceKey(12728);
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.okButton_Click);
			resources.ApplyResources(this.cancelButton, ResourceKey(12748));
			this.cancelButton.Name = ResourceKey(12748);
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			resources.ApplyResources(this.dataBitsLabel, ResourceKey(0));
			this.dataBitsLabel.Name = ResourceKey(0);
			resources.ApplyResources(this.dataBitsComboBox, ResourceKey(12776));
			this.dataBitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.dataBitsComboBox.FormattingEnabled = true;
			this.dataBitsComboBox.Items.AddRange(new object[]
				{
					resources.GetString(ResourceKey(12810)),
					resources.GetString(ResourceKey(12856)),
					resources.GetString(ResourceKey(12904)),
					resources.GetString(ResourceKey(12952))
				});
			this.dataBitsComboBox.Name = ResourceKey(12776);
			resources.ApplyResources(this.stopBitsLabel, ResourceKey(13000));
			this.stopBitsLabel.Name = ResourceKey(13000);
			resources.ApplyResources(this.stopBitsComboBox, ResourceKey(13016));
			this.stopBitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.stopBitsComboBox.FormattingEnabled = true;
			this.stopBitsComboBox.Items.AddRange(new object[]
				{
					resources.GetString(ResourceKey(13050)),
					resources.GetString(ResourceKey(13096)),
					resources.GetString(ResourceKey(13144))
				});
			this.stopBitsComboBox.Name = ResourceKey(13016);
			resources.ApplyResources(this.parityLabel, ResourceKey(13192));
			this.parityLabel.Name = ResourceKey(13192);
			resources.ApplyResources(this.parityComboBox, ResourceKey(13208));
			this.parityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.parityComboBox.FormattingEnabled = true;
			this.parityComboBox.Items.AddRange(new object[]
				{
					resources.GetString(ResourceKey(13240)),
					resources.GetString(ResourceKey(13284)),
					resources.GetString(ResourceKey(13330)),
					resources.GetString(ResourceKey(13376)),
					resources.GetString(ResourceKey(13422))
				});
			this.parityComboBox.Name = ResourceKey(13208);
			resources.ApplyResources(this.handshakeLabel, ResourceKey(13468));
			this.handshakeLabel.Name = ResourceKey(13468);
			resources.ApplyResources(this.handshakeComboBox, ResourceKey(13484));
			this.handshakeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.handshakeComboBox.FormattingEnabled = true;
			this.handshakeComboBox.Items.AddRange(new object[]
				{
					resources.GetString(ResourceKey(13512)),
					resources.GetString(ResourceKey(13552)),
					resources.GetString(ResourceKey(13594)),
					resources.GetString(ResourceKey(13636))
				});
			this.handshakeComboBox.Name = ResourceKey(13484);
			resources.ApplyResources(this.dtrCheckBox, ResourceKey(13678));
			this.dtrCheckBox.Name = ResourceKey(13678);
			this.dtrCheckBox.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.rtsCheckBox, ResourceKey(13704));
			this.rtsCheckBox.Name = ResourceKey(13704);
			this.rtsCheckBox.UseVisualStyleBackColor = true;
			resources.ApplyResources(this, ResourceKey(16));
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.rtsCheckBox);
			this.Controls.Add(this.dtrCheckBox);
			this.Controls.Add(this.handshakeComboBox);
			this.Controls.Add(this.handshakeLabel);
			this.Controls.Add(this.parityComboBox);
			this.Controls.Add(this.parityLabel);
			this.Controls.Add(this.stopBitsComboBox);
			this.Controls.Add(this.stopBitsLabel);
			this.Controls.Add(this.dataBitsComboBox);
			this.Controls.Add(this.dataBitsLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = ResourceKey(13730);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new EventHandler(this.SetPortForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Returns the string stored under a numeric id. InitializeComponent uses each result both
		/// as a control's Name and as the key ApplyResources reads for that control.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string ResourceKey(int id)
		{
			return Obfuscator.StringTable.Lookup(id);
		}
	}
}
