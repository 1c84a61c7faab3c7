using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TMGui.EditGuis
{
	public class PelnotorDrawingControlHack : System.Windows.Forms.Form, IToolbarLocationOverride
	{
		public const int S_OK = 0;
		public const int S_FALSE = 1;

		PelnotorToolbar toolbar;
		private AxVisOcx.AxDrawingControl pelnotorDrawingControl;
		private bool initialized = false;
		public AxVisOcx.AxDrawingControl PelnotorDrawingControl {
			
			get { return pelnotorDrawingControl; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PelnotorDrawingControlHack()
		{
			toolbar = new PelnotorToolbar();
			toolbar.SetToolbarLocationOverride(this);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// A form must not be top-level before it can be added to another control as a child.
			TopLevel = false;    // And remove the window styles
			Enabled = true;
			Visible = true;
			Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PelnotorDrawingControlHack));
			this.pelnotorDrawingControl = new AxVisOcx.AxDrawingControl();
			((System.ComponentModel.ISupportInitialize)(this.pelnotorDrawingControl)).BeginInit();
			this.SuspendLayout();
			// 
			// pelnotorDrawingControl
			// 
			this.pelnotorDrawingControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pelnotorDrawingControl.Enabled = true;
			this.pelnotorDrawingControl.Location = new System.Drawing.Point(0, 0);
			this.pelnotorDrawingControl.Name = "pelnotorDrawingControl";
			this.pelnotorDrawingControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pelnotorDrawingControl.OcxState")));
			this.pelnotorDrawingControl.Size = new System.Drawing.Size(472, 400);
			this.pelnotorDrawingControl.TabIndex = 0;
			// 
			// PelnotorDrawingControlHack
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 400);
			this.Controls.Add(this.pelnotorDrawingControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PelnotorDrawingControlHack";
			this.Text = "PelnotorDrawingControlHack";
			this.Resize += new System.EventHandler(this.PelnotorDrawingControlHack_Resize);
			this.Load += new System.EventHandler(this.PelnotorDrawingControlHack_Load);
			((System.ComponentModel.ISupportInitialize)(this.pelnotorDrawingControl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		int IToolbarLocationOverride.GetBorder(COMRECT lprectBorder) {
			lprectBorder.left = ClientRectangle.Left;
			lprectBorder.right = ClientRectangle.Right;
			lprectBorder.top = ClientRectangle.Top;
			lprectBorder.bottom  = ClientRectangle.Bottom;
			return S_OK;
		}

		int IToolbarLocationOverride.RequestBorderSpace(COMRECT pborderwidths) {
			return S_OK;
		}
		// Note:  The C++ example doesn't do anything with these unless the borders are too wide.
		int IToolbarLocationOverride.SetBorderSpace(COMRECT pborderwidths) {
			// Widths outside the client rectangle get S_FALSE and leave the padding unchanged; the
			// client rectangle's Left and Top are 0, so this rejects negative left and top values
			// and right and bottom values past the client width and height.
			if (pborderwidths.left < ClientRectangle.Left || pborderwidths.right > ClientRectangle.Right || 
				pborderwidths.top < ClientRectangle.Top || pborderwidths.bottom > ClientRectangle.Bottom)
				return S_FALSE;
			// Layout is suspended so the four padding changes cause one layout pass, which then
			// shrinks the docked drawing control.
			SuspendLayout();
			DockPadding.Left =   pborderwidths.left;
			DockPadding.Right =  pborderwidths.right;
			DockPadding.Top =    pborderwidths.top;
			DockPadding.Bottom = pborderwidths.bottom;
			ResumeLayout(true);
			return S_OK;
		}

		private void PelnotorDrawingControlHack_Load(object sender, System.EventArgs e) {
			// The toolbar is initialized at most once, even if Load fires again.
			if (!initialized) {
				if ((Object)pelnotorDrawingControl is AxHost) toolbar.Initialize((AxHost)(Object)pelnotorDrawingControl);
			}
			initialized = true;
		}

		private void PelnotorDrawingControlHack_Resize(object sender, System.EventArgs e) {
			// Resize fires when InitializeComponent sets ClientSize, before Load, so nothing is
			// sent until the toolbar is initialized, the form has a parent and the OCX exists.
			if (initialized && null != Parent && null != toolbar && null != pelnotorDrawingControl 
				&& pelnotorDrawingControl.GetOcx() != null ) {
                //must use 0,0 for the top left point, as MSDN states the IOleInPlaceObject::SetObjectRects call from the TB
                //only accepts 0,0 as the first point after the first call to the function.  Passing
                //ClientRectangle.Left and ClientRectangle.Top relies on behavior that is undocumented.
                //For further information about how it may behave differently on other platforms,
                //see the helpdoc and MSDN: IOleInPlaceObject::SetObjectRects
				COMRECT buffer = new COMRECT (0, 0, pelnotorDrawingControl.Size.Width, pelnotorDrawingControl.Size.Height);
				// An OCX that does not implement this interface throws InvalidCastException here.
				IOleInPlaceActiveObject dispatch = (IOleInPlaceActiveObject) pelnotorDrawingControl.GetOcx();
				toolbar.NotifyResize(dispatch, buffer);
			}
		}
	}
}
