// Stand-in for the SunnyUI control set (not served here): the members this project calls, as plain WinForms controls.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
	public class UITabControl : TabControl { }

	public class UITextBox : TextBox { }

	public class UILabel : Label { }

	public class UISymbolButton : Button { }

	public class UICheckBox : CheckBox { }

	public class UIComboBox : ComboBox { }

	public class BaseConfig<T> where T : new()
	{
		public static T Current { get; } = new T();
	}

	/// <summary>A dialog with OK and Cancel at the bottom right; the area above them is left to the form's own controls.</summary>
	public class UIEditForm : Form
	{
		protected Button btnOK = new OKButton { Text = "OK" };
		protected Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
		private bool ClickingOK;
		private DialogResult ResultOfOK;

		/// <summary>While OK's Click handlers run, the result the dialog will close with: OK, unless one sets it back to None, as on Windows (Mono would close at once).</summary>
		public new DialogResult DialogResult
		{
			get { return ClickingOK ? ResultOfOK : base.DialogResult; }
			set { if (ClickingOK) ResultOfOK = value; else base.DialogResult = value; }
		}

		private class OKButton : Button
		{
			protected override void OnClick(System.EventArgs e)
			{
				UIEditForm form = (UIEditForm)FindForm();
				form.ClickingOK = true;
				form.ResultOfOK = DialogResult.OK;
				try { base.OnClick(e); }
				finally { form.ClickingOK = false; }
				form.DialogResult = form.ResultOfOK;
			}
		}

		public UIEditForm()
		{
			Padding = new Padding(0, 0, 0, 45);
			Controls.AddRange(new Control[] { btnOK, btnCancel });
			CancelButton = btnCancel;
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			btnOK.Location = new Point(ClientSize.Width - 170, ClientSize.Height - 35);
			btnCancel.Location = new Point(ClientSize.Width - 85, ClientSize.Height - 35);
		}
	}
}
