/*
 * Collects a code and a password entered twice, validates them and sends them through the
 * caller-supplied Registration object. The okButton click passes Submit to SenWait; Submit stops
 * at the first failed check, otherwise it sends a Register request whose reply goes to 领心处理, which
 * sets Registered only on an OK reply.
 */
using System;
using System.Windows.Forms;

namespace App.Registration
{
   internal partial class RegisterForm : Form
   {
      static RegisterForm()
      {
      }

      /// <summary>
      /// Must be set before Submit runs, since Submit writes to it without a null check.
      /// </summary>
      public SkyNet.zmq手机注册 Registration;
      public bool Registered;

      public RegisterForm()
      {
         InitializeComponent();
      }

      void Submit()
      {
         if (codeTextBox.Text.Trim() == "")
         {
            CoreSYS.Steep.SteepShowhd(codeTextBox, Resources2.StringTable.GetString2(17276));
            return;
         }
         if (passwordTextBox.Text.Trim() == "")
         {
            CoreSYS.Steep.SteepShowhd(passwordTextBox, Resources2.StringTable.GetString2(17292));
            return;
         }
         if (confirmPasswordTextBox.Text.Trim() == "")
         {
            CoreSYS.Steep.SteepShowhd(confirmPasswordTextBox, Resources2.StringTable.GetString2(17292));
            return;
         }
         // Unlike the emptiness checks, this compares untrimmed text, so "abc" and "abc " differ.
         if (confirmPasswordTextBox.Text != passwordTextBox.Text)
         {
            CoreSYS.Steep.SteepShowhd(confirmPasswordTextBox, Resources2.StringTable.GetString2(17306));
            return;
         }
         Registration.密码 = confirmPasswordTextBox.Text;
         Registration.验证码 = codeTextBox.Text;

         // Any non-empty result is shown at okButton and stops the send.
         string a = Registration.验证();
         if (a != "")
         {
            CoreSYS.Steep.SteepShowhd(okButton, a);
            return;
         }
         GalvaLia.SkyZmq.ClientHost.msg.SendObject(Registration, SkyNet.RequestType.Register, 领心处理);
      }

      void 领心处理(SkyNet.MsgDat a)
      {
         if (a.dat == SkyNet.TextSender.OK)
         {
            this.Registered = true;
            Close();
            return;
         }
         CoreSYS.Steep.SteepShowhd(okButton, a.dat);
      }
   }
}
