/*
 * Keeps a list of the keys held on this control. A key is added once on key down and removed on
 * key up or when focus is lost. The list can be read as an array, as a comma-joined string, or by
 * testing one key. Arrow keys are caught in PreProcessMessage and sent straight to OnKeyDown and
 * OnKeyUp. They are marked handled there, so base preprocessing never sees them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI
{
	public partial class KeyStatus : Control
	{
		private const int WM_KEYDOWN = 0x100;

		private const int WM_KEYUP = 0x101;

		private const int WM_CHAR = 0x102;

		public RenderTimer Timer;

		private List<Keys> downKeys;

		public event KeyEvent OnKeyDownEvent;

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The check keeps each key in the list at most once, because a held key sends repeated
			// key down messages.
			bool alreadyDown = false;
			foreach (Keys key in downKeys)
			{
				if (key == e.KeyCode)
				{
					alreadyDown = true;
				}
			}
			if (!alreadyDown)
			{
				downKeys.Add(e.KeyCode);
			}
			if (OnKeyDownEvent != null)
			{
				OnKeyDownEvent(e);
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Removes every copy of the key. Remove returns false once none is left, which ends
			// the loop.
			while (downKeys.Remove(e.KeyCode))
			{
			}
			base.OnKeyUp(e);
		}

		public override bool PreProcessMessage(ref Message msg)
		{
			Keys keyData = (Keys)msg.WParam.ToInt32();
			if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_KEYUP)
			{
				// Keys.Left through Keys.Down covers the four arrow keys: Left, Up, Right and
				// Down.
				if (keyData >= Keys.Left && keyData <= Keys.Down)
				{
					if (msg.Msg == WM_KEYDOWN)
					{
						OnKeyDown(new KeyEventArgs(keyData));
					}
					if (msg.Msg == WM_KEYUP)
					{
						OnKeyUp(new KeyEventArgs(keyData));
					}
					if (msg.Msg == WM_CHAR)
					{
						OnKeyPress(new KeyPressEventArgs(keyData.ToString()[0]));
					}
					// Returning true marks the message as processed, so base preprocessing is
					// skipped for arrow keys.
					msg.Result = (IntPtr)1;
					return true;
				}
			}
			return base.PreProcessMessage(ref msg);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			// Clearing the list keeps keys whose key up never reaches this control after focus
			// leaves from staying recorded as down.
			downKeys.RemoveRange(0, downKeys.Count);
			base.OnLostFocus(e);
		}

		public Keys[] GetDownKeys()
		{
			Keys[] array = new Keys[downKeys.Count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = downKeys[i];
			}
			return array;
		}

		public string GetDownKeysToString()
		{
			string text = "";
			for (int i = 0; i < downKeys.Count; i++)
			{
				text += downKeys[i].ToString();
				// The comma goes only between entries, so holding A then B gives "A,B".
				if (i + 1 < downKeys.Count)
				{
					text += ",";
				}
			}
			return text;
		}

		public bool IsDown(Keys Keys)
		{
			foreach (Keys key in downKeys)
			{
				if (key == Keys)
				{
					return true;
				}
			}
			return false;
		}
	}
}
