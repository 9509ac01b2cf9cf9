using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using WelveRa;

namespace WelveRa
{
	/// <summary>
	/// 皮肤文件加载接口
	/// </summary>
	public interface ILoadResource
	{
		/// <summary>
		/// Returns the raw bytes of the skin file at the given address.
		/// </summary>
		byte[] ByUri(Uri uri);

		string Domain { get; }
	}

	/// <summary>
	/// 鼠标进入/离开通知状态改变事件
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="isEnter"></param>
	public delegate void MouseEnterNotifyStatusChangedHandel(object sender, bool isEnter);

	/// <summary>
	/// 窗口状态
	/// </summary>
	public enum WindowStates
	{
		/// <summary>
		/// Each value's position fixes its integer value, so reordering changes what stored or
		/// compared numbers mean.
		/// </summary>
		Maximized,
		Minimized,
		Normal,
		Close,
		Hide,
		Exit,
		Move,
		Show
	}
}
