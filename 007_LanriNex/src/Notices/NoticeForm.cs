/*
 * Builds the form's controls on construction, runs a one-time static bootstrap step, and disposes
 * the components container when disposed.
 */
using System.Windows.Forms;

namespace Notices
{
	internal partial class NoticeForm : Form
	{
		public NoticeForm()
		{
			this.InitializeComponent();
		}

		static NoticeForm()
		{
			NoticeForm.RunBootstrap();
		}

		protected override void Dispose(bool a)
		{
			// Managed resources are released only on explicit disposal, not from the finalizer
			// path.
			if (a)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(a);
		}
	}
}
