/*
 * Extends TextBox with a hex-mode flag and a component container for designer support. The flag is
 * only stored by its property and nothing here reads it. OnTextChanged only defers to the base
 * class.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TelveVik.Controls
{
    public class HexTextBox : TextBox
    {
        private bool _isHexMode;

        public bool IsHexMode
        {
             get
            {
                return _isHexMode;
            }
            set
            {
                _isHexMode =value;                
            }
        }
        
        public HexTextBox()
            : base()
        {
			InitializeComponent();
        }


		/// <summary>
		/// Registering with the container ties this control's disposal to it; a null container
		/// throws before InitializeComponent runs.
		/// </summary>
		public HexTextBox(IContainer container) : base()
		{			
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			InitializeComponent();
		}
		protected override void OnTextChanged (EventArgs e)
		{
			base.OnTextChanged (e);
		}

		#region Исходный код, созданный конструктором

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose (disposing true) releases the components container; a
			// finalizer call skips it and goes straight to the base.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Код, автоматически созданный конструктором компонентов 

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates the container that Dispose later releases.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

		}
	
		#endregion

		#endregion
	}
}
