using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI
{
	/// <summary>
	/// キーの入力状態を取得するクラス
	/// </summary>
	public class KeyStatus : Control
	{
		/// <summary>
		/// WM_KEYDOWN メッセージ
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;
		/// <summary>
		/// WM_KEYUP メッセージ
		/// </summary>
		private const int WM_KEYUP = 0x0101;
		/// <summary>
		/// WM_CHAR メッセージ
		/// </summary>
		private const int WM_CHAR = 0x0102;

		/// <summary>
		/// キーの状態を監視するタイマー
		/// </summary>
		public RenderTimer Timer;
		/// <summary>
		/// 現在押されているキー一覧
		/// </summary>
		private List<Keys> KeyList;

		/// <summary>
		/// キーボードイベント
		/// </summary>
		/// <param name="Key"></param>
		public delegate void KeyEvent(KeyEventArgs Key);
		/// <summary>
		/// キーを押したとき発生するイベント
		/// </summary>
		/// <param name="Key"></param>
		public event KeyEvent OnKeyDownEvent;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public KeyStatus()
		{
			//KeyStatusを初期化
			this.KeyList = new List<Keys>();
			//タイマーを定義
			this.Timer = new RenderTimer();
			//キーを利用可能にする
			this.Enabled = true;
		}

		//実際にキーを押したとき発生するイベント
		protected override void OnKeyDown(KeyEventArgs e)
		{
			//そのキーコードが既にあるか調べる
			bool Exist = false;
			// Each key is kept only once, so auto-repeat while a key is held does not add
			// duplicates.
			foreach(Keys Key in this.KeyList)
			{
				if(Key == e.KeyCode)
				{
					Exist = true;
					break;
				}
			}

			//キーが押されていないのであれば
			if(Exist == false)
			{
				//押したキーコードを保存する
				this.KeyList.Add(e.KeyCode);
			}

			//キーコードのイベントを実行する
			if(this.OnKeyDownEvent != null)
			{
				// This fires on every key-down message, including auto-repeats of a key already in
				// the list.
				this.OnKeyDownEvent(e);
			}
			//親クラスの実行を行う
			base.OnKeyDown(e);
		}

		//キーを話したときに発生するイベント
		protected override void OnKeyUp(KeyEventArgs e)
		{
			//離されたときに
			while(this.KeyList.Remove(e.KeyCode))
			{
			}
			//親クラスを実行
			base.OnKeyUp(e);
		}

		//Windowsメッセージ
		public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
		{
			//キーコードを取得
			Keys key = (Keys)msg.WParam.ToInt32();
			// Arrow keys are normally taken for focus navigation before OnKeyDown runs, so they
			// are caught here and sent to the key handlers instead.
			if(msg.Msg == WM_KEYDOWN || msg.Msg == WM_KEYUP)
			{
				switch(key)
				{
					case Keys.Down:
					case Keys.Up:
					case Keys.Right:
					case Keys.Left:
						if(msg.Msg == WM_KEYDOWN)
						{
							this.OnKeyDown(new KeyEventArgs(key));
						}
						else if(msg.Msg == WM_KEYUP)
						{
							this.OnKeyUp(new KeyEventArgs(key));
						}
						else if(msg.Msg == WM_CHAR)
						{
							// The character is the first letter of the key name, for example 'D'
							// for Keys.Down.
							this.OnKeyPress(new KeyPressEventArgs(key.ToString()[0]));
						}
						// A result of 1 and returning true mark the message as handled, so the
						// arrow key never moves focus.
						msg.Result = (IntPtr)1;
						return true;
				}
			}
			// All other keys take the normal route and reach OnKeyDown through the base class.
			return base.PreProcessMessage(ref msg);
		}

		//カーソルがコントロールからフォーカスを失うとき発生
		protected override void OnLostFocus(EventArgs e)
		{
			//フォーカスを失うとき
			this.KeyList.RemoveRange(0, this.KeyList.Count);
			//親クラスを実行する
			base.OnLostFocus(e);
		}

		/// <summary>
		/// 現在押されているキーの配列を取得する
		/// </summary>
		/// <returns>押されているKeysの配列</returns>
		public Keys[] GetDownKeys()
		{
			// This is a copy, so changing the returned array does not change the held keys.
			Keys[] Buff = new Keys[this.KeyList.Count];
			for(int i = 0;i < Buff.Length;i++)
			{
				Buff[i] = this.KeyList[i];
			}
			return Buff;
		}

		/// <summary>
		/// 現在押されているキーを文字列で取得する
		/// </summary>
		/// <returns>押されているキーの文字列</returns>
		public string GetDownKeysToString()
		{
			//文字列
			string Buff = "";
			//要素を見る
			for(int i = 0;i < this.KeyList.Count;i++)
			{
				//Buffに加算
				Buff += this.KeyList[i];
				//最後の要素以外
				if(i+1 < this.KeyList.Count)
				{
					//要素用のスペースを入れる
					Buff += " ";
				}
			}
			//文字列を取得する
			return Buff;
		}

		/// <summary>
		/// キーの入力状態を取得する
		/// </summary>
		/// <param name="Keys"></param>
		/// <returns></returns>
		public bool IsDown(Keys Keys)
		{
			// The list keeps keys in the order they were first pressed, and it is empty after
			// focus is lost.
			foreach(Keys key in this.KeyList)
			{
				if(key == Keys)
				{
					return true;
				}
			}
			return false;
		}
	}
}
