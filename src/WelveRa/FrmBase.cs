/*
 * A borderless base form that other windows derive from, adding a desktop-composition (DWM) drop
 * shadow, edge-drag resizing and window-state commands that can be called from any thread.
 * CreateParams picks native styles from whether composition is on and caches that result in isDWM.
 * WndProc later reads isDWM to decide whether to extend the frame for the shadow. WndProc also
 * turns hit tests near the edges into resize zones when ShowDragStretch is set, while FormState
 * runs show, hide, move, maximise and exit requests on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Vanara.PInvoke;
using WelveRa.HostObject;

namespace WelveRa
{
	public class FrmBase : Form
	{
		public delegate void FormStateDelegate(WindowStates id);

		/// <summary>
		/// Tracks the last Show or Hide request made through FormState.
		/// </summary>
		protected bool allowShow;

		private bool mShowShadow;

		private bool mShowDragStretch;

		/// <summary>
		/// Refreshed each time CreateParams is read; WndProc needs it true before it extends the
		/// frame for the shadow.
		/// </summary>
		private bool isDWM;

		private IContainer components;

		protected bool DesignMode
		{
			get
			{
				// Design time is reported either by LicenseManager or when the host process name,
				// upper-cased, is DEVENV.
				bool result = false;
				if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				{
					result = true;
				}
				else if (Process.GetCurrentProcess().ProcessName.ToUpper().Equals("DEVENV"))
				{
					result = true;
				}
				return result;
			}
		}

		[DefaultValue(false)]
		[Description("是否显示阴影")]
		[Category("LansarioUI")]
		public bool ShowShadow
		{
			get
			{
				return mShowShadow;
			}
			set
			{
				mShowShadow = value;
				Invalidate();
			}
		}

		[Category("LansarioUI")]
		[Description("显示边框可拖拽调整窗体大小")]
		[DefaultValue(false)]
		public bool ShowDragStretch
		{
			get
			{
				return mShowDragStretch;
			}
			set
			{
				mShowDragStretch = value;
				if (value)
				{
					// A 2-pixel padding keeps docked child controls off the outermost border.
					Padding = new Padding(2, 2, 2, 2);
				}
				else
				{
					Padding = new Padding(0, 0, 0, 0);
				}
			}
		}

		protected override CreateParams CreateParams
		{
			get
			{
				isDWM = IsDWMEnabled();
				CreateParams createParams = base.CreateParams;
				if (!isDWM)
				{
					// 0x20000 in the class style is CS_DROPSHADOW, the fallback shadow when
					// composition is off.
					createParams.ClassStyle |= 131072;
				}
				if (base.FormBorderStyle == FormBorderStyle.None)
				{
					// For borderless forms, 0x20000 in the window style is WS_MINIMIZEBOX.
					createParams.Style |= 131072;
					return createParams;
				}
				// Other border styles add the composited extended style.
				createParams.ExStyle |= 33554432;
				return createParams;
			}
		}

		public FrmBase()
		{
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
			UpdateStyles();
		}

		public void SetScale(double scale)
		{
			// Casting truncates toward zero, e.g. width 558 at scale 1.25 gives 697.
			Width = (int)(Width * scale);
			Height = (int)(Height * scale);
		}

		public void SetScale(double scale, ref Size size)
		{
			// Scales the caller's Size in place without resizing the form.
			size.Width = (int)(size.Width * scale);
			size.Height = (int)(size.Height * scale);
		}

		public virtual void FormState(WindowStates windowState)
		{
			if (InvokeRequired)
			{
				// Re-enters on the UI thread through Invoke, so the caller blocks until the change
				// is done.
				Invoke(new FormStateDelegate(FormState), windowState);
				return;
			}
			switch (windowState)
			{
			case WindowStates.Maximized:
			{
				Screen screen = Screen.FromControl(this);
				// Capping MaximumSize at the screen's working area keeps the maximised borderless
				// window from covering the taskbar.
				MaximumSize = new Size(screen.WorkingArea.Width, screen.WorkingArea.Height);
				base.WindowState = FormWindowState.Maximized;
				break;
			}
			case WindowStates.Minimized:
				base.WindowState = FormWindowState.Minimized;
				break;
			case WindowStates.Normal:
				base.WindowState = FormWindowState.Normal;
				break;
			case WindowStates.Close:
				Close();
				break;
			case WindowStates.Hide:
				allowShow = false;
				Hide();
				break;
			case WindowStates.Show:
				allowShow = true;
				Show();
				User32.SetForegroundWindow(base.Handle);
				break;
			case WindowStates.Exit:
				HostObjects.ImageView?.Close();
				foreach (KeyValuePair<int, FrmBase> view in HostObjects.ViewList)
				{
					view.Value.Close();
				}
				HostObjects.MainView = null;
				Environment.Exit(Environment.ExitCode);
				break;
			case WindowStates.Move:
				// Releasing capture, then sending WM_NCLBUTTONDOWN (161) with HTCAPTION (2),
				// starts a native title-bar drag.
				User32.ReleaseCapture();
				User32.SendMessage(base.Handle, 161u, (IntPtr)2);
				break;
			}
		}

		private bool IsDWMEnabled()
		{
			// Composition can only be queried from major version 6 on; older systems report false.
			if (Environment.OSVersion.Version.Major >= 6)
			{
				DwmApi.DwmIsCompositionEnabled(out var pfEnabled);
				return pfEnabled;
			}
			return false;
		}

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
			case 786:
			{
				// 786 is WM_HOTKEY; hotkey id 102 triggers the screenshot helper.
				if (m.WParam.ToInt32() == 102)
				{
					Win32Helper.PrScrnEx();
				}
				break;
			}
			case 20:
				// Answering WM_ERASEBKGND (20) with zero skips background erasing, since painting
				// is user-drawn and double-buffered.
				m.Result = IntPtr.Zero;
				return;
			}
			base.WndProc(ref m);
			// WM_NCHITTEST (132) is changed after the base result, so a 5-pixel band inside the
			// client edge becomes resize zones, only while the window is in the normal state.
			if (m.Msg == 132 && ShowDragStretch && base.WindowState == FormWindowState.Normal)
			{
				Point point = PointToClient(MousePosition);
				int borderWidth = 5;
				// Corners are tested first, e.g. point (3, 3) gives 13 (HTTOPLEFT) and point (3,
				// 200) gives 10 (HTLEFT); 16, 14, 17, 11, 12 and 15 are bottom-left, top-right,
				// bottom-right, right, top and bottom.
				if (point.X <= borderWidth)
				{
					if (point.Y <= borderWidth)
					{
						m.Result = (IntPtr)13;
					}
					else if (point.Y >= base.ClientSize.Height - borderWidth)
					{
						m.Result = (IntPtr)16;
					}
					else
					{
						m.Result = (IntPtr)10;
					}
				}
				else if (point.X >= base.ClientSize.Width - borderWidth)
				{
					if (point.Y <= borderWidth)
					{
						m.Result = (IntPtr)14;
					}
					else if (point.Y >= base.ClientSize.Height - borderWidth)
					{
						m.Result = (IntPtr)17;
					}
					else
					{
						m.Result = (IntPtr)11;
					}
				}
				else if (point.Y <= borderWidth)
				{
					m.Result = (IntPtr)12;
				}
				else if (point.Y >= base.ClientSize.Height - borderWidth)
				{
					m.Result = (IntPtr)15;
				}
			}
			if (m.Msg == 133 && ShowShadow && isDWM && Visible)
			{
				// On WM_NCPAINT (133), turning on non-client rendering and extending the frame by
				// one pixel lets DWM draw its shadow around the borderless window.
				DwmApi.DwmSetWindowAttribute(base.Handle, DwmApi.DWMWINDOWATTRIBUTE.DWMWA_NCRENDERING_POLICY, DwmApi.DWMNCRENDERINGPOLICY.DWMNCRP_ENABLED);
				DwmApi.MARGINS pMarInset = new DwmApi.MARGINS(1);
				DwmApi.DwmExtendFrameIntoClientArea(base.Handle, ref pMarInset);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(FrmBase));
			SuspendLayout();
			base.AutoScaleMode = AutoScaleMode.None;
			base.ClientSize = new System.Drawing.Size(558, 574);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "FrmChatSkin";
			base.Text = "FrmChatSkin";
			ResumeLayout(false);
		}
	}
}
